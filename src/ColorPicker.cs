/*
 * Draws a palette of preset colours near the top-right corner of the window and lets the mouse
 * pick the two drawing colours from it. LoadContent and ChangedClientBounds place drawRec. Update
 * and Draw both derive the 18-pixel swatch grid from drawRec, so clicks and swatches line up. A
 * left click sets DrawHandler.colorPrimary and a right click sets colorSecondary. Draw shows both
 * colours in a small panel left of the grid. Ctrl+C toggles ColorPickerWindow.open.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Pixelz
{
    class ColorPicker
    {
        /// <summary>
        /// Columns by rows. This must match the 10-by-2 shape of colorPresets, because Update and
        /// Draw index that array with grid positions.
        /// </summary>
        public static Point gridSize = new Point(10, 2);
        /// <summary>
        /// The first index is the column and the second is the row, so each inner pair is one
        /// column from top to bottom. TransparentBlack is drawn by Draw as a background patch, not
        /// as a flat fill.
        /// </summary>
        public static Color[,] colorPresets = new Color[,]{ {Color.Black, Color.White},
                                                            {Color.Gray, Color.DarkGray},

                                                            {Color.TransparentBlack, Color.Red},
                                                            {Color.OrangeRed, Color.Orange},
                                                            {Color.Brown, Color.SaddleBrown},
                                                            {Color.YellowGreen, Color.Yellow},
                                                            {Color.Green, Color.Turquoise},
                                                            {Color.LightBlue, Color.Blue},
                                                            {Color.Blue, Color.BlueViolet},
                                                            {Color.Purple, Color.DarkBlue} };
        public static Rectangle drawRec;

        static int spacing = 5;

        /// <summary>
        /// This covers the palette and the swatch panel to its left. The panel rectangle repeats
        /// the one Draw paints, so both must change together.
        /// </summary>
        public static bool MouseInside { get { return drawRec.Contains(Global.mouse.X, Global.mouse.Y) || new Rectangle(drawRec.X - 18 - spacing * 3, drawRec.Y, 18 + spacing * 2, 36 + spacing * 2).Contains(Global.mouse.X, Global.mouse.Y); } }
        public static bool MouseInsideColors { get { return gridRec.Contains(Global.mouse.X, Global.mouse.Y); } }
        /// <summary>
        /// Inset by spacing inside drawRec. It is 180 by 36 pixels for the default 10-by-2 grid.
        /// </summary>
        static Rectangle gridRec { get { return new Rectangle(drawRec.X + spacing, drawRec.Y + spacing, gridSize.X * 18, gridSize.Y * 18); } }

        public static void LoadContent()
        {
            // Worked example: an 800-pixel client width gives X = 800 - 180 - 15 = 605, Y = 5 and
            // a size of 190 by 46. The grid then starts at 610,10 and the swatch panel at 572.
            drawRec = new Rectangle(Global.game.Window.ClientBounds.Width - 18 * gridSize.X - spacing * 3, spacing, 18 * gridSize.X + spacing * 2, 18 * gridSize.Y + spacing * 2);
        }

        public static void ChangedClientBounds(Rectangle clientBounds)
        {
            // Same placement as LoadContent, read from the window's current bounds.
            drawRec = new Rectangle(Global.game.Window.ClientBounds.Width - 18 * gridSize.X - spacing * 3, spacing, 18 * gridSize.X + spacing * 2, 18 * gridSize.Y + spacing * 2);
        }

        public static void Update(GameTime gameTime)
        {
            if (Global.KeyDown(Keys.LeftControl) || Global.KeyDown(Keys.RightControl))
            {
                if (Global.KeyPress(Keys.C))
                {
                    ColorPickerWindow.open = !ColorPickerWindow.open;
                }
            }

            if (Global.MouseLeftPressed() && MouseInsideColors)
            {
                // This is the mouse offset from the grid's top-left corner, passed to
                // Global.gridPos with 18-pixel cells. The result's X picks the colorPresets column
                // and its Y the row.
                Point index = Global.gridPos(Global.MousePos - new Vector2(gridRec.X, gridRec.Y), 18, 18);
                // Only left Control blends: it moves the current primary colour halfway toward the
                // preset. For example, black clicked with white gives mid grey, and each further
                // click halves the remaining gap.
                if (!Global.KeyDown(Keys.LeftControl)) DrawHandler.colorPrimary = colorPresets[index.X, index.Y];
                else DrawHandler.colorPrimary = Color.Lerp(DrawHandler.colorPrimary, colorPresets[index.X, index.Y], 0.5f);
            }

            if (Global.MouseRightPressed() && MouseInsideColors)
            {
                Point index = Global.gridPos(Global.MousePos - new Vector2(gridRec.X, gridRec.Y), 18, 18);
                // Same as the left button, but for the secondary colour.
                if (!Global.KeyDown(Keys.LeftControl)) DrawHandler.colorSecondary = colorPresets[index.X, index.Y];
                else DrawHandler.colorSecondary = Color.Lerp(DrawHandler.colorSecondary, colorPresets[index.X, index.Y], 0.5f);
            }
        }

        public static void Draw(GameTime gameTime)
        {
            // The background panel is drawn first so the swatches paint over it.
            DrawRectangle(drawRec, Color.Gray, true);

            for(int i = 0;i< gridSize.X;i++)
            {
                for(int j=0;j< gridSize.Y;j++)
                {
                    if (colorPresets[i, j] == Color.TransparentBlack)
                    {
                        // Stretches a 4-by-4 corner of GameHandler.background to 18 by 18, so the
                        // transparent preset shows that texture instead of a solid colour.
                        Global.spriteBatch.Draw(GameHandler.background, new Rectangle(drawRec.X + spacing + 18 * i, drawRec.Y + spacing + 18 * j, 18, 18), new Rectangle(0,0,4,4), Color.White);
                    }
                    else
                    {
                        Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(drawRec.X + spacing + 18 * i, drawRec.Y + spacing + 18 * j, 18, 18), colorPresets[i, j]);
                    }
                }
            }
            
            // Swatch panel, 28 by 46 pixels with spacing 5, whose left edge lies 18 + 3 × spacing
            // left of drawRec.
            DrawRectangle(new Rectangle(drawRec.X - 18 - spacing*3, drawRec.Y, 18 + spacing * 2, 36 + spacing * 2), Color.Gray, true);
            // Primary swatch on top and secondary 18 pixels below, both without outline.
            DrawRectangle(new Rectangle(drawRec.X - 18 - spacing*2, drawRec.Y + spacing, 18, 18), DrawHandler.colorPrimary, false);
            DrawRectangle(new Rectangle(drawRec.X - 18 - spacing*2, drawRec.Y + spacing + 18, 18, 18), DrawHandler.colorSecondary, false);
        }

        static void DrawRectangle(Rectangle rec, Color color, bool outlined)
        {
            DrawRectangle(rec, color, outlined, Color.Black);
        }

        /// <summary>
        /// Fills rec, then draws 1-pixel edges inside its bounds, so the outline never enlarges the
        /// rectangle.
        /// </summary>
        static void DrawRectangle(Rectangle rec, Color color, bool outlined, Color outlineColor)
        {
            Global.spriteBatch.Draw(Global.dotSprite, rec, color);

            if(outlined)
            {
                Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X, rec.Y, rec.Width, 1), outlineColor);
                Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X, rec.Y, 1, rec.Height), outlineColor);
                Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X + rec.Width - 1, rec.Y, 1, rec.Height), outlineColor);
                Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X, rec.Y + rec.Height - 1, rec.Width, 1), outlineColor);
            }
        }
    }
}
