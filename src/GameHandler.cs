using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Pixelz
{
    class GameHandler
    {
        public static Texture2D background;
        public static bool paused = false;
        public static bool DrawGrid = true;

        public static void LoadContent()
        {
            background = Global.LoadTex("transparent");
        }

        public static void Update(GameTime gameTime)
        {
            if (!paused)
            {
                View.Update();
                DrawHandler.Update(gameTime);
                ToolBar.Update(gameTime);
                ColorPicker.Update(gameTime);
                ColorPickerWindow.Update(gameTime);
                AnimationHandler.Update(gameTime);
                Selection.Update();

                if (Global.KeyDown(Keys.D))
                {
                    // The pan step is divided by zoom, the same factor used when drawing.
                    View.gotoPosition.X += 5 / View.zoom;
                }
                if (Global.KeyDown(Keys.S))
                {
                    View.gotoPosition.Y += 5 / View.zoom;
                }
                if (Global.KeyDown(Keys.A))
                {
                    View.gotoPosition.X -= 5 / View.zoom;
                }
                if (Global.KeyDown(Keys.W))
                {
                    View.gotoPosition.Y -= 5 / View.zoom;
                }
                if (Global.mouse.ScrollWheelValue != Global.lastMouse.ScrollWheelValue)
                {
                    // Integer division by 60: a 120 wheel step gives 2, so zoom is multiplied by
                    // 1.2, or by 0.8 when scrolling back; deltas under 60 are dropped.
                    int amount = (Global.mouse.ScrollWheelValue - Global.lastMouse.ScrollWheelValue) / 60;
                    View.zoom *= 1f + 0.1f * amount;
                }

                if (Global.keyboard.IsKeyDown(Keys.LeftControl) || Global.keyboard.IsKeyDown(Keys.RightControl))
                {
                    if (Global.KeyPress(Keys.D0))
                    {
                        View.zoom = 0.1f;
                        // The picture is drawn at scale 10, so its centre is (size/2)*10. Integer
                        // halving means a width of 33 centres at 160.
                        View.gotoPosition = new Vector2((DrawHandler.Width / 2) * 10, (DrawHandler.Height / 2) * 10);
                    }
                    if (Global.KeyPress(Keys.OemMinus))
                    {
                        View.zoom *= 0.9f;
                    }
                    if (Global.KeyPress(Keys.OemPlus))
                    {
                        View.zoom *= 1.1f;
                    }
                    // Ctrl+S saves to the save dialog's current FileName without showing the
                    // dialog; Ctrl+L is checked only when Ctrl+S was not pressed this frame.
                    if (Global.KeyPress(Keys.S))
                    {
                        DrawHandler.SaveTo(FormControl.form.saveFileWindow.FileName);
                    }
                    else if (Global.KeyPress(Keys.L))
                    {
                        FormControl.form.openFileWindow.ShowDialog();
                    }
                }
            }

        }

        public static void Draw(GameTime gameTime)
        {
            float scale=1;
            // Picks the larger of the two scales so the backdrop covers the client area. A 256x256
            // texture in an 800x600 window gets 800/256=3.125 and becomes 800x800.
            if ((float)background.Width / (float)Global.clientBounds.Width < (float)background.Height / (float)Global.clientBounds.Height)
            {
                scale = (float)Global.clientBounds.Width / (float)background.Width;
            }
            else
            {
                scale = (float)Global.clientBounds.Height / (float)background.Height;
            }
            Global.spriteBatch.Draw(background, Vector2.Zero, null,Color.White,0f,Vector2.Zero,scale,SpriteEffects.None,0f);
            // World space has 10 units per picture pixel; the mouse readout below divides by 10 to
            // match.
            View.Draw(DrawHandler.getPicture(), new Vector2(0, 0), null, Color.White, 0f, Vector2.Zero, 10f, SpriteEffects.None, 0f);
            if (DrawGrid)
            {
                Color gridColor = Color.Lerp(Color.Red, Color.Green, Global.Pulsate(0f, 1f, 2f));
                // The <= also draws the closing line at the far edge, giving Width/cellWidth+1
                // lines. cellWidth and cellHeight must be positive: zero never ends these loops
                // and divides by zero below.
                for (int cx = 0; cx * DrawHandler.cellWidth <= DrawHandler.Width; cx++)
                {
                    View.Draw(Global.dotSprite, new Vector2(cx * DrawHandler.cellWidth * 10, 0), null, gridColor, 0f, Vector2.Zero, new Vector2(1f / View.zoom, DrawHandler.Height * 10), SpriteEffects.None, 0f);
                }
                for (int cy = 0; cy * DrawHandler.cellHeight <= DrawHandler.Height; cy++)
                {
                    View.Draw(Global.dotSprite, new Vector2(0, cy * DrawHandler.cellHeight * 10), null, gridColor, 0f, Vector2.Zero, new Vector2(DrawHandler.Width*10,1f/View.zoom), SpriteEffects.None, 0f);
                }
            }

            DrawHandler.Draw(gameTime);
            ColorPicker.Draw(gameTime);
            AnimationHandler.Draw(gameTime);
            ColorPickerWindow.Draw(gameTime);
            // The cast truncates toward zero, so -0.5 reads as 0 and the column just left of the
            // picture also shows 0.
            int x = (int)(View.mousePos.X / 10f);
            int y = (int)(View.mousePos.Y / 10f);

            string mouseText = x.ToString() + "," + y.ToString();
            string cellText = (x / DrawHandler.cellWidth).ToString() + "," + (y / DrawHandler.cellHeight).ToString();

            Global.spriteBatch.DrawString(Console.font, mouseText, new Vector2(Global.clientBounds.Width - Console.font.MeasureString(mouseText).X, Global.clientBounds.Height - 12), Color.Black);
            Global.spriteBatch.DrawString(Console.font, cellText, new Vector2(Global.clientBounds.Width - Console.font.MeasureString(cellText).X, Global.clientBounds.Height - 24), Color.Black);

            if (paused) Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(0, 0, Global.clientBounds.Width, Global.clientBounds.Height), new Color(Color.Black.R, Color.Black.G, Color.Black.B, 0.5f));
        }
    }
}
