/*
 * Draws and runs the tool strip, a row of seven 18-pixel slots at the top left, each showing a
 * 16-pixel icon from a sprite sheet. LoadContent loads the sheet and a recolor effect and fills
 * two parallel arrays; index i of tools, of icons and of the slot position all refer to the same
 * tool. Update sets DrawHandler.tool from a left click inside the strip or from the number keys 1
 * to 7. Draw highlights the slot matching DrawHandler.tool. Both rely on Global's per-frame input
 * snapshots and shared sprite batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace Pixelz
{
    public enum Tools { Pencil, PaintBucket, Rectangle, Circle, Line, Selection, Noise }

    class ToolBar
    {
        /// <summary>
        /// Screen rectangle of the strip in pixels; MouseInside tests the mouse against it.
        /// </summary>
        public static Rectangle drawRec;
        public static Tools[] tools;
        /// <summary>
        /// Cell coordinates in the icon sheet, scaled by 16 in Draw; entry i belongs to tools[i].
        /// </summary>
        static Point[] icons;

        static Texture2D iconSheet;

        static Effect recolorEffect;

        public static bool MouseInside
        {
            get
            {
                return drawRec.Contains(Global.mouse.X, Global.mouse.Y);
            }
        }

        public static void LoadContent()
        {
            // replaceColor1 and replaceColor2 are set once here to red and blue; newColor1 and
            // newColor2 are refreshed from the current colors on every Draw.
            recolorEffect = Global.Load<Effect>("recolor");
            recolorEffect.Parameters["replaceColor1"].SetValue(Color.Red.ToVector4());
            recolorEffect.Parameters["replaceColor2"].SetValue(Color.Blue.ToVector4());

            iconSheet = Global.LoadTex("toolSheet");

            // The seventh entry, for Noise, uses cell (1,0), the same icon as PaintBucket.
            icons = new Point[]
            {
                new Point(0, 0),
                new Point(1, 0),
                new Point(2, 0),
                new Point(3, 0),
                new Point(4, 0),
                new Point(5, 0),
                new Point(1, 0)
            };

            // Order matches the slot order and the 1 to 7 key bindings in Update.
            tools = new Tools[]
            {
                Tools.Pencil,
                Tools.PaintBucket,
                Tools.Rectangle,
                Tools.Circle,
                Tools.Line,
                Tools.Selection,
                Tools.Noise
            };

            // 126 = 7 slots * 18 px wide and one slot tall, starting at (5,5) like the slots Draw
            // places.
            drawRec = new Rectangle(5, 5, 126, 18);
        }

        /// <summary>
        /// The strip sits at a fixed position, so a resize changes nothing here.
        /// </summary>
        public static void ChangedClientBounds(Rectangle clientBounds)
        {
            
        }

        public static void Update(GameTime gameTime)
        {
            if (Global.MouseLeftPressed() && MouseInside)
            {
                // The mouse is made relative to the strip and divided into 18-px columns: mouse
                // (50,10) gives local (45,5), column 2, Rectangle; local X from 1 to 125 maps to
                // columns 0 to 6.
                Point pos = Global.gridPos(Global.MousePos - new Vector2(drawRec.X, drawRec.Y), 18, 18);

                DrawHandler.tool = tools[pos.X];
            }

            // Keys are checked even while the mouse is outside the strip; if two keys are pressed
            // on the same frame, the later check in this order wins.
            if (Global.KeyPress(Microsoft.Xna.Framework.Input.Keys.D1))
            {
                DrawHandler.tool = Tools.Pencil;
            }
            if (Global.KeyPress(Microsoft.Xna.Framework.Input.Keys.D2))
            {
                DrawHandler.tool = Tools.PaintBucket;
            }
            if (Global.KeyPress(Microsoft.Xna.Framework.Input.Keys.D3))
            {
                DrawHandler.tool = Tools.Rectangle;
            }
            if (Global.KeyPress(Microsoft.Xna.Framework.Input.Keys.D4))
            {
                DrawHandler.tool = Tools.Circle;
            }
            if (Global.KeyPress(Microsoft.Xna.Framework.Input.Keys.D5))
            {
                DrawHandler.tool = Tools.Line;
            }
            if (Global.KeyPress(Microsoft.Xna.Framework.Input.Keys.D6))
            {
                DrawHandler.tool = Tools.Selection;
            }
            if (Global.KeyPress(Microsoft.Xna.Framework.Input.Keys.D7))
            {
                DrawHandler.tool = Tools.Noise;
            }
        }

        public static void Draw(GameTime gameTime)
        {
            // Set on every frame so the icons follow color changes made through the form or
            // elsewhere.
            recolorEffect.Parameters["newColor1"].SetValue(DrawHandler.colorPrimary.ToVector4());
            recolorEffect.Parameters["newColor2"].SetValue(DrawHandler.colorSecondary.ToVector4());

            // The effect pass is begun after spriteBatch.Begin with Immediate sorting, so each
            // sprite is sent to the device while the pass is active.
            Global.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None);

            recolorEffect.Begin();
            recolorEffect.CurrentTechnique.Passes[0].Begin();

            for (int i = 0; i < tools.Length; i++)
            {
                // The current tool's slot is filled OrangeRed and the others LightGray, by
                // stretching the 1x1 white dotSprite.
                if (DrawHandler.tool == tools[i])
                { //DRAW BOX AROUND
                    Global.spriteBatch.Draw(Global.dotSprite, new Rectangle((i * 18) + 5, 5, 18, 18), Color.OrangeRed);
                }
                else
                {
                    Global.spriteBatch.Draw(Global.dotSprite, new Rectangle((i * 18) + 5, 5, 18, 18), Color.LightGray);
                }

                // The icon is drawn 16x16, one pixel inside its 18x18 slot; the source rectangle
                // picks the 16x16 cell at icons[i], e.g. (2,0) starts at x 32.
                if (i == 1) //Paintbucket tool
                {
                    Global.spriteBatch.Draw(iconSheet, new Rectangle((i * 18) + 6, 6, 16, 16), new Rectangle(16 * icons[i].X, 16 * icons[i].Y, 16, 16), Color.White);
                }
                else
                {
                    Global.spriteBatch.Draw(iconSheet, new Rectangle((i * 18) + 6, 6, 16, 16), new Rectangle(16 * icons[i].X, 16 * icons[i].Y, 16, 16), Color.White);
                }
            }

            // Pass and effect end in the reverse order of beginning, before the sprite batch
            // closes.
            recolorEffect.CurrentTechnique.Passes[0].End();
            recolorEffect.End();

            Global.spriteBatch.End();
        }
    }
}
