/*
 * A menu panel whose handlers pass save, save-as and open requests to the editor; its update,
 * click and draw steps add nothing to the base Window behaviour.
 */
using System;
using OpenTK;
using OpenTK.Input;

namespace Pixelz
{
    class MenuWindow : Window
    {
        Editor editor;
        GameWindow window;

        /// <summary>
        /// Saves to the editor's current file, or opens the save dialog when there is none.
        /// </summary>
        void SaveButton_Pressed(object sender, ButtonPressEventArgs e)
        {
            Console.WriteLine("Saving...");
            editor.Save();
        }
        void SaveAsButton_Pressed(object sender, ButtonPressEventArgs e)
        {
            Console.WriteLine("Saving as...");
            editor.SaveAs();
        }
        void OpenButton_Pressed(object sender, ButtonPressEventArgs e)
        {
            Console.WriteLine("Opening...");
            editor.Open();
        }

        public override void Update()
        {
            base.Update();
        }

        protected override void MouseClickLocal(MouseState state, bool left, OpenTK.Vector2 relativePosition)
        {
            base.MouseClickLocal(state, left, relativePosition);
        }

        public override void Draw()
        {
            base.Draw();
        }
    }
}
