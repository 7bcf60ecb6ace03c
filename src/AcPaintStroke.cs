/*
 * Merges the cells of several thick-line actions into one action that paints them all with a
 * colour and undoes them together. PerformAction captures each cell's current colour before
 * painting so that UndoAction can restore it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Pixelz
{
    class AcPaintStroke : Action
    {
        private Pixel[] pixels;
        private Color color;

        /// <summary>
        /// lines must be non-empty, and each line must already have been performed, since positions
        /// is filled there. Repeated cells are kept once, in first-seen order.
        /// </summary>
        public AcPaintStroke(List<AcPaintLine> lines, Color color)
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

        public override void PerformAction(WorkingImage image, Color[,] pixels)
        {
            base.PerformAction(image, pixels);

            for (int i = 0; i < this.pixels.Length; i++)
            {
                // The colour set at construction is replaced here by the canvas colour, which
                // works because elements of a struct array can be changed in place.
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
