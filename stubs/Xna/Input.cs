// A plain stand-in for XNA 3.1's keyboard, mouse and game pad input, read from the Game's Windows
// Forms window. Left out: the middle and extra mouse buttons, other players, and every game pad
// control but Back, which is never pressed.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState { Released, Pressed }

    /// <summary>As in XNA, the values are the Windows virtual-key codes.</summary>
    public enum Keys
    {
        Back = 8, Enter = 13, Space = 32, Left = 37, Up = 38, Right = 39, Down = 40,
        D0 = 48, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        A = 65, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftShift = 160, RightShift = 161, LeftControl = 162, RightControl = 163,
        OemPlus = 187, OemComma = 188, OemMinus = 189, OemPeriod = 190, OemTilde = 192
    }

    public struct KeyboardState
    {
        readonly Keys[] pressed;

        public KeyboardState(params Keys[] keys) { pressed = keys; }

        public bool IsKeyDown(Keys key) { return pressed != null && Array.IndexOf(pressed, key) >= 0; }
        public bool IsKeyUp(Keys key) { return !IsKeyDown(key); }
        public Keys[] GetPressedKeys() { return pressed ?? new Keys[0]; }
    }

    public static class Keyboard
    {
        static readonly HashSet<Keys> down = new HashSet<Keys>();

        public static KeyboardState GetState() { return new KeyboardState(new List<Keys>(down).ToArray()); }

        /// <summary>Shift and Control arrive as ShiftKey and ControlKey and count as the left keys.</summary>
        static Keys Map(System.Windows.Forms.Keys code)
        {
            if (code == System.Windows.Forms.Keys.ShiftKey) return Keys.LeftShift;
            if (code == System.Windows.Forms.Keys.ControlKey) return Keys.LeftControl;
            return (Keys)(int)code;
        }

        internal static void Attach(Form form)
        {
            form.KeyPreview = true;
            form.PreviewKeyDown += delegate (object sender, PreviewKeyDownEventArgs e) { e.IsInputKey = true; };
            form.KeyDown += delegate (object sender, KeyEventArgs e) { down.Add(Map(e.KeyCode)); };
            form.KeyUp += delegate (object sender, KeyEventArgs e) { down.Remove(Map(e.KeyCode)); };
            form.LostFocus += delegate { down.Clear(); };
        }
    }

    public struct MouseState
    {
        public int X { get; private set; }
        public int Y { get; private set; }
        public int ScrollWheelValue { get; private set; }
        public ButtonState LeftButton { get; private set; }
        public ButtonState RightButton { get; private set; }

        /// <summary>As XNA's constructor; the middle and extra buttons are not kept.</summary>
        public MouseState(int x, int y, int scrollWheel, ButtonState leftButton, ButtonState middleButton, ButtonState rightButton, ButtonState xButton1, ButtonState xButton2)
            : this()
        {
            X = x;
            Y = y;
            ScrollWheelValue = scrollWheel;
            LeftButton = leftButton;
            RightButton = rightButton;
        }
    }

    /// <summary>The position is in the game window's client area; the wheel adds 120 a notch.</summary>
    public static class Mouse
    {
        static int x, y, wheel;
        static ButtonState left, right;

        public static MouseState GetState()
        {
            return new MouseState(x, y, wheel, left, ButtonState.Released, right, ButtonState.Released, ButtonState.Released);
        }

        static void SetButton(MouseButtons button, ButtonState state)
        {
            if (button == MouseButtons.Left) left = state;
            if (button == MouseButtons.Right) right = state;
        }

        internal static void Attach(Form form)
        {
            form.MouseMove += delegate (object sender, MouseEventArgs e) { x = e.X; y = e.Y; };
            form.MouseDown += delegate (object sender, MouseEventArgs e) { x = e.X; y = e.Y; SetButton(e.Button, ButtonState.Pressed); };
            form.MouseUp += delegate (object sender, MouseEventArgs e) { x = e.X; y = e.Y; SetButton(e.Button, ButtonState.Released); };
            form.MouseWheel += delegate (object sender, MouseEventArgs e) { wheel += e.Delta; };
        }
    }

    public struct GamePadButtons
    {
        public ButtonState Back { get { return ButtonState.Released; } }
    }

    public struct GamePadState
    {
        public GamePadButtons Buttons { get { return new GamePadButtons(); } }
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex) { return new GamePadState(); }
    }
}
