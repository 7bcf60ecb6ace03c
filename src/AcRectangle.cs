/*
 * Draws a filled rectangle whose border uses the outline colour, which defaults to the fill
 * colour. It saves the earlier colour of each cell inside the image so UndoAction can put them
 * back.
 */
using System;
using System.Drawing;
using System.Linq;

namespace Pixelz
{
    class AcRectangle : Action
    {
        public int endX, endY;
        public Color colorFill, colorOutline;
        private Color[,] oldColors;

        public AcRectangle(int startX, int startY, int endX, int endY, Color colorFill, Color? colorOutline = null)
            : base(startX, startY)
        {
            this.endX = endX;
            this.endY = endY;
            this.colorFill = colorFill;
            this.colorOutline = (colorOutline != null ? colorOutline.Value : colorFill);
        }

        public override void PerformAction(WorkingImage image, Color[,] pixels)
        {
            base.PerformAction(image, pixels);

            // The corners are sorted into the fields themselves, so UndoAction loops over the same
            // range. For example, start (5,1) and end (2,3) become posX 2, posY 1, endX 5, endY 3,
            // with the border at x 2 and 5 and at y 1 and 3, and interior cells (3,2) and (4,2).
            int posXOld = posX, posYOld = posY, endXOld = endX, endYOld = endY;
            posX = Math.Min(posXOld, endXOld);
            posY = Math.Min(posYOld, endYOld);
            endX = Math.Max(posXOld, endXOld);
            endY = Math.Max(posYOld, endYOld);

            // The saved grid covers the whole rectangle, including any part off the image, and is
            // indexed relative to the top-left corner. Only in-image cells are written and read.
            oldColors = new Color[endX - posX + 1, endY - posY + 1];

            for(int x = posX; x <= endX; x++)
            {
                for (int y = posY; y <= endY; y++)
                {
                    if (x >= 0 && y >= 0 && x < image.Width && y < image.Height)
                    {
                        oldColors[x - posX, y - posY] = pixels[x, y];
                        if (x == posX || x == endX || y == posY || y == endY)
                            pixels[x, y] = colorOutline;
                        else
                            pixels[x, y] = colorFill;
                    }
                }
            }
        }

        public override void UndoAction(WorkingImage image, Color[,] pixels)
        {
            base.UndoAction(image, pixels);

            for (int x = posX; x <= endX; x++)
            {
                for (int y = posY; y <= endY; y++)
                {
                    if (x >= 0 && y >= 0 && x < image.Width && y < image.Height)
                    {
                        pixels[x, y] = oldColors[x - posX, y - posY];
                    }
                }
            }
        }
    }
}
