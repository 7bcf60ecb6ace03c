/*
 * An in-app window drawn with OpenGL: a title tab with minimize and exit boxes above a bordered
 * content area holding buttons. MouseClick takes a position relative to the window's top left. A
 * left click on a box hides the window or toggles minimize, a left click elsewhere on the tab
 * starts a drag, and clicks inside the content area are shifted into content coordinates and
 * passed to every button. While a drag is active, Update moves the window with the cursor, clamps
 * it to Program.window, and skips button updates. Draw emits all frame shapes in one quad batch,
 * then draws the buttons unless minimized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;

namespace Pixelz
{
    class Window
    {
        /// <summary>
        /// Top-left corner in the client pixels of Program.window, the same space the cursor is
        /// converted into.
        /// </summary>
        protected Vector2 position;
        protected Vector2 size;
        protected bool minimized;
        protected bool visible;
        protected bool focused;
        protected bool dragging;

        protected Color colorReg;
        protected Color colorUnfoc;
        protected Color colorTab;

        protected List<Button> buttons;
        /// <summary>
        /// Cursor offset from the window's top left when the drag began, so the window keeps its
        /// grab point instead of jumping to the cursor.
        /// </summary>
        private Vector2 relMouseDrag;

        public bool Focused { get { return focused; } }
        public bool Visible { get { return visible; } }
        public Vector2 Position { get { return position; } }

        /// <summary>
        /// Both box rectangles are in window-local coordinates and are offset by position when
        /// drawn.
        /// </summary>
        RectangleF minButton;
        RectangleF exitButton;

        public static float TABSIZE = 20;
        public static float BORDORSIZE = 5;

        /// <summary>
        /// With position (100, 50) and size (200, 150) this gives X 105, Y 70, width 190 and height
        /// 125; the top border is replaced by the tab.
        /// </summary>
        public RectangleF ContentsRec {
            get {
                return new RectangleF(position.X + BORDORSIZE, position.Y + TABSIZE, size.X - BORDORSIZE * 2, size.Y - BORDORSIZE - TABSIZE);
            }
        }
        public RectangleF WindowRec {
            get {
                return new RectangleF(position.X, position.Y, size.X, size.Y);
            }
        }

        public Window(RectangleF windowRec) 
        {
            position = new Vector2(windowRec.X, windowRec.Y);
            size = new Vector2(windowRec.Width, windowRec.Height);

            // The integer forms set no alpha byte, so each colour is rebuilt at alpha 255 right
            // after.
            colorUnfoc = Color.FromArgb(5466226);
            colorUnfoc = Color.FromArgb(255, colorUnfoc);
            colorReg = Color.FromArgb(6518914);
            colorReg = Color.FromArgb(255, colorReg);
            colorTab = Color.FromArgb(3556687);
            colorTab = Color.FromArgb(255, colorTab);

            buttons = new List<Button>();
            minimized = false;

            visible = true;

            // Both boxes are 16 by 16 (TABSIZE - 4), 2 pixels below the tab top. With width 200
            // the exit box starts at 182 and the minimize box at 164, leaving a 2-pixel gap
            // between them.
            minButton = new RectangleF(windowRec.Width - (TABSIZE - 4) * 2 - 4, 2, (TABSIZE-4), (TABSIZE-4));
            exitButton = new RectangleF(windowRec.Width - (TABSIZE - 4) - 2, 2, (TABSIZE-4), (TABSIZE-4));
        }

        public Window(RectangleF windowRec, Color colorRegular, Color colorUnfocused)
        {
            position = new Vector2(windowRec.X, windowRec.Y);
            size = new Vector2(windowRec.Width, windowRec.Height);
            colorReg = colorRegular;
            colorUnfoc = colorUnfocused;
            // The tab keeps the default colour of the other constructor.
            colorTab = Color.FromArgb(3556687);
            colorTab = Color.FromArgb(255, colorTab);

            buttons = new List<Button>();
            minimized = false;

            visible = true;

            minButton = new RectangleF(windowRec.Width - (TABSIZE - 4) * 2 - 4, 2, (TABSIZE - 4), (TABSIZE - 4));
            exitButton = new RectangleF(windowRec.Width - (TABSIZE - 4) - 2, 2, (TABSIZE - 4), (TABSIZE - 4));
        }

        protected void AddButton(Button button)
        {
            buttons.Add(button);
        }

        public virtual void Update()
        {
            if (dragging)
            {
                //Grab for the mouse position in screenspace
                MouseState mouseState = Mouse.GetCursorState();
                // Converts the screen cursor into the client area of Program.window, the space
                // position is kept in.
                Point mousePoint = Program.window.PointToClient(new Point(mouseState.X, mouseState.Y));
                Vector2 mousePos = new Vector2(mousePoint.X, mousePoint.Y);

                // While the left button is held the window follows the cursor, keeping the grab
                // offset. For example, a drag started 30 pixels into the tab with the cursor at x
                // 400 puts position.X at 370.
                if (mouseState.LeftButton == ButtonState.Pressed)
                {
                    //Screen clamp
                    position = mousePos - relMouseDrag;

                    if (position.X < 0)
                    {
                        position.X = 0;
                    }
                    if (position.Y < 0)
                    {
                        position.Y = 0;
                    }
                    // The right and bottom clamps run after the left and top ones, so a window
                    // larger than the client area ends up at a negative coordinate.
                    if (position.X > Program.window.Width - size.X)
                    {
                        position.X = Program.window.Width - size.X;
                    }
                    // A minimized window only needs its tab inside the client area, so it may sit
                    // lower than a full one.
                    if (position.Y > Program.window.Height - (minimized ? TABSIZE : size.Y))
                    {
                        position.Y = Program.window.Height - (minimized ? TABSIZE : size.Y);
                        return;
                    }
                }
                else
                {
                    // Releasing the button ends the drag; buttons are updated again from the next
                    // call on.
                    dragging = false;
                    return;
                }
            }
            else
            {
                // Buttons are updated only when no drag is in progress.
                for (int i = 0; i < buttons.Count; i++)
                {
                    buttons[i].Update();
                }
            }
        }

        public bool IsInside(float mousePosX, float mousePosY)
        {
            // A minimized window is hit only on its tab strip.
            if (minimized)
            {
                return new RectangleF(position.X, position.Y, size.X, TABSIZE).Contains(mousePosX, mousePosY);
            }
            return WindowRec.Contains(mousePosX, mousePosY);
        }

        public void MouseClick(MouseState state, bool left, Vector2 relativePosition)
        {
            if (left)
            {
                // The boxes are tested before the tab drag area they sit in, so a left click on
                // either one cannot start a drag.
                if (exitButton.Contains(relativePosition.X, relativePosition.Y))
                {
                    visible = false;
                }
                else if (minButton.Contains(relativePosition.X, relativePosition.Y))
                {
                    minimized = !minimized;
                }
                else if (relativePosition.X > 0 && relativePosition.X < size.X && relativePosition.Y > 0 && relativePosition.Y < TABSIZE)
                {
                    // The bounds are strict, so a click exactly on the window's edge or on the
                    // tab's bottom line does not start a drag.
                    dragging = true;
                    relMouseDrag = relativePosition;
                }
            }

            // Right clicks also reach the content, but clicks on the tab cannot, since the content
            // test needs Y of at least TABSIZE.
            if (!minimized)
            {
                if (relativePosition.X >= BORDORSIZE && relativePosition.X <= size.X - BORDORSIZE && relativePosition.Y >= TABSIZE && relativePosition.Y <= size.Y - BORDORSIZE)
                {
                    // For example, a click at (25, 40) on the window becomes (20, 20), the content
                    // coordinates that buttons are tested in.
                    MouseClickLocal(state, left, relativePosition - new Vector2(BORDORSIZE, TABSIZE));
                }
            }
        }

        protected virtual void MouseClickLocal(MouseState state, bool left, Vector2 relativePosition)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                // Every button is checked, even after an earlier one has matched.
                buttons[i].CheckMousePress(state, left, relativePosition);
            }        
        }

        public virtual void Focus()
        {
            focused = true;
        }

        public virtual void Unfocus()
        {
            focused = false;
        }

        public void Show()
        {
            visible = true;
        }

        public void Hide()
        {
            visible = false;
        }

        public virtual void Draw()
        {
            // Every quad below uses texture coordinate (0, 0) of one bound texture and takes its
            // colour from GL.Color4.
            GL.BindTexture(TextureTarget.Texture2D, My.dot.Id);
            GL.Begin(PrimitiveType.Quads);
            GL.TexCoord2(0, 0);

            if (!minimized)
            {
                // The body is inset by half a border on each side and reaches under the tab.
                GL.Color4(focused ? colorReg : colorUnfoc);
                GL.Vertex2(position + new Vector2(BORDORSIZE / 2));
                GL.Vertex2(position.X + size.X - BORDORSIZE / 2, position.Y + BORDORSIZE / 2);
                GL.Vertex2(position.X + size.X - BORDORSIZE / 2, position.Y + size.Y - BORDORSIZE / 2);
                GL.Vertex2(position.X + BORDORSIZE / 2, position.Y + size.Y - BORDORSIZE / 2);
            }
            //Draw bar
            GL.Color4(Color.FromArgb(255, colorTab));
            // The tab spans the full width and is drawn after the body, covering the body's top.
            GL.Vertex2(position.X, position.Y);
            GL.Vertex2(position.X + size.X, position.Y);
            GL.Color4(Color.FromArgb(255, colorTab));
            GL.Vertex2(position.X + size.X, position.Y + TABSIZE);
            GL.Vertex2(position.X, position.Y + TABSIZE);

            if (!minimized)
            {
                //Draw outline
                RectangleF outline = WindowRec;
                // Inset by half a border at the sides and started under the tab. With position
                // (100, 50) and size (200, 150) this gives left 102.5, right 297.5, top 70 and
                // bottom 197.5.
                outline.Inflate(-BORDORSIZE/2, 0);
                outline.Y += TABSIZE;
                outline.Height -= TABSIZE + BORDORSIZE/2;
                GL.Color4(colorTab);
                // Each edge is a 4-pixel band centred on the line, first the bottom and then the
                // left and right sides; the tab serves as the top edge.
                GL.Vertex2(outline.Left, outline.Bottom - 2);
                GL.Vertex2(outline.Right, outline.Bottom - 2);
                GL.Vertex2(outline.Right, outline.Bottom + 2);
                GL.Vertex2(outline.Left, outline.Bottom + 2);

                GL.Vertex2(outline.Left - 2, outline.Top);
                GL.Vertex2(outline.Left + 2, outline.Top);
                GL.Vertex2(outline.Left + 2, outline.Bottom);
                GL.Vertex2(outline.Left - 2, outline.Bottom);

                GL.Vertex2(outline.Right - 2, outline.Top);
                GL.Vertex2(outline.Right + 2, outline.Top);
                GL.Vertex2(outline.Right + 2, outline.Bottom);
                GL.Vertex2(outline.Right - 2, outline.Bottom);
            }

            //Grab for the mouse position in screenspace
            System.Drawing.Point mousePoint = Program.window.PointToClient(new System.Drawing.Point(Mouse.GetCursorState().X, Mouse.GetCursorState().Y));
            // Cursor relative to the window, the space the box rectangles are defined in, used for
            // the hover colours.
            Vector2 mousePos = new Vector2(mousePoint.X - position.X, mousePoint.Y - position.Y);

            GL.Color4(exitButton.Contains(mousePos.X, mousePos.Y) ? Color.FromArgb(255, 136, 32, 32) : Color.FromArgb(255, 83, 104, 120));
            GL.Vertex2(position.X + exitButton.Left, position.Y + exitButton.Top);
            GL.Vertex2(position.X + exitButton.Right, position.Y + exitButton.Top);
            GL.Vertex2(position.X + exitButton.Right, position.Y + exitButton.Bottom);
            GL.Vertex2(position.X + exitButton.Left, position.Y + exitButton.Bottom);

            GL.Color4(minButton.Contains(mousePos.X, mousePos.Y) ? Color.FromArgb(255, 112, 128, 144) : Color.FromArgb(255, 83, 104, 120));
            GL.Vertex2(position.X + minButton.Left, position.Y + minButton.Top);
            GL.Vertex2(position.X + minButton.Right, position.Y + minButton.Top);
            GL.Vertex2(position.X + minButton.Right, position.Y + minButton.Bottom);
            GL.Vertex2(position.X + minButton.Left, position.Y + minButton.Bottom);

            // All frame quads share this single Begin/End block, so the texture and matrices
            // cannot change inside it.
            GL.End();

            // Buttons are drawn after the batch, on top of the frame, and are skipped while
            // minimized.
            if (!minimized)
            {
                for (int i = 0; i < buttons.Count; i++)
                {
                    buttons[i].Draw();
                }
            }
        }



    }
}
