/*
 * Draws and tracks a clickable rectangle inside a Window. Update is polled to refresh the hover
 * and pressed flags from the cursor. CheckMousePress is given a press whose position is relative
 * to the window contents and raises Pressed or PressedRight. Draw renders an outlined quad in the
 * colour for the current state, with either a texture or centred text on top. The hover and
 * pressed flags are the state these three share, and ButtonPressEventArgs passes the client-space
 * cursor position and the button to subscribers.
 */
using System;
using System.Linq;
using System.Drawing;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using QuickFont;
using OpenTK.Input;

namespace Pixelz
{
    class Button
    {
        protected Window window;
        public Texture2D? texture;
        public RectangleF rec;
        public string text;
        public Color colorReg, colorHover, colorPress, colorText, colorOutline;
        private bool hovering, pressing;
        public bool Hovering { get { return hovering; } }
        public bool Pressing { get { return pressing; } }
        public object userData;

        public event EventHandler<ButtonPressEventArgs> Pressed;
        public event EventHandler<ButtonPressEventArgs> PressedRight;
        /// <summary>
        /// Width in pixels of the outline band; Draw insets the fill by this on every side, so a
        /// 100x20 rec with thickness 1 fills 98x18.
        /// </summary>
        public float outlineThickness = 1;
        public Button(Window window,string text, RectangleF rec)
        {
            this.window = window;
            this.texture = null;
            this.rec = rec;
            this.text = text;
            // Text buttons default to black text on a grey fill; the press colour differs from the
            // hover colour only in its blue channel (200 against 144).
            colorReg = Color.FromArgb(255, 110, 127, 128);
            colorHover = Color.FromArgb(255, 112, 128, 144);
            colorPress = Color.FromArgb(255, 112, 128, 200);
            colorText = Color.Black;
            colorOutline = Color.Black;
        }
        public Button(Window window, Texture2D image, RectangleF rec)
        {
            this.window = window;
            this.texture = image;
            this.rec = rec;
            // With a texture set, Draw shows the image and never the text, so the text starts
            // empty.
            this.text = "";
            colorReg = Color.FromArgb(255, 110, 127, 128);
            colorHover = Color.FromArgb(255, 112, 128, 144);
            colorPress = Color.FromArgb(255, 112, 128, 200);
            colorText = Color.White;
            colorOutline = Color.Black;
        }
        public virtual void Update()
        {
            // The screen cursor is mapped to client space, then shifted by the window position and
            // its border and tab sizes so it can be compared with rec, which is relative to the
            // window.
            MouseState state = Mouse.GetCursorState();
            System.Drawing.Point pos = Program.window.PointToClient(new System.Drawing.Point(state.X, state.Y));
            hovering = rec.Contains(pos.X - window.Position.X - Window.BORDORSIZE, pos.Y - window.Position.Y - Window.TABSIZE);
            // Pressing is only cleared here, never set: it drops once both mouse buttons are up or
            // the cursor leaves the rectangle, so a press that slides off the button stops showing
            // the press colour.
            if ((state.LeftButton != ButtonState.Pressed && state.RightButton != ButtonState.Pressed) || !hovering)
            {
                pressing = false;
            }
        }
        /// <summary>
        /// A left press raises Pressed and any other press raises PressedRight. relativePos must be
        /// in the same space as rec, while the event args get the cursor in client coordinates of
        /// Program.window.
        /// </summary>
        public virtual void CheckMousePress(MouseState state, bool left, Vector2 relativePos)
        {
            if (rec.Contains(relativePos.X, relativePos.Y))
            {
                if (left)
                {
                    System.Drawing.Point pos = Program.window.PointToClient(new System.Drawing.Point(state.X, state.Y));
                    Press(new ButtonPressEventArgs(new Vector2(pos.X, pos.Y), this));
                    pressing = true;
                }
                else
                {
                    System.Drawing.Point pos = Program.window.PointToClient(new System.Drawing.Point(state.X, state.Y));
                    PressRight(new ButtonPressEventArgs(new Vector2(pos.X, pos.Y), this));
                    pressing = true;
                }

            }
        }
        protected void Press(ButtonPressEventArgs args)
        {
            // An event with no subscribers is null, so raising it unchecked would throw.
            if (Pressed != null)
            {
                Pressed(this, args);
            }
        }
        protected void PressRight(ButtonPressEventArgs args)
        {
            if (PressedRight != null)
            {
                PressedRight(this, args);
            }
        }
        public virtual void Draw()
        {
            // rec is copied so the shifts and the inset below do not move the stored rectangle.
            RectangleF drawRec = rec;
            // Both the outline and the fill quads are drawn with My.dot bound and are coloured
            // through GL.Color4.
            GL.BindTexture(TextureTarget.Texture2D, My.dot.Id);

            GL.Begin(PrimitiveType.Quads);

            drawRec.X += window.ContentsRec.X;
            drawRec.Y += window.ContentsRec.Y;

            GL.Color4(colorOutline);
            GL.Vertex2(drawRec.Left, drawRec.Top);
            GL.Vertex2(drawRec.Right, drawRec.Top);
            GL.Vertex2(drawRec.Right, drawRec.Bottom);
            GL.Vertex2(drawRec.Left, drawRec.Bottom);
            // The fill is drawn over the outline quad, inset by outlineThickness, leaving a band
            // of colorOutline visible around it.
            drawRec.Inflate(-outlineThickness, -outlineThickness);
            // Pressed wins over hovered, which wins over the regular colour.
            GL.Color4(pressing ? colorPress : (hovering ? colorHover : colorReg));
            GL.Vertex2(drawRec.Left, drawRec.Top);
            GL.Vertex2(drawRec.Right, drawRec.Top);
            GL.Vertex2(drawRec.Right, drawRec.Bottom);
            GL.Vertex2(drawRec.Left, drawRec.Bottom);


            GL.End();
            // A texture replaces the text: it is stretched over the inset fill area with texture
            // coordinates 0 to 1 and a white tint so its own colours show.
            if (texture != null)
            {
                GL.BindTexture(TextureTarget.Texture2D, texture.Value.Id);
                GL.Begin(PrimitiveType.Quads);
                GL.Color4(Color.White);
                GL.TexCoord2(0, 0);
                GL.Vertex2(drawRec.Left, drawRec.Top);
                GL.TexCoord2(1, 0);
                GL.Vertex2(drawRec.Right, drawRec.Top);
                GL.TexCoord2(1, 1);
                GL.Vertex2(drawRec.Right, drawRec.Bottom);
                GL.TexCoord2(0, 1);
                GL.Vertex2(drawRec.Left, drawRec.Bottom);


                GL.End();
                
            }
            else if(text != "")
            {
                // A cloned option set is pushed so colorText applies only to this print, and it is
                // popped afterwards.
                QFontRenderOptions options = My.font.Options.CreateClone();
                options.Colour = colorText;
                My.font.PushOptions(options);
                QFont.Begin();
                // Text is centred on the horizontal middle of rec and placed 4 pixels below its
                // top, offset into the window contents like the quads.
                My.font.Print(text, QFontAlignment.Centre, new Vector2(rec.X + rec.Width / 2 + window.ContentsRec.X, rec.Y + 4 + window.ContentsRec.Y));
                QFont.End();
                My.font.PopOptions();
            }
        }
    }
    class ButtonPressEventArgs : EventArgs
    {
        public Vector2 mousePos;
        public Button button;

        public ButtonPressEventArgs(Vector2 mousePos, Button button)
        {
            this.mousePos = mousePos;
            this.button= button;
        }
    }
}
