/*
 * Paints a thick line. It takes the cells of a one-cell line between the two points, widens each
 * into a disc of radius size, and paints the union with the colour. The earlier colour of each
 * painted cell is recorded at the same index for UndoAction, and AcPaintStroke reads positions
 * after this has run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using OpenTK;

namespace Pixelz
{
    class AcPaintLine : Action
    {
        public int size;
        public int endX, endY;
        public Color color;
        public List<Point> positions;
        private List<Color> oldColors;

        public AcPaintLine(Point startPos, Point endPos, int size, Color color)
            : base(startPos.X, startPos.Y)
        {
            this.size = size;
            endX = endPos.X;
            endY = endPos.Y;
            this.color = color;
        }

        public override void PerformAction(WorkingImage image, Color[,] pixels)
        {
            base.PerformAction(image, pixels);

            // The helper line, with thinning on and replace set, is performed and undone through
            // the image. Only its positions list is used, and AcDrawLine.UndoAction leaves that
            // list filled.
            AcDrawLine drawLine = new AcDrawLine(posX, posY, endX, endY, color);
            image.PerformAction(drawLine);
            image.UndoAction();

            positions = new List<Point>();
            oldColors = new List<Color>();

            for (int i = 0; i < drawLine.positions.Count; i++)
            {
                Point point = drawLine.positions[i];
                Vector2 pointPos = new Vector2((float)drawLine.positions[i].X, (float)drawLine.positions[i].Y) + new Vector2(0.5f, 0.5f);

                for (int x = Math.Max(0, (int)pointPos.X - size); x <= Math.Min(image.Width - 1, (int)pointPos.X + size); x++)
                {
                    for (int y = Math.Max(0, (int)pointPos.Y - size); y <= Math.Min(image.Height - 1, (int)pointPos.Y + size); y++)
                    {
                        Vector2 pos = new Vector2((float)x + 0.5f, (float)y + 0.5f);
                        // Keeps cells whose centres lie within size of the line cell's centre. For
                        // example, size 1 gives the cell and its four orthogonal neighbours at
                        // distance 1, but not the diagonals at about 1.41; size 0 gives the cell
                        // alone.
                        if ((pos - pointPos).LengthSquared <= size * size && !positions.Contains(new Point(x, y)))
                        {
                            positions.Add(new Point(x, y));
                        }
                    }
                }
            }

            for (int i = 0; i < positions.Count; i++)
            {
                oldColors.Add(pixels[positions[i].X, positions[i].Y]);
                pixels[positions[i].X, positions[i].Y] = color;
            }
        }

        public override void UndoAction(WorkingImage image, Color[,] pixels)
        {
            base.UndoAction(image, pixels);

            for (int i = 0; i < positions.Count; i++)
            {
                pixels[positions[i].X, positions[i].Y] = oldColors[i];
            }
        }
    }
}
