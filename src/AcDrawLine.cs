/*
 * Draws a line by visiting every grid cell that a segment from the start cell's centre crosses on
 * its way to the end cell. Each cell is painted through AddPixel, which keeps the position and its
 * earlier colour at the same index of two lists. Unless full is set, a thinning pass then uses
 * RemovePixel to restore and drop corner cells. UndoAction restores the cells still recorded, and
 * other actions read positions after PerformAction has run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using OpenTK;

namespace Pixelz
{
    class AcDrawLine : Action
    {
        public int endX, endY;
        public Color color;
        public bool full, replace;
        public List<Point> positions;
        private List<Color> oldColors;

        public AcDrawLine(int startX, int startY, int endX, int endY, Color color, bool full = false, bool replace = true)
            : base(startX, startY)
        {
            this.endX = endX;
            this.endY = endY;
            this.color = color;
            this.full = full;
            this.replace = replace;
        }

        public override void PerformAction(WorkingImage image, Color[,] pixels)
        {
            base.PerformAction(image, pixels);

            positions = new List<Point>();
            oldColors = new List<Color>();

            // Tracing starts at the start cell's centre. dir has length one, so the t values below
            // are distances along the line.
            float x = (float)posX + 0.5f, y = (float)posY + 0.5f;
            Vector2 dir = new Vector2(endX - posX, endY - posY);
            dir.Normalize();

            AddPixel(posX, posY, image, pixels);
            if (posX != endX || posY != endY)
            {
                AddPixel(endX, endY, image, pixels);

                // The loop ends when the traced point is inside the end cell, with x within [endX,
                // endX+1] and y within [endY, endY+1].
                while (x < endX || x > endX + 1 || y < endY || y > endY + 1)
                {
                    float tX, tY;

                    // tX and tY are the distances along dir to the next vertical and next
                    // horizontal grid line. A zero component of dir divides to infinity, so that
                    // axis is never picked.
                    if (dir.X < 0)
                    {
                        tX = (int)x;
                        tX = (tX - x) / dir.X;
                    }
                    else
                    {
                        tX = (int)x + 1;
                        tX = (tX - x) / dir.X;
                    }

                    if (dir.Y < 0)
                    {
                        tY = (int)y;
                        tY = (tY - y) / dir.Y;
                    }
                    else
                    {
                        tY = (int)y + 1;
                        tY = (tY - y) / dir.Y;
                    }

                    // The nearer grid line is crossed first. Moving left or up lands 0.01 short of
                    // the line so that the int cast names the new cell; for example, x = 3.4
                    // moving left becomes 2.99, which is cell 2.
                    if (Math.Abs(tX) < Math.Abs(tY))
                    {
                        if (dir.X < 0)
                            x = (int)x - 0.01f;
                        else
                            x = (int)x + 1;

                        y += tX * dir.Y;

                        AddPixel((int)x, (int)y, image, pixels);
                    }
                    else
                    {
                        if (dir.Y < 0)
                            y = (int)y - 0.01f;
                        else
                            y = (int)y + 1;

                        x += tY * dir.X;

                        AddPixel((int)x, (int)y, image, pixels);
                    }

                    // The loop also stops once the point reaches or passes an image edge.
                    if (x <= 0 || y <= 0 || x >= image.Width || y >= image.Height)
                        break;
                }
            }

            // Thinning removes a cell whose two 4-adjacent line cells touch each other diagonally,
            // which makes it an L-corner. For example, in (0,0),(1,0),(1,1) the cell (1,0) goes. A
            // cell with two neighbours in a straight row is kept, and one with more than two is
            // removed. Adjacency is checked against the list as already thinned.
            if (!full)
            {
                for (int i = 0; i < positions.Count; i++)
                {
                    List<Point> adj = new List<Point>();

                    for (int j = 0; j < positions.Count; j++)
                    {
                        int dist_x = Math.Abs(positions[i].X - positions[j].X);
                        int dist_y = Math.Abs(positions[i].Y - positions[j].Y);
                        int dist_adj = dist_x + dist_y;

                        if (positions[i] != positions[j] && dist_adj == 1)
                            adj.Add(positions[j]);
                    }

                    if (adj.Count == 2)
                    {
                        if (Math.Abs(adj[0].X - adj[1].X) <= 1 && Math.Abs(adj[0].Y - adj[1].Y) <= 1)
                            RemovePixel(positions[i].X, positions[i].Y, pixels);
                    }
                    else if (adj.Count > 2)
                        RemovePixel(positions[i].X, positions[i].Y, pixels);
                }
            }
        }
        /// <summary>
        /// Skips cells already drawn or outside the image, so each cell is recorded once.
        /// </summary>
        private void AddPixel(int x, int y, WorkingImage image, Color[,] pixels)
        {
            if (!positions.Contains(new Point(x, y)) && x >= 0 && x < image.Width && y >= 0 && y < image.Height)
            {
                Color oldColor = pixels[x, y];

                // Without replace, Calc.Lerp gets the old colour, the new colour and the new
                // colour's alpha scaled to 0..1, and the result is made fully opaque.
                if (replace)
                    pixels[x, y] = color;
                else
                    pixels[x, y] = Color.FromArgb(255, Calc.Lerp(pixels[x, y], color, color.A / 255.0f));

                oldColors.Add(oldColor);
                positions.Add(new Point(x, y));
            }
        }
        private void RemovePixel(int x, int y, Color[,] pixels)
        {
            for (int i = 0; i < positions.Count; i++)
            {
                if (positions[i].X == x && positions[i].Y == y)
                {
                    pixels[x, y] = oldColors[i];
                    positions.RemoveAt(i);
                    oldColors.RemoveAt(i);
                    break;
                }
            }
        }

        public override void UndoAction(WorkingImage image, Color[,] pixels)
        {
            base.UndoAction(image, pixels);

            // Cells removed by thinning were restored already and are no longer listed.
            for (int i = 0; i < positions.Count; i++)
            {
                pixels[positions[i].X, positions[i].Y] = oldColors[i];
            }
        }
    }
}
