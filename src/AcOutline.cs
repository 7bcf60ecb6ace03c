/*
 * Recolours the edge of a one-colour area. It searches the cells connected to the start cell that
 * share its colour, marks as outline each one on the image border or with a differently coloured
 * neighbour, and paints only those. Neighbours are the four orthogonal cells, plus the four
 * diagonal ones when full is set, which also lets the search spread diagonally. Each outline cell
 * is kept with its earlier colour so UndoAction can restore it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Pixelz
{
    class AcOutline : Action
    {
        /// <summary>
        /// Holds the outline cells from the last PerformAction with their colour before painting,
        /// which is always the area colour. UndoAction reads this list, so PerformAction must come
        /// first.
        /// </summary>
        public List<Pixel> pixels;
        private bool full;
        public Color color;

        public AcOutline(int startX, int startY, Color color, bool full = true)
            : base(startX, startY)
        {
            this.color = color;
            this.full = full;
        }

        public override void PerformAction(WorkingImage image, Color[,] pixels)
        {
            base.PerformAction(image, pixels);

            // This is the area colour. The start cell must lie inside the image, or this read
            // throws.
            Color origColor = pixels[posX, posY];
            List<Point> positions = new List<Point>(new Point[] { new Point(posX, posY) }), checkedPositions = new List<Point>();
            this.pixels = new List<Pixel>();

            // positions works as a first-in first-out queue, but here only neighbours that still
            // have the area colour are queued. The checkedPositions and positions tests keep any
            // cell from being queued twice.
            while (positions.Count > 0)
            {
                if (pixels[positions[0].X, positions[0].Y] == origColor)
                {
                    bool isOutline = false;

                    int x = positions[0].X, y = positions[0].Y;
                    // Cells on the image border always count as outline, since the area ends
                    // there.
                    if (x == 0 || y == 0 || x == image.Width - 1 || y == image.Height - 1)
                        isOutline = true;

                    Point posAdd = new Point(x - 1, y);
                    if (posAdd.X >= 0 && posAdd.X < image.Width && posAdd.Y >= 0 && posAdd.Y < image.Height)
                    {
                        // Each in-image neighbour is both a cell to visit, if it matches, and a
                        // test: a neighbour of another colour makes the current cell an edge cell.
                        if (pixels[posAdd.X, posAdd.Y] == origColor && !checkedPositions.Contains(posAdd) && !positions.Contains(posAdd))
                            positions.Add(posAdd);
                        if (pixels[posAdd.X, posAdd.Y] != origColor)
                            isOutline = true;
                    }
                    posAdd = new Point(x + 1, y);
                    if (posAdd.X >= 0 && posAdd.X < image.Width && posAdd.Y >= 0 && posAdd.Y < image.Height)
                    {
                        if (pixels[posAdd.X, posAdd.Y] == origColor && !checkedPositions.Contains(posAdd) && !positions.Contains(posAdd))
                            positions.Add(posAdd);
                        if (pixels[posAdd.X, posAdd.Y] != origColor)
                            isOutline = true;
                    }
                    posAdd = new Point(x, y - 1);
                    if (posAdd.X >= 0 && posAdd.X < image.Width && posAdd.Y >= 0 && posAdd.Y < image.Height)
                    {
                        if (pixels[posAdd.X, posAdd.Y] == origColor && !checkedPositions.Contains(posAdd) && !positions.Contains(posAdd))
                            positions.Add(posAdd);
                        if (pixels[posAdd.X, posAdd.Y] != origColor)
                            isOutline = true;
                    }
                    posAdd = new Point(x, y + 1);
                    if (posAdd.X >= 0 && posAdd.X < image.Width && posAdd.Y >= 0 && posAdd.Y < image.Height)
                    {
                        if (pixels[posAdd.X, posAdd.Y] == origColor && !checkedPositions.Contains(posAdd) && !positions.Contains(posAdd))
                            positions.Add(posAdd);
                        if (pixels[posAdd.X, posAdd.Y] != origColor)
                            isOutline = true;
                    }

                    // Diagonals count only with full. For example, a cell whose single differently
                    // coloured neighbour is at (x+1, y+1) stays interior when full is false but
                    // becomes outline when it is true.
                    if (full)
                    {
                        posAdd = new Point(x + 1, y + 1);
                        if (posAdd.X >= 0 && posAdd.X < image.Width && posAdd.Y >= 0 && posAdd.Y < image.Height)
                        {
                            if (pixels[posAdd.X, posAdd.Y] == origColor && !checkedPositions.Contains(posAdd) && !positions.Contains(posAdd))
                                positions.Add(posAdd);
                            if (pixels[posAdd.X, posAdd.Y] != origColor)
                                isOutline = true;
                        }
                        posAdd = new Point(x - 1, y + 1);
                        if (posAdd.X >= 0 && posAdd.X < image.Width && posAdd.Y >= 0 && posAdd.Y < image.Height)
                        {
                            if (pixels[posAdd.X, posAdd.Y] == origColor && !checkedPositions.Contains(posAdd) && !positions.Contains(posAdd))
                                positions.Add(posAdd);
                            if (pixels[posAdd.X, posAdd.Y] != origColor)
                                isOutline = true;
                        }
                        posAdd = new Point(x + 1, y - 1);
                        if (posAdd.X >= 0 && posAdd.X < image.Width && posAdd.Y >= 0 && posAdd.Y < image.Height)
                        {
                            if (pixels[posAdd.X, posAdd.Y] == origColor && !checkedPositions.Contains(posAdd) && !positions.Contains(posAdd))
                                positions.Add(posAdd);
                            if (pixels[posAdd.X, posAdd.Y] != origColor)
                                isOutline = true;
                        }
                        posAdd = new Point(x - 1, y - 1);
                        if (posAdd.X >= 0 && posAdd.X < image.Width && posAdd.Y >= 0 && posAdd.Y < image.Height)
                        {
                            if (pixels[posAdd.X, posAdd.Y] == origColor && !checkedPositions.Contains(posAdd) && !positions.Contains(posAdd))
                                positions.Add(posAdd);
                            if (pixels[posAdd.X, posAdd.Y] != origColor)
                                isOutline = true;
                        }
                    }

                    if (isOutline)
                        this.pixels.Add(new Pixel(positions[0].X, positions[0].Y, pixels[positions[0].X, positions[0].Y]));
                }

                checkedPositions.Add(positions[0]);
                positions.RemoveAt(0);
            }

            // Painting waits until the search is done. Recolouring earlier would make painted
            // cells fail the area-colour test, so the search would stop at them and the cells next
            // to them would read as edge cells.
            for (int i = 0; i < this.pixels.Count; i++)
            {
                pixels[this.pixels[i].X, this.pixels[i].Y] = color;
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
