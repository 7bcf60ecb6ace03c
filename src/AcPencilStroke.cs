/*
 * Combines one-cell line actions, or a bare array of points, into one action that paints all their
 * cells with a colour and undoes them together. PerformAction stores each cell's current colour in
 * its Pixel before painting, and UndoAction writes it back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Pixelz
{
    class AcPencilStroke : Action
    {
        private Pixel[] pixels;
        private Color color;

        /// <summary>
        /// Each line must have been performed so that its positions list exists. Repeated cells are
        /// kept once.
        /// </summary>
        public AcPencilStroke(List<AcDrawLine> lines, Color color)
            : base(lines[0].posX, lines[0].posY)
        {
            this.color = color;
            List<Point> positions = new List<Point>();

            for (int i = 0; i < lines.Count; i++)
            {
                for (int j = 0; j < lines[i].positions.Count; j++)
                {
                    if (!positions.Contains(lines[i].positions[j]))
                        positions.Add(lines[i].positions[j]);
                }
            }

            pixels = new Pixel[positions.Count];
            for (int i = 0; i < positions.Count; i++)
                pixels[i] = new Pixel(positions[i], color);
        }
        /// <summary>
        /// Points are used as given, with no duplicate removal or bounds check, and the array must
        /// be non-empty.
        /// </summary>
        public AcPencilStroke(Point[] positions, Color color)
            : base(positions[0].X, positions[0].Y)
        {
            this.color = color;

            pixels = new Pixel[positions.Length];
            for (int i = 0; i < positions.Length; i++)
                pixels[i] = new Pixel(positions[i], this.color);
        }

        public override void PerformAction(WorkingImage image, Color[,] pixels)
        {
            base.PerformAction(image, pixels);

            for (int i = 0; i < this.pixels.Length; i++)
            {
                // Replaces the Pixel's construction colour with the canvas colour, in place in the
                // array.
                this.pixels[i].color = pixels[this.pixels[i].X, this.pixels[i].Y];
                pixels[this.pixels[i].X, this.pixels[i].Y] = color;
            }
        }
        public override void UndoAction(WorkingImage image, Color[,] pixels)
        {
            base.UndoAction(image, pixels);

            for (int i = 0; i < this.pixels.Length; i++)
            {
                pixels[this.pixels[i].X, this.pixels[i].Y] = this.pixels[i].color;
            }
        }
    }
}
