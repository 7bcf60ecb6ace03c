/*
 * Holds program-wide state as static fields: the graphics device, sprite batch, content manager
 * and game, a 1x1 white sprite, and current and previous keyboard and mouse snapshots. Link must
 * run first to hand over the device objects. LoadContent then builds the sprite and calls each
 * module's LoadContent in a fixed order, and ChangedClientBounds forwards window resizes to four
 * modules. Each frame UpdateBegin takes fresh input snapshots and UpdateEnd copies them to the
 * last-frame fields, so the press and release queries compare the two and only work between those
 * calls.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Pixelz
{
    class Global
    {
        public static ContentManager Content;
        public static SpriteBatch spriteBatch;
        public static GraphicsDevice graphics;
        public static Random rand = new Random();
        public static Game1 game;

        /// <summary>
        /// Not set in this class; Pulsate reads it, so it must be assigned first.
        /// </summary>
        public static GameTime gameTime;

        /// <summary>
        /// A 1x1 white texture; stretching it over a rectangle with a tint fills that rectangle
        /// with the tint, as ToolBar's slot backgrounds do.
        /// </summary>
        public static Texture2D dotSprite;

        //Keyboard
        public static KeyboardState keyboard, lastKeyboard;

        //Mouse
        public static MouseState mouse, lastMouse;
        
        //Game
        public static Texture2D picture;

        public static Rectangle clientBounds
        {
            get
            {
                return game.Window.ClientBounds;
            }
        }
        public static Vector2 MousePos
        {
            get
            {
                return new Vector2(mouse.X, mouse.Y);
            }
        }

        /// <summary>
        /// Must be called before LoadContent, since that uses graphics and every Load helper uses
        /// Content.
        /// </summary>
        public static void Link(Game1 gameLink, GraphicsDevice graphicsLink, SpriteBatch spriteBatchLink, ContentManager contentLink)
        {
            game = gameLink;
            graphics = graphicsLink;
            Content = contentLink;
            spriteBatch = spriteBatchLink;
        }

        public static void LoadContent()
        {
            // Built before the module LoadContent calls, so it exists by the time any module
            // draws.
            dotSprite = new Texture2D(graphics, 1, 1);
            dotSprite.SetData<Color>(new Color[] { Color.White });

            FormControl.LoadContent();

            DrawHandler.LoadContent();
            ToolBar.LoadContent();
            ColorPicker.LoadContent();
            SaveHandler.LoadContent();
            GameHandler.LoadContent();

            ColorPickerWindow.LoadContent();
            AnimationHandler.LoadContent();

            Selection.LoadContent();
            Console.LoadContent();
        }

        public static void ChangedClientBounds(Rectangle clientBounds)
        {
            DrawHandler.ChangedClientBounds(clientBounds);
            ColorPicker.ChangedClientBounds(clientBounds);
            ToolBar.ChangedClientBounds(clientBounds);
            Console.ChangedClientBounds(clientBounds);
        }

        public static void UpdateBegin()
        {
            // Polled once per frame so every query in the frame sees the same snapshot.
            keyboard = Keyboard.GetState();

            mouse = Mouse.GetState();
        }

        public static void UpdateEnd()
        {
            // Must run after all input queries of the frame; running it earlier makes current and
            // last equal, so KeyPress and the Pressed/Released checks return false.
            lastKeyboard = keyboard;
            lastMouse = mouse;
        }

        public static bool KeyDown(Keys key)
        {
            return keyboard.IsKeyDown(key);
        }

        public static bool KeyPress(Keys key)
        {
            // True only on the first frame a key is down: a key held for three frames gives true,
            // false, false.
            return keyboard.IsKeyDown(key) && lastKeyboard.IsKeyUp(key);
        }

        public static bool KeyRelease(Keys key)
        {
            return keyboard.IsKeyUp(key) && lastKeyboard.IsKeyDown(key);
        }

        public static bool MouseLeftPressed()
        {
            return mouse.LeftButton == ButtonState.Pressed && lastMouse.LeftButton == ButtonState.Released;
        }

        public static bool MouseLeftReleased()
        {
            return mouse.LeftButton == ButtonState.Released && lastMouse.LeftButton == ButtonState.Pressed;
        }

        public static bool MouseLeftDown()
        {
            return mouse.LeftButton == ButtonState.Pressed;
        }

        public static bool MouseRightPressed()
        {
            return mouse.RightButton == ButtonState.Pressed && lastMouse.RightButton == ButtonState.Released;
        }

        public static bool MouseRightReleased()
        {
            return mouse.RightButton == ButtonState.Released && lastMouse.RightButton == ButtonState.Pressed;
        }

        public static bool MouseRightDown()
        {
            return mouse.RightButton == ButtonState.Pressed;
        }

        public static Vector2 MouseMovement()
        {
            // Pixel distance moved since the last UpdateEnd, e.g. from (100,50) to (110,45) gives
            // (10,-5).
            return new Vector2(mouse.X, mouse.Y) - new Vector2(lastMouse.X, lastMouse.Y);
        }

        public static T Load<T>(string assetName)
        {
            // ContentManager caches by asset name, so loading the same name twice returns the same
            // object.
            return Content.Load<T>(assetName);
        }

        public static Texture2D LoadTex(string assetName)
        {
            return Content.Load<Texture2D>(assetName);
        }

        public static SpriteFont LoadFont(string assetName)
        {
            return Content.Load<SpriteFont>(assetName);
        }

        public static Model LoadModel(string assetName)
        {
            return Content.Load<Model>(assetName);
        }

        /// <summary>
        /// Counts how many whole cells of width and height fit into pos, moving away from zero:
        /// (40,5) with 18x18 cells gives (2,0). At a zero coordinate the sign division gives NaN,
        /// which casts to an unreliable int, and the loop only ends once the remainder is less than
        /// one cell, so a position on a cell's first pixel counts into that cell.
        /// </summary>
        public static Point gridPos(Vector2 pos, int width, int height)
        {
            // xPos and yPos are +1 or -1, the step that carries localPos toward zero.
            int xPos = (int)(pos.X / Math.Abs(pos.X));
            int yPos = (int)(pos.Y / Math.Abs(pos.Y));

            Vector2 localPos = pos;

            Point gridPos = Point.Zero;

            // Each pass removes at most one cell per axis, so the loop runs as many times as the
            // larger cell count; 40 px with 18-px cells takes two passes.
            while (Math.Abs(localPos.X) >= width || Math.Abs(localPos.Y) >= height)
            {
                if (Math.Abs(localPos.X) >= width)
                {
                    localPos.X -= width * xPos;

                    gridPos.X += xPos;
                }
                if (Math.Abs(localPos.Y) >= height)
                {
                    localPos.Y -= height * yPos;

                    gridPos.Y += yPos;
                }
            }

            return gridPos;
        }

        public static int gridToTexture(Point grid, int textureWidth, int textureHeight)
        {
            // Row-major index: cell (3,2) in a 10-wide texture is 3 + 2*10 = 23; only the width
            // enters the result.
            return grid.X + (grid.Y * textureWidth);
        }
        
        public static float Pulsate(float min, float max, float secs)
        {
            // TimeSpan.Milliseconds is just the 0 to 999 component, so totalSecs lies in [0, 1)
            // and restarts every second.
            float totalSecs = gameTime.TotalGameTime.Milliseconds / 1000.0f;

            // Subtracts whole periods one at a time; with secs 0.4 and 0.9 s, totalSecs becomes
            // 0.5 and then 0.1.
            while (totalSecs > secs)
            {
                totalSecs -= secs;
            }

            // Distance from mid-period divided by the period: secs 1 and t 0.25 give |0.25 - 0.5|
            // / 1 = 0.25, so the result runs between 0 and 0.5.
            return (Math.Abs(totalSecs - (secs / 2.0f))) / secs;
        }

        /// <summary>
        /// Returns the sign as +1 or -1, counting zero as +1, e.g. -3.5 gives -1.
        /// </summary>
        public static int positive(float value)
        {
            if (value != 0)
            {
                return (int)(Math.Abs(value) / value);
            }

            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Integer twin of the float overload: -7 gives 7 / -7 = -1, and 0 gives 1.
        /// </summary>
        public static int positive(int value)
        {
            if (value != 0)
            {
                return (Math.Abs(value) / value);
            }
            else
            {
                return 1;
            }
        }
    }
}
