using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Pixelz
{
    /// <summary>
    /// One line of text typed from Global's key presses, with a cursor; the console's input line.
    /// </summary>
    class EditableLine
    {
        public string line;
        public int cursorPos;

        public EditableLine(string line)
        {
            this.line = line;
            cursorPos = line.Length;
        }

        /// <summary>
        /// Types letters (Shift for capitals), digits, space and ( ) , . - = as on a US keyboard;
        /// Back deletes before the cursor, Left and Right move it. Other keys, such as the console's
        /// own ` key, are not typed.
        /// </summary>
        public void Update()
        {
            bool shift = Global.KeyDown(Keys.LeftShift) || Global.KeyDown(Keys.RightShift);

            foreach (Keys key in Global.keyboard.GetPressedKeys())
            {
                if (!Global.KeyPress(key)) continue;

                char c = '\0';
                if (key >= Keys.A && key <= Keys.Z) c = (char)((shift ? 'A' : 'a') + (key - Keys.A));
                else if (key == Keys.D9 && shift) c = '(';
                else if (key == Keys.D0 && shift) c = ')';
                else if (key >= Keys.D0 && key <= Keys.D9 && !shift) c = (char)('0' + (key - Keys.D0));
                else if (key == Keys.Space) c = ' ';
                else if (key == Keys.OemComma && !shift) c = ',';
                else if (key == Keys.OemPeriod && !shift) c = '.';
                else if (key == Keys.OemMinus && !shift) c = '-';
                else if (key == Keys.OemPlus && !shift) c = '=';
                else if (key == Keys.Back && cursorPos > 0)
                {
                    line = line.Remove(cursorPos - 1, 1);
                    cursorPos--;
                }
                else if (key == Keys.Left && cursorPos > 0) cursorPos--;
                else if (key == Keys.Right && cursorPos < line.Length) cursorPos++;

                if (c != '\0')
                {
                    line = line.Insert(cursorPos, c.ToString());
                    cursorPos++;
                }
            }
        }

        /// <summary>
        /// Draws inside the console's open sprite batch; the cursor is a bar before the character at
        /// cursorPos.
        /// </summary>
        public void Draw(Vector2 position, Color color, bool cursor)
        {
            Global.spriteBatch.DrawString(Console.font, line, position, color);
            if (cursor)
            {
                int x = (int)(position.X + Console.font.MeasureString(line.Substring(0, cursorPos)).X);
                Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(x, (int)position.Y, 1, (int)Console.fontHeight), color);
            }
        }
    }
}
