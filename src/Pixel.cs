/*
 * Value type that pairs a grid position with a colour. Actions use it to remember a cell's earlier
 * colour, writing the colour field in place.
 */
using System.Drawing;
using OpenTK;

namespace Pixelz
{
    struct Pixel
    {
        public Point position;
        public Vector2 PosVec { get { return new Vector2((float)position.X, (float)position.Y); } }
        public int X { get { return position.X; } }
        public int Y { get { return position.Y; } }
        public Color color;

        public Pixel(Point position, Color color)
        {
            this.position = position;
            this.color = color;
        }
        public Pixel(Vector2 position, Color color)
        {
            // The int casts truncate toward zero, so (2.7, -0.5) becomes (2, 0).
            this.position = new Point((int)position.X, (int)position.Y);
            this.color = color;
        }
        public Pixel(int x, int y, Color color)
        {
            position = new Point(x, y);
            this.color = color;
        }
    }
}
