/*
 * Sets or blends one pixel and remembers its earlier colour for UndoAction. If the position is
 * outside the image, both methods do nothing.
 */
using System;
using System.Drawing;

namespace Pixelz
{
    class AcPixelSet : Action
    {
        public Color colorSet;
        public bool replace;
        private Color colorFrom;

        public AcPixelSet(int x, int y, Color colorSet, bool replace = false)
            : base(x, y)
        {
            this.colorSet = colorSet;
            this.replace = replace;
        }

        public override void PerformAction(WorkingImage image, Color[,] pixels)
        {
            base.PerformAction(image, pixels);
            if (posX >= 0 && posY >= 0 && posX < image.Width && posY < image.Height)
            {
                colorFrom = pixels[posX, posY];
                // Without replace, Calc.Lerp gets the old colour, colorSet and colorSet's alpha
                // scaled to 0..1. Unlike in AcDrawLine, the result's alpha is not forced to 255.
                if (replace)
                    pixels[posX, posY] = colorSet;
                else
                    pixels[posX, posY] = Calc.Lerp(colorFrom, colorSet, colorSet.A / 255.0f);
            }
        }

        public override void UndoAction(WorkingImage image, Color[,] pixels)
        {
            base.UndoAction(image, pixels);
            if (posX >= 0 && posY >= 0 && posX < image.Width && posY < image.Height)
            {
                pixels[posX, posY] = colorFrom;
            }
        }
    }
}
