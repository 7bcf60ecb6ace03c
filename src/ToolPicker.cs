/*
 * A panel whose tool buttons record the chosen tool from the pressed button's userData and mark it
 * with a white outline while other tool buttons go black.
 */
using OpenTK;
using OpenTK.Input;

namespace Pixelz
{
    internal class ToolPicker : Window
    {
        Editor editor;
        GameWindow window;

        public Tools selectedTool;

        void ToolButton_Pressed(object sender, ButtonPressEventArgs e)
        {
            // The cast requires the pressed button's userData to be a Tools value.
            selectedTool = (Tools)e.button.userData;

            // Only buttons carrying a Tools value are reset, so other buttons keep their outline.
            for (int i = 0; i < buttons.Count; i++) if (buttons[i].userData is Tools) buttons[i].colorOutline = System.Drawing.Color.Black;

            e.button.colorOutline = System.Drawing.Color.White;
        }

        public override void Update()
        {
            base.Update();
        }

        protected override void MouseClickLocal(MouseState state, bool left, Vector2 relativePosition)
        {
            base.MouseClickLocal(state, left, relativePosition);
        }

        public override void Draw()
        {
            base.Draw();
        }
    }
}
