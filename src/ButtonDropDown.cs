/*
 * A button that owns a list of child buttons. Its own update and draw run first, and the children
 * are updated and drawn after it only while its open flag is set. Opening stacks the children in a
 * column directly below it.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Pixelz
{
    class ButtonDropDown : Button
    {
        public List<Button> dropDowns;

        bool open = false;

        public ButtonDropDown(Window window, string text, RectangleF rec): base(window, text, rec) 
        {
            dropDowns = new List<Button>();
        }

        public ButtonDropDown(Window window, Texture2D texture, RectangleF rec)
            : base(window, texture, rec)
        {
            dropDowns = new List<Button>();
        }

        public void AddButton(Button newButton)
        {
            // The child takes this button's rectangle, so until it is repositioned it lies exactly
            // over its parent.
            newButton.rec = rec;
            dropDowns.Add(newButton);
        }

        public override void Update()
        {
            base.Update();
            // Children get no Update calls while the list is closed.
            if (open)
            {
                for (int i = 0; i < dropDowns.Count; i++)
                {
                    dropDowns[i].Update();
                }
            }
        }

        public override void CheckMousePress(OpenTK.Input.MouseState state, bool left, OpenTK.Vector2 relativePos)
        {
            base.CheckMousePress(state, left, relativePos);
        }

        private void OpenDropDown()
        {
            open = true;

            for (int i = 0; i < dropDowns.Count; i++)
            {
                // Copying the whole rectangle first gives each child the parent's X, width and
                // height; only Y is changed next.
                dropDowns[i].rec = this.rec;
                // Children are stacked with a 2-unit gap: with Bottom 30 and Height 20, child 0
                // sits at Y 30 and child 1 at Y 52.
                dropDowns[i].rec.Y = this.rec.Bottom + (this.rec.Height + 2) * i;
            }
        }

        private void CloseDropDown()
        {
            open = false;
        }

        public override void Draw()
        {
            base.Draw();
            // Children are drawn after the parent, so they appear on top of anything the parent
            // draws.
            if (open)
            {
                for (int i = 0; i < dropDowns.Count; i++)
                {
                    dropDowns[i].Draw();
                }
            }
        }
    }
}
