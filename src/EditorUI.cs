/*
 * Manages the editor's floating panels: a colour picker, a tool picker and a menu that starts
 * hidden. The list order is the stacking order, front first. Update runs the visible panels,
 * passes a click to the first visible panel under the cursor, focuses it and moves it to the
 * front. Escape toggles the menu. Draw paints from the back of the list to the front so the first
 * panel ends up on top.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using OpenTK;
using OpenTK.Input;

namespace Pixelz
{
    internal class EditorUI
    {
        /// <summary>
        /// Each returns the first panel of that type in the list and throws if there is none.
        /// </summary>
        public ToolPicker ToolPicker { get { return windows.OfType<ToolPicker>().ElementAt(0); } }
        public ColorPicker ColorPicker { get { return windows.OfType<ColorPicker>().ElementAt(0); } }
        public MenuWindow MenuWindow { get { return windows.OfType<MenuWindow>().ElementAt(0); } }

        Editor editor;
        GameWindow window;

        List<Window> windows;
        public EditorUI(Editor editor, GameWindow window)
        {
            this.editor = editor;
            this.window = window;

            windows = new List<Window>();

            ColorPicker c = new ColorPicker(editor, window);
            windows.Add(c);

            ToolPicker tp = new ToolPicker(editor, window);
            windows.Add(tp);

            MenuWindow w = new MenuWindow(editor, window);
            w.Hide();
            windows.Add(w);
        }

        public void Update()
        {
            for (int i = 0; i < windows.Count; i++) if (windows[i].Visible) windows[i].Update();

            //Focusing
            if (My.MousePress(true) || My.MousePress(false))
            {
                // Panels get click positions relative to their own corner: a panel at (100, 50)
                // clicked at (130, 70) receives (30, 20).
                Point mousePos = window.PointToClient(new Point(Mouse.GetCursorState().X, Mouse.GetCursorState().Y));
                bool clicked = false;
                for (int i = 0; i < windows.Count; i++)
                {
                    // Only the first visible panel containing the click gets it; since focused panels
                    // move to the front, that is the topmost one.
                    if (!clicked && windows[i].Visible && windows[i].WindowRec.Contains(mousePos.X, mousePos.Y))
                    {
                        windows[i].MouseClick(Mouse.GetCursorState(), My.MousePress(true), new Vector2(mousePos.X - windows[i].WindowRec.X, mousePos.Y - windows[i].WindowRec.Y));
                        // Moving the clicked panel to index 0 makes it the first to get clicks and
                        // the last to be drawn.
                        if (!windows[i].Focused)
                        {
                            windows[i].Focus();
                            Window temp = windows[i];
                            windows.RemoveAt(i);
                            windows.Insert(0, temp);
                        }
                        clicked = true;
                    }
                    else
                    {
                        // Visible or not, a panel that does not take this click loses focus.
                        if (windows[i].Focused) windows[i].Unfocus();
                    }
                }
            }

            if (My.KeyPress(Key.Escape))
            {
                if (MenuWindow.Visible) MenuWindow.Hide();
                else MenuWindow.Show();
            }
        }

        /// <summary>
        /// True if any visible panel contains the point; hidden panels never count.
        /// </summary>
        public bool IsInsideWindow(float mousePosX, float mousePosY)
        {
            for (int i = 0; i < windows.Count; i++) if (windows[i].Visible && windows[i].IsInside(mousePosX, mousePosY)) return true;
            return false;
        }

        public void Draw()
        {
            for (int i = windows.Count - 1; i >= 0; i--) if (windows[i].Visible) windows[i].Draw();
        }
    }
}
