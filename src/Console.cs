using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;

namespace Pixelz
{
    class Console
    {
        public static Vector2 size = new Vector2(800, 500);

        public static SpriteFont font;
        public static float fontHeight = 15;

        public static Color inputColor = new Color(150, 250, 150);

        public static List<ConsoleLine> pastLines = new List<ConsoleLine>();

        public static EditableLine input;

        public static bool open = false;
        /// <summary>
        /// Open the console
        /// </summary>
        public static void Open()
        {
            open = true;
        }
        /// <summary>
        /// Close the console
        /// </summary>
        public static void Close()
        {
            open = false;
        }
        /// <summary>
        /// Toggle the console
        /// </summary>
        public static void Toggle()
        {
            if (open) open = false;
            else open = true;
        }
        //easy console stuff
        /// <summary>
        /// Changed the size of the console in response to screen size
        /// </summary>
        /// <param name="clientBounds"></param>
        public static void ChangedClientBounds(Rectangle clientBounds)
        {
            // The console covers the full width and 7/8 of the height. For example, 600 high gives
            // 525.
            size = new Vector2(clientBounds.Width, clientBounds.Height * .875f);
        }
        /// <summary>
        /// semi-Load the file, this does not load a file but prepares the console
        /// </summary>
        public static void LoadContent()
        {
            font = Global.Content.Load<SpriteFont>("smallFont");
            input = new EditableLine("");
        }

        /// <summary>
        /// Update the console if it needs updating
        /// </summary>
        public static void Update()
        {
            if (open)
            {
                input.Update();
                if (Global.KeyPress(Keys.Enter))
                {
                    // The line is echoed before it runs, so output from the command appears below
                    // it.
                    Write(input.line, CInType.Input);
                    ConsoleTranslator.Execute(input.line);
                    input.line = "";
                    input.cursorPos = 0;
                }

                if(Global.KeyPress(Keys.Up))
                {
                    // Input lines are recognised by their colour. Up recalls only the most recent
                    // input, not earlier ones.
                    for(int i = pastLines.Count-1;i>=0;i--)
                    {
                        ConsoleLine line = pastLines[i];

                        if (line.color == inputColor)
                        {
                            input.line = line.line;
                            input.cursorPos = input.line.Length;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draw the console if open (so easy)
        /// </summary>
        public static void Draw()
        {
            if (open)
            {
                Color backColor = new Color(Color.Gray, .5f);
                Color subColor = new Color(Color.Black, .7f);

                Global.spriteBatch.Begin();

                //draw the thing
                Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(0, 0, (int)size.X, (int)size.Y), backColor);

                //draw the lines
                Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(5, (int)(size.Y-fontHeight-5), (int)(size.X-10f), (int)fontHeight), subColor);
                Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(5, 5, (int)(size.X - 10f), (int)(size.Y - 15f - fontHeight)), subColor);

                //draw input
                input.Draw(new Vector2(5, size.Y - 5 - fontHeight), inputColor, true);

                //draw old stuffs
                int i = pastLines.Count-1;
                // This walks newest to oldest, each line drawn 10 pixels above the previous one.
                // Lines past the top still draw and are partly covered by the border strip.
                for(int j = i;j>-1;j--)
                {
                    if(pastLines[j].color==inputColor) Global.spriteBatch.DrawString(font, "] " + pastLines[j].line, new Vector2(10, size.Y - 10 - fontHeight*2 - (fontHeight-5) * (i-j)), pastLines[j].color);
                    else Global.spriteBatch.DrawString(font, "> " + pastLines[j].line, new Vector2(10, size.Y - 10 - fontHeight*2 - (fontHeight-5) * (i - j)), pastLines[j].color);
                }

                //draw boarder
                Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(0, 0, (int)size.X, 5), backColor);

                Global.spriteBatch.End();
            }
        }
        /// <summary>
        /// Actually just write lines to the console
        /// </summary>
        /// <param name="line"></param>
        /// <param name="type"></param>
        public static void Write(string line, CInType type)
        {
            Color c = Color.White;

            if (type == CInType.Error) c = Color.Red;
            else if (type == CInType.Input) c = inputColor;
            else if (type == CInType.Message) c = Color.LightGray;
            else if (type == CInType.Success) c = Color.Green;
            else if (type == CInType.Warning) c = Color.Yellow;

            // The history is unbounded, so every line written is kept.
            pastLines.Add(new ConsoleLine(line, c));
        }
    }
    /// <summary>
    /// For storing console lines and their color
    /// </summary>
    class ConsoleLine
    {
        public string line;
        public Color color;
        public ConsoleLine(string line, Color color)
        {
            this.line = line;
            this.color = color;
        }
    }
}
