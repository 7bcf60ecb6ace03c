/*
 * Tests each drawing tool by feeding simulated mouse input to an editor restarted by the
 * constructor, so every test begins with a 32x32 transparent canvas and one history point. Drag
 * spreads a stroke over four frames: hover at the start, press there, move while pressed to the
 * end, then release. Editor.Pixel turns canvas coordinates into screen points and Click sends a
 * single press. The assertions show Black as the left-button colour and White as the right-button
 * colour.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using Keys = Microsoft.Xna.Framework.Input.Keys;

namespace Pixelz.Tests
{
    public class ToolTests
    {
        public ToolTests()
        {
            Editor.Start();
        }

        /// <summary>
        /// The right flag picks which button is held; the left and right buttons are never down
        /// together.
        /// </summary>
        static void Drag(Point from, Point to, bool right = false)
        {
            // An unpressed frame at the start point first, so the next frame counts as a new press
            // there.
            Editor.Frame(Editor.Mouse(from));
            Editor.Frame(Editor.Mouse(from, !right, right));
            Editor.Frame(Editor.Mouse(to, !right, right));
            Editor.Frame(Editor.Mouse(to));
        }

        [Fact]
        public void PencilDrawsLeftStrokesInThePrimaryAndRightStrokesInTheSecondaryColour()
        {
            Drag(Editor.Pixel(1, 1), Editor.Pixel(5, 1));
            Assert.All(Enumerable.Range(1, 5), x => Assert.Equal(Color.Black, DrawHandler.GetColor(x, 1)));
            // Each finished stroke adds one history point: the initial one plus this stroke makes
            // 2.
            Assert.Equal(2, DrawHandler.historyPoints.Count);

            Drag(Editor.Pixel(1, 3), Editor.Pixel(1, 6), right: true);
            // Range(3, 4) yields y = 3, 4, 5, 6, the full right-button stroke.
            Assert.All(Enumerable.Range(3, 4), y => Assert.Equal(Color.White, DrawHandler.GetColor(1, y)));
            Assert.Equal(3, DrawHandler.historyPoints.Count);
            Assert.Equal(Color.TransparentBlack, DrawHandler.GetColor(0, 0));
        }

        [Fact]
        public void PaintBucketFillsTheRegionUpToItsBorder()
        {
            DrawHandler.tool = Tools.PaintBucket;
            // A red column at x = 3 splits the canvas. The left click fills x 0..2 black and the
            // right click at (10,10) fills x 4..31 white.
            DrawHandler.DrawLine(new Point(3, 0), new Point(3, 31), Color.Red);

            Editor.Click(Editor.Pixel(0, 0));
            Editor.Click(Editor.Pixel(10, 10), right: true);

            for (int y = 0; y < 32; y++)
            {
                Assert.Equal(Color.Black, DrawHandler.GetColor(2, y));
                Assert.Equal(Color.Red, DrawHandler.GetColor(3, y));
                Assert.Equal(Color.White, DrawHandler.GetColor(31, y));
            }

            // Blending in a transparent colour leaves the region as it was, and the fill ends.
            DrawHandler.replaceColor = true;
            DrawHandler.colorPrimary = new Color(Color.Blue, (byte)0);
            // Wait returns false after 10000 ms, so a fill that never stops fails the test instead
            // of hanging it.
            Assert.True(Task.Run(() => Editor.Click(Editor.Pixel(0, 0))).Wait(10000));
            Assert.Equal(Color.Black, DrawHandler.GetColor(0, 0));
        }

        [Fact]
        public void RectangleFillsTheBoxBetweenPressAndRelease()
        {
            DrawHandler.tool = Tools.Rectangle;

            // The drag runs from the larger corner to the smaller. The box is expected to cover x
            // 2..4 and y 2..5 inclusive, and the checked area 1..5 by 1..6 adds a one-pixel ring
            // that must stay transparent.
            Drag(Editor.Pixel(4, 5), Editor.Pixel(2, 2));

            for (int x = 1; x <= 5; x++)
                for (int y = 1; y <= 6; y++)
                    Assert.Equal(x >= 2 && x <= 4 && y >= 2 && y <= 5 ? Color.Black : Color.TransparentBlack, DrawHandler.GetColor(x, y));
        }

        [Fact]
        public void LineRunsFromPressToReleaseInTheReleasedButtonsColour()
        {
            DrawHandler.tool = Tools.Line;

            // (0,0) to (4,2) has dx = 4 and dy = 2, so it steps along x with y values 0, 1, 1, 2,
            // 2.
            Drag(Editor.Pixel(0, 0), Editor.Pixel(4, 2));
            // The right-button line covers x 0..3 at y = 10 in White, so x = 4 must stay
            // transparent.
            Drag(Editor.Pixel(0, 10), Editor.Pixel(3, 10), right: true);

            int[] ys = { 0, 1, 1, 2, 2 };
            for (int x = 0; x <= 4; x++)
            {
                Assert.Equal(Color.Black, DrawHandler.GetColor(x, ys[x]));
                Assert.Equal(x < 4 ? Color.White : Color.TransparentBlack, DrawHandler.GetColor(x, 10));
            }
            // (1,0) stays empty because the line has already stepped to y = 1 at x = 1.
            Assert.Equal(Color.TransparentBlack, DrawHandler.GetColor(1, 0));
            Assert.Equal(3, DrawHandler.historyPoints.Count);
        }

        [Fact]
        public void NoiseFillsTheRegionWithColoursNearTheStartColourClampedAndOnlyInsideThePicture()
        {
            // A black canvas makes black the start colour for both the region and the noise.
            for (int i = 0; i < DrawHandler.texture.Length; i++) DrawHandler.texture[i] = Color.Black;
            DrawHandler.tool = Tools.Noise;

            // A click left of the picture must change nothing.
            Editor.Click(Editor.Pixel(-10, 5));
            Assert.All(DrawHandler.texture, c => Assert.Equal(Color.Black, c));

            Editor.Click(Editor.Pixel(5, 5));

            Assert.All(DrawHandler.texture, c =>
            {
                // Every pixel stays an opaque grey with R = G = B in 0..14. Black has no room
                // below 0, so only brighter values appear.
                Assert.InRange(c.R, 0, 14);
                Assert.Equal(c.R, c.G);
                Assert.Equal(c.R, c.B);
                Assert.Equal(255, c.A);
            });
            // More than 300 of the 1024 pixels must change, showing the noise spread over the
            // whole region.
            Assert.True(DrawHandler.texture.Count(c => c != Color.Black) > 300);
            Assert.Equal(2, DrawHandler.historyPoints.Count);
        }

        [Fact]
        public void ToolsAreChosenOnTheToolBarAndWithTheNumberKeys()
        {
            // The toolbar point (86, 14) is expected to select Line.
            Editor.Click(new Point(5 + 18 * 4 + 9, 14));
            Assert.Equal(Tools.Line, DrawHandler.tool);

            Editor.Frame(Keys.D2);
            Assert.Equal(Tools.PaintBucket, DrawHandler.tool);
            Editor.Frame(Keys.D4);
            Assert.Equal(Tools.Circle, DrawHandler.tool);
            Editor.Frame(Keys.D7);
            Assert.Equal(Tools.Noise, DrawHandler.tool);
            // Number keys change only the tool and leave the canvas untouched.
            Assert.All(DrawHandler.texture, c => Assert.Equal(Color.TransparentBlack, c));
        }

        [Fact]
        public void DrawLineStepsAlongTheLongerAxisAndDrawsASinglePoint()
        {
            // (0,0) to (2,4) is steep, so it steps along y with x values 0, 1, 1, 2, 2.
            Assert.True(DrawHandler.DrawLine(new Point(0, 0), new Point(2, 4), Color.Red));
            Point[] steep = { new Point(0, 0), new Point(1, 1), new Point(1, 2), new Point(2, 3), new Point(2, 4) };
            Assert.All(steep, p => Assert.Equal(Color.Red, DrawHandler.GetColor(p.X, p.Y)));

            // The end points are given right to left and the line is still drawn, with y values
            // 12, 11, 11, 10, 10 for x = 10..14.
            Assert.True(DrawHandler.DrawLine(new Point(14, 10), new Point(10, 12), Color.Blue));
            int[] ys = { 12, 11, 11, 10, 10 };
            for (int x = 10; x <= 14; x++) Assert.Equal(Color.Blue, DrawHandler.GetColor(x, ys[x - 10]));

            Assert.True(DrawHandler.DrawLine(new Point(20, 20), new Point(20, 20), Color.Green));
            Assert.Equal(Color.Green, DrawHandler.GetColor(20, 20));
            // An off-canvas point returns false, and the count below (5 + 5 + 1 = 11) confirms it
            // drew nothing.
            Assert.False(DrawHandler.DrawLine(new Point(-3, 40), new Point(-3, 40), Color.Green));
            Assert.Equal(5 + 5 + 1, DrawHandler.texture.Count(c => c != Color.TransparentBlack));
        }

        [Fact]
        public void ReplaceColorBlendsByAlphaAndKeepsTheHigherAlpha()
        {
            DrawHandler.ChangeColor(0, 0, Color.Blue);
            DrawHandler.replaceColor = true;

            // Red at alpha 128 over blue gives R = 255·128/255 = 128 and B = 255·127/255 = 127,
            // and the higher alpha 255 is kept.
            DrawHandler.ChangeColor(0, 0, new Color(Color.Red, (byte)128));
            // Over transparent black the same red gives (128, 0, 0) with alpha max(0, 128) = 128.
            DrawHandler.ChangeColor(1, 0, new Color(Color.Red, (byte)128));

            Assert.Equal(new Color(128, 0, 127, 255), DrawHandler.GetColor(0, 0));
            Assert.Equal(new Color(128, 0, 0, 128), DrawHandler.GetColor(1, 0));
        }
    }
}
