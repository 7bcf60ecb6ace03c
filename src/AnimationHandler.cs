using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Pixelz
{
    /// <summary>
    /// Plays the picture's cells as an animation, stepping left to right, then top to bottom.
    /// </summary>
    class AnimationHandler
    {
        public static int frameDelay = 4;
        public static int delayCurrent = 0;
        public static Point startPos;
        public static Point endPos;
        public static Point cellCurrent;

        public static void LoadContent()
        {
            startPos = new Point(0, 0);
            // endPos is fixed from the cell counts at load time.
            endPos = new Point(DrawHandler.CellsAccross-1, DrawHandler.CellsDown-1);
            cellCurrent = startPos;
        }

        public static void Update(GameTime gameTime)
        {
            delayCurrent++;
            // With frameDelay 4, the preview advances one cell every fourth unpaused Update.
            if (delayCurrent >= frameDelay)
            {
                delayCurrent = 0;
                cellCurrent.X++;
                if (cellCurrent.X >= DrawHandler.CellsAccross)
                {
                    cellCurrent.X = 0;
                    cellCurrent.Y++;
                    if (cellCurrent.Y >= DrawHandler.CellsDown)
                        cellCurrent.Y = 0;
                }
                // Positions are compared as linear indices. With 4 cells across and endPos (3,1),
                // the end index is 3+1*4=7; that last cell is shown, and passing it jumps back to
                // startPos.
                if (cellCurrent.X + cellCurrent.Y * DrawHandler.CellsAccross > endPos.X + endPos.Y * DrawHandler.CellsAccross)
                {
                    cellCurrent = startPos;
                }
            }
        }

        public static void Draw(GameTime gameTime)
        {
            int width = DrawHandler.cellWidth;
            int height = DrawHandler.cellHeight;
            // The hit test uses the unscaled cell rectangle in the bottom-left corner, and
            // hovering it draws the preview at four times size.
            if (new Rectangle(0, Global.clientBounds.Height-height, width,height).Contains((int)Global.MousePos.X, (int)Global.MousePos.Y))
            {
                Global.spriteBatch.Draw(Global.picture, new Rectangle(0, Global.clientBounds.Height - height * 4, width * 4, height * 4), new Rectangle(cellCurrent.X * width, cellCurrent.Y * height, width, height), Color.White);
            
            }
            else
            {
                Global.spriteBatch.Draw(Global.picture, new Rectangle(0, Global.clientBounds.Height - height, width,height), new Rectangle(cellCurrent.X * width, cellCurrent.Y * height, width, height), Color.White);
            
            }
        }
    }
}
