/*
 * Checks panning, zooming and resetting the view through keys and the mouse wheel. Each WASD press
 * steps the target position by 5, so D, S, S, A gives (0, 10) and W then gives (0, 5). A wheel
 * delta of 120 gives zoom 1.2. Ctrl+minus multiplies the zoom by 0.9 and Ctrl+plus by 1.1; the
 * Ctrl-only frame between them releases minus before plus is pressed. Ctrl+0 resets the zoom to
 * 0.1 and the position to (160, 160).
 */
using Microsoft.Xna.Framework;
using Xunit;
using Keys = Microsoft.Xna.Framework.Input.Keys;

namespace Pixelz.Tests
{
    public class ViewTests
    {
        [Fact]
        public void WASDPanTheWheelAndCtrlMinusPlusZoomAndCtrl0Resets()
        {
            Editor.Start();

            Editor.Frame(Keys.D);
            Editor.Frame(Keys.S);
            Editor.Frame(Keys.S);
            Editor.Frame(Keys.A);
            Assert.Equal(new Vector2(0, 10), View.gotoPosition);
            Editor.Frame(Keys.W);
            Assert.Equal(new Vector2(0, 5), View.gotoPosition);

            Editor.Frame(Editor.Mouse(Point.Zero, wheel: 120));
            Assert.Equal(1.2f, View.zoom, 4);
            Editor.Frame(Keys.LeftControl, Keys.OemMinus);
            Editor.Frame(Keys.LeftControl);
            Editor.Frame(Keys.LeftControl, Keys.OemPlus);
            Assert.Equal(1.2f * 0.9f * 1.1f, View.zoom, 4);

            Editor.Frame(Keys.LeftControl, Keys.D0);
            Assert.Equal(0.1f, View.zoom);
            Assert.Equal(new Vector2(160, 160), View.gotoPosition);
        }
    }
}
