/*
 * Flood-fills the 4-connected area that shares the start cell's colour with a new colour, and
 * records each changed cell so the fill can be reversed. PerformAction walks a queue of cells,
 * recolours the matching ones and stores their earlier colour in the pixels field. UndoAction
 * writes those colours back, so it must only follow a PerformAction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Pixelz
{
    class AcBucket : Action
    {
        /// <summary>
        /// Holds the filled cells with their colours from before the fill. Inside the methods the
        /// parameter named pixels is the canvas, so this field is reached as this.pixels.
        /// </summary>
        public List<Pixel> pixels;
        public Color color;

        public AcBucket(int startX, int startY, Color color)
            : base(startX, startY)
        {
            this.color = color;
        }

        public override void PerformAction(WorkingImage image, Color[,] pixels)
        {
            base.PerformAction(image, pixels);

            // The start cell's colour defines the area, so the start must lie inside the image or
            // this read throws.
            Color origColor = pixels[posX, posY];
            List<Point> positions = new List<Point>(new Point[] { new Point(posX, posY) }), checkedPositions = new List<Point>();
            this.pixels = new List<Pixel>();

            // positions works as a first-in first-out queue. Neighbours are queued without a
            // colour test; their colour is checked when they reach the front. Each handled cell
            // goes into checkedPositions, so no cell is queued twice.
            while (positions.Count > 0)
            {
                if (pixels[positions[0].X, positions[0].Y] == origColor)
                {
                    this.pixels.Add(new Pixel(positions[0], pixels[positions[0].X, positions[0].Y]));
                    pixels[positions[0].X, positions[0].Y] = color;

                    // From (2,2) the queuing order is (3,2), (1,2), (2,3), (2,1), and any cell off
                    // the image is skipped.
                    Point posAdd = new Point(positions[0].X + 1, positions[0].Y);
                    if (posAdd.X >= 0 && posAdd.X < image.Width && posAdd.Y >= 0 && posAdd.Y < image.Height &&
                        !checkedPositions.Contains(posAdd) && !positions.Contains(posAdd))
                    {
                        positions.Add(posAdd);
                    }
                    posAdd = new Point(positions[0].X - 1, positions[0].Y);
                    if (posAdd.X >= 0 && posAdd.X < image.Width && posAdd.Y >= 0 && posAdd.Y < image.Height &&
                        !checkedPositions.Contains(posAdd) && !positions.Contains(posAdd))
                    {
                        positions.Add(posAdd);
                    }
                    posAdd = new Point(positions[0].X, positions[0].Y + 1);
                    if (posAdd.X >= 0 && posAdd.X < image.Width && posAdd.Y >= 0 && posAdd.Y < image.Height &&
                        !checkedPositions.Contains(posAdd) && !positions.Contains(posAdd))
                    {
                        positions.Add(posAdd);
                    }
                    posAdd = new Point(positions[0].X, positions[0].Y - 1);
                    if (posAdd.X >= 0 && posAdd.X < image.Width && posAdd.Y >= 0 && posAdd.Y < image.Height &&
                        !checkedPositions.Contains(posAdd) && !positions.Contains(posAdd))
                    {
                        positions.Add(posAdd);
                    }
                }

                checkedPositions.Add(positions[0]);
                positions.RemoveAt(0);
            }
        }

        public override void UndoAction(WorkingImage image, Color[,] pixels)
        {
            base.UndoAction(image, pixels);

            for (int i = 0; i < this.pixels.Count; i++)
            {
                pixels[this.pixels[i].X, this.pixels[i].Y] = this.pixels[i].color;
            }
        }
    }
}
