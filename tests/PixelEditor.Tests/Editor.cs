using System.Reflection;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ButtonState = Microsoft.Xna.Framework.Input.ButtonState;
using Keys = Microsoft.Xna.Framework.Input.Keys;

namespace Pixelz.Tests
{
    /// <summary>A Game1 whose own Update can be called as a frame does.</summary>
    class TestGame : Game1
    {
        public void Frame() { Update(null); }

        /// <summary>The stand-in's window, which the game's keyboard input comes from.</summary>
        public Form Form { get { return (Form)typeof(Game).GetField("form", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this); } }

        /// <summary>A key going down or up on the game's window.</summary>
        public void Key(Keys key, bool down)
        {
            typeof(Control).GetMethod(down ? "OnKeyDown" : "OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Form, new object[] { new KeyEventArgs((System.Windows.Forms.Keys)key) });
        }
    }

    /// <summary>Starts the editor as Game1.LoadContent does and feeds it frames of input.</summary>
    static class Editor
    {
        public static readonly TestGame game = new TestGame();

        public static void Start()
        {
            // Static state that LoadContent leaves as it was.
            DrawHandler.Width = DrawHandler.Height = 32;
            DrawHandler.cellWidth = DrawHandler.cellHeight = 16;
            DrawHandler.tool = Tools.Pencil;
            DrawHandler.replaceColor = false;
            DrawHandler.noiseAmount = 15;
            GameHandler.DrawGrid = true;
            View.position = View.gotoPosition = Vector2.Zero;
            View.zoom = 1;
            Console.open = false;
            Console.pastLines.Clear();
            GameHandler.paused = false;
            ColorPickerWindow.open = false;
            ColorPickerWindow.hue = 0;
            AnimationHandler.frameDelay = 4;
            AnimationHandler.delayCurrent = 0;
            Global.keyboard = Global.lastKeyboard = new KeyboardState();
            Global.mouse = Global.lastMouse = new MouseState();

            if (FormControl.form != null)
            {
                FormControl.form.Dispose();
                FormControl.propForm.Dispose();
            }

            Global.Link(game, game.GraphicsDevice, new SpriteBatch(game.GraphicsDevice), game.Content);
            Global.LoadContent();
        }

        public static MouseState Mouse(Point screen, bool left = false, bool right = false, int wheel = 0)
        {
            return new MouseState(screen.X, screen.Y, wheel, left ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released,
                right ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released, ButtonState.Released);
        }

        /// <summary>Where canvas pixel (x, y) is on screen while the view is at rest.</summary>
        public static Point Pixel(int x, int y)
        {
            return new Point(400 + x * 10 + 5, 300 + y * 10 + 5);
        }

        /// <summary>One frame of the editor's update with this input.</summary>
        public static void Frame(MouseState mouse, params Keys[] keys)
        {
            Global.mouse = mouse;
            Global.keyboard = new KeyboardState(keys);
            GameHandler.Update(null);
            Global.UpdateEnd();
        }

        public static void Frame(params Keys[] keys)
        {
            Frame(Global.mouse, keys);
        }

        /// <summary>A press and release of the left or right button at one point.</summary>
        public static void Click(Point screen, bool right = false, params Keys[] keys)
        {
            Frame(Mouse(screen), keys);
            Frame(Mouse(screen, !right, right), keys);
            Frame(Mouse(screen), keys);
        }

        /// <summary>The user picks a file in a dialog and presses OK.</summary>
        public static void ChooseFile(FileDialog dialog, string path)
        {
            dialog.FileName = path;
            typeof(FileDialog).GetMethod("OnFileOk", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(dialog, new object[] { new System.ComponentModel.CancelEventArgs() });
        }
    }
}
