/*
 * Checks that key input is ignored unless the game's own window is active and focused.
 * FrameWithKeys presses and releases D, then tilde, each over two Game1 frames. It runs with a
 * separate form focused, then with a text box on the side form focused, and finally with the game
 * window focused. Only the last run is expected to pan and open the console.
 */
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Xunit;
using Keys = Microsoft.Xna.Framework.Input.Keys;

namespace Pixelz.Tests
{
    public class PauseTests
    {
        /// <summary>D (pan right), then ` (console), each held for one of Game1's own frames.</summary>
        static void FrameWithKeys()
        {
            // Each key is down for one frame and up the next, so a fresh key press is seen rather
            // than a held key.
            foreach (Keys key in new[] { Keys.D, Keys.OemTilde })
            {
                Editor.game.Key(key, true);
                Editor.game.Frame();
                Editor.game.Key(key, false);
                Editor.game.Frame();
            }
        }

        [Fact]
        public void InputDoesNothingWhileTheWindowIsInactiveOrASideFormHoldsFocus()
        {
            Editor.Start();
            Form window = Editor.game.Form;

            using (Form other = new Form())
            {
                other.Show();
                other.Focus();
                // DoEvents pumps pending window messages so the focus change has taken effect
                // before the frames run.
                Application.DoEvents();
                FrameWithKeys();
            }
            Assert.Equal(Vector2.Zero, View.gotoPosition);
            Assert.False(Console.open);

            FormControl.form.colorRedValueBox.Focus();
            Application.DoEvents();
            FrameWithKeys();
            Assert.Equal(Vector2.Zero, View.gotoPosition);
            Assert.False(Console.open);

            window.Show();
            window.Focus();
            Application.DoEvents();
            FrameWithKeys();
            // A single D press moves the target position 5 to the right, the same step that
            // ViewTests relies on.
            Assert.Equal(5, View.gotoPosition.X);
            Assert.True(Console.open);
        }
    }
}
