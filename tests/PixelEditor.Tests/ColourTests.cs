/*
 * Checks how the primary and secondary colours are set: clicks on the preset strip, Ctrl mixing,
 * Ctrl picking on the canvas, the Ctrl key shortcuts, the side form's value boxes, and the colour
 * picker window. Input goes through Editor's frames, clicks and form buttons.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using Keys = Microsoft.Xna.Framework.Input.Keys;

namespace Pixelz.Tests
{
    public class ColourTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test begins from the state that
        /// Editor.Start resets.
        /// </summary>
        public ColourTests()
        {
            Editor.Start();
        }

        /// <summary>Middle of preset (column, row) in the strip at the top right of an 800-wide window.</summary>
        static Point Preset(int column, int row)
        {
            // Presets sit 18 pixels apart from (610, 10), and the +9 is half a preset. For
            // example, Preset(3, 1) is (610 + 54 + 9, 10 + 18 + 9) = (673, 37).
            return new Point(610 + 18 * column + 9, 10 + 18 * row + 9);
        }

        [Fact]
        public void PresetsSetThePrimaryAndSecondaryColourAndCtrlMixesHalfWay()
        {
            // A left click is expected to set the primary colour and a right click the secondary
            // one.
            Editor.Click(Preset(3, 1));
            Editor.Click(Preset(6, 0), right: true);
            Assert.Equal(Color.Orange, DrawHandler.colorPrimary);
            Assert.Equal(Color.Green, DrawHandler.colorSecondary);

            // With Ctrl held, each colour is expected to move halfway towards the preset rather
            // than be replaced, and clicks on the strip leave the canvas unpainted.
            Editor.Click(Preset(1, 0), false, Keys.LeftControl);
            Editor.Click(Preset(0, 0), true, Keys.LeftControl);
            Assert.Equal(Color.Lerp(Color.Orange, Color.Gray, 0.5f), DrawHandler.colorPrimary);
            Assert.Equal(Color.Lerp(Color.Green, Color.Black, 0.5f), DrawHandler.colorSecondary);
            Assert.All(DrawHandler.texture, c => Assert.Equal(Color.TransparentBlack, c));
        }

        [Fact]
        public void CtrlClickOnTheCanvasPicksTheColourUnderTheCursor()
        {
            // ChangeColor writes the pixels directly, without going through any input.
            DrawHandler.ChangeColor(2, 2, Color.Red);
            DrawHandler.ChangeColor(3, 3, Color.Blue);

            Editor.Click(Editor.Pixel(2, 2), false, Keys.LeftControl);
            Editor.Click(Editor.Pixel(3, 3), true, Keys.LeftControl);

            Assert.Equal(Color.Red, DrawHandler.colorPrimary);
            Assert.Equal(Color.Blue, DrawHandler.colorSecondary);
            // A Ctrl click only reads the pixel; it does not paint it.
            Assert.Equal(Color.Red, DrawHandler.GetColor(2, 2));
        }

        /// <summary>
        /// The second frame lets go of the key but keeps Ctrl down, so the next call is a fresh
        /// press of the key.
        /// </summary>
        static void CtrlKey(Keys key)
        {
            Editor.Frame(Keys.LeftControl, key);
            Editor.Frame(Keys.LeftControl);
        }

        [Fact]
        public void ColourKeysBrightenDarkenRandomiseAndChangeAlpha()
        {
            // The primary colour starts as black, so Down leaves it at 0. Then Up, Up and Down
            // give 0 + 5 + 5 - 5 = 5 per channel.
            CtrlKey(Keys.Down);
            Assert.Equal(Color.Black, DrawHandler.colorPrimary);
            CtrlKey(Keys.Up);
            CtrlKey(Keys.Up);
            CtrlKey(Keys.Down);
            Assert.Equal(new Color(5, 5, 5), DrawHandler.colorPrimary);

            // Comma lowers alpha by 8 (255 to 247). Two presses of Period give 247 + 8 = 255 and
            // then stop at 255.
            CtrlKey(Keys.OemComma);
            Assert.Equal(new Color(5, 5, 5, 247), DrawHandler.colorPrimary);
            CtrlKey(Keys.OemPeriod);
            CtrlKey(Keys.OemPeriod);
            Assert.Equal(new Color(5, 5, 5, 255), DrawHandler.colorPrimary);

            // R is expected to change the red, green and blue values but to keep alpha at 255.
            CtrlKey(Keys.R);
            Assert.NotEqual(new Color(5, 5, 5), DrawHandler.colorPrimary);
            Assert.Equal(255, DrawHandler.colorPrimary.A);
        }

        [Fact]
        public void SideFormBoxesSetTheColoursClampedAndTheLabelsFollow()
        {
            Form1 form = FormControl.form;
            // 300 is clamped to 255, and text that is not a number and -5 both become 0. The boxes
            // are rewritten with the values that were used.
            form.colorRedValueBox.Text = "300";
            form.colorGreenValueBox.Text = "green";
            form.colorBlueValueBox.Text = "-5";
            form.colorApplyButton.PerformClick();
            Assert.Equal(new Color(255, 0, 0), DrawHandler.colorPrimary);
            Assert.Equal("255", form.colorRedValueBox.Text);
            Assert.Equal("0", form.colorGreenValueBox.Text);

            form.colorRedValueBox.Text = "10";
            form.colorGreenValueBox.Text = "20";
            form.colorBlueValueBox.Text = "30";
            // The second Apply button sets the secondary colour from the same three boxes.
            form.colorApplyButton2.PerformClick();
            Assert.Equal(new Color(10, 20, 30), DrawHandler.colorSecondary);

            // The labels are only rewritten by FormControl.Update; the labels ending in 2 show the
            // secondary colour.
            FormControl.Update();
            Assert.Equal("Red: 255", form.colorRedLabel.Text);
            Assert.Equal("Green: 0", form.colorGreenLabel.Text);
            Assert.Equal("Blue: 30", form.colorBlueLabel2.Text);
        }

        [Fact]
        public void CtrlCOpensTheColourPickerWindowAndAClickInTheSquareSamplesIt()
        {
            CtrlKey(Keys.C);
            Assert.True(ColorPickerWindow.open);

            // Holding G for two frames raises the hue twice, so a key held across frames counts on
            // each frame, unlike the single presses that CtrlKey makes.
            Editor.Frame(Keys.G);
            Editor.Frame(Keys.G);
            Assert.Equal(2, ColorPickerWindow.hue);

            // Holding H rebuilds the square each frame and disposes the one it replaces.
            Texture2D square = ColorPickerWindow.colorPickerTexture;
            Editor.Frame(Keys.H);
            Assert.Throws<ObjectDisposedException>(() => Global.spriteBatch.Draw(square, Vector2.Zero, Color.White));

            // The square starts 5 pixels inside the 400x400 window centred in 800x600.
            Editor.Frame(Editor.Mouse(new Point(205 + 40, 105 + 100), left: true));
            // The click is 40 right of and 100 below the square's corner, and saturation and
            // lightness are expected to equal those pixel offsets.
            Assert.Equal(40, ColorPickerWindow.saturation);
            Assert.Equal(100, ColorPickerWindow.lightness);

            CtrlKey(Keys.C);
            Assert.False(ColorPickerWindow.open);
        }

        [Fact]
        public void HSL2RGBGivesPureHuesGreysAndBlack()
        {
            // All three inputs run from 0 to 1. Hue 0.5 is cyan, and saturation 0 gives grey, here
            // 127 for lightness 0.5. Lightness 0 gives black whatever the hue.
            Assert.Equal(new Color(255, 0, 0), ColorPickerWindow.HSL2RGB(0, 1, 0.5));
            Assert.Equal(new Color(0, 255, 255), ColorPickerWindow.HSL2RGB(0.5, 1, 0.5));
            Assert.Equal(new Color(127, 127, 127), ColorPickerWindow.HSL2RGB(0.7, 0, 0.5));
            Assert.Equal(Color.Black, ColorPickerWindow.HSL2RGB(0.7, 1, 0));
        }
    }
}
