/*
 * Checks undo history and its size limit, tile copying with E and Shift+arrows, how gridPos turns
 * a position into a cell, and the picture properties dialog. The tests drive the editor through
 * Editor's frames and clicks and through the forms' buttons.
 */
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Xunit;
using Color = Microsoft.Xna.Framework.Graphics.Color;
using Keys = Microsoft.Xna.Framework.Input.Keys;

namespace Pixelz.Tests
{
    public class EditTests
    {
        public EditTests()
        {
            Editor.Start();
        }

        [Fact]
        public void CtrlZRestoresThePictureBeforeTheLastEditAndKeepsTheFirst()
        {
            // A copy of the pixels, so later changes to the live array cannot alter the snapshot.
            Color[] before = (Color[])DrawHandler.texture.Clone();
            // The Pencil with the black primary colour paints the clicked pixel.
            Editor.Click(Editor.Pixel(3, 3));
            Assert.Equal(Color.Black, DrawHandler.GetColor(3, 3));

            Editor.Frame(Keys.LeftControl, Keys.Z);
            Assert.Equal(before, DrawHandler.texture);
            Assert.Single(DrawHandler.historyPoints);

            // Z is let go and pressed again. At the first entry, undo changes nothing and keeps
            // that entry.
            Editor.Frame(Keys.LeftControl);
            Editor.Frame(Keys.LeftControl, Keys.Z);
            Assert.Equal(before, DrawHandler.texture);
            Assert.Single(DrawHandler.historyPoints);
        }

        [Fact]
        public void HistoryKeepsAtMost255Entries()
        {
            // 300 additions are expected to leave only the newest 255 entries.
            for (int i = 0; i < 300; i++) DrawHandler.AddHistory();

            Assert.Equal(255, DrawHandler.historyPoints.Count);
        }

        [Fact]
        public void ECopiesTheTileUnderTheCursorToTheNextAndShiftArrowToItsNeighbour()
        {
            // Pixel (17,1) is offset (1,1) inside tile (1,0) of the 2x2 grid of 16x16 tiles.
            DrawHandler.ChangeColor(17, 1, Color.Red);
            Point firstPixelOfTile1 = Editor.Pixel(16, 0);

            Editor.Frame(Editor.Mouse(firstPixelOfTile1), Keys.E);
            // After (1,0), the next tile wraps to (0,1), so offset (1,1) lands at (1,17).
            Assert.Equal(Color.Red, DrawHandler.GetColor(1, 17));

            // Shift is held for a frame before Left is pressed. Shift+Left copies the tile under
            // the cursor, still (1,0), to its left neighbour (0,0), and tile (1,1) stays empty.
            Editor.Frame(Keys.LeftShift);
            Editor.Frame(Keys.LeftShift, Keys.Left);
            Assert.Equal(Color.Red, DrawHandler.GetColor(1, 1));
            Assert.Equal(Color.TransparentBlack, DrawHandler.GetColor(17, 17));

            // Left of the canvas there is no tile to copy.
            int history = DrawHandler.historyPoints.Count;
            // The history count staying the same shows that no copy was made.
            Editor.Frame(Editor.Mouse(Editor.Pixel(-20, 1)), Keys.LeftShift);
            Editor.Frame(Keys.LeftShift, Keys.Right);
            Assert.Equal(Color.Red, DrawHandler.GetColor(1, 1));
            Assert.Equal(history, DrawHandler.historyPoints.Count);
        }

        [Fact]
        public void GridPosCountsACellsFirstPixelIntoItAndStepsAwayFromZero()
        {
            // The expected cells drop the fraction of position ÷ cell size towards zero: 40/18 ≈
            // 2.2 gives 2, -15/10 = -1.5 gives -1, and -5/10 = -0.5 gives 0.
            Assert.Equal(new Point(1, 0), Global.gridPos(new Vector2(16, 0), 16, 16));
            Assert.Equal(new Point(0, 0), Global.gridPos(new Vector2(15.5f, 0), 16, 16));
            Assert.Equal(new Point(2, 0), Global.gridPos(new Vector2(40, 5), 18, 18));
            Assert.Equal(new Point(-1, -2), Global.gridPos(new Vector2(-15, -20), 10, 10));
            Assert.Equal(new Point(0, 0), Global.gridPos(new Vector2(-5, 3), 10, 10));
        }

        [Fact]
        public void PicturePropertiesAcceptResizesThePictureAndSetsTheCellSize()
        {
            DrawHandler.ChangeColor(0, 0, Color.Red);
            // Blue sits in row 31, which falls outside the 20-row picture set below.
            DrawHandler.ChangeColor(31, 31, Color.Blue);
            Editor.Frame();

            ((Button)FormControl.form.Controls["picturePropertiesButton"]).PerformClick();
            // DoEvents handles the pending window messages before the dialog is inspected.
            Application.DoEvents();
            Form properties = FormControl.propForm;
            Assert.True(properties.Visible);
            // The dialog opens showing the current width.
            Assert.Equal("32", properties.Controls["WidthBox"].Text);

            // Cancelled values are not shown again, and Accept applies nothing while a box is not
            // a whole number above zero.
            properties.Controls["WidthBox"].Text = "50";
            ((Button)properties.Controls["CancelButton"]).PerformClick();
            ((Button)FormControl.form.Controls["picturePropertiesButton"]).PerformClick();
            // After Cancel and reopening, the box shows the picture's width again, not the 50 that
            // was cancelled.
            Assert.Equal("32", properties.Controls["WidthBox"].Text);
            properties.Controls["WidthBox"].Text = "40";
            properties.Controls["CellWidthBox"].Text = "x";
            ((Button)properties.Controls["AcceptButton"]).PerformClick();
            properties.Controls["CellWidthBox"].Text = "0";
            ((Button)properties.Controls["AcceptButton"]).PerformClick();
            // Both refusals leave the dialog open and the picture and cell size as they were.
            Assert.True(properties.Visible);
            Assert.Equal(32, DrawHandler.Width);
            Assert.Equal(16, DrawHandler.cellWidth);

            properties.Controls["WidthBox"].Text = "40";
            properties.Controls["HeightBox"].Text = "20";
            properties.Controls["CellWidthBox"].Text = "8";
            properties.Controls["CellHeightBox"].Text = "4";
            ((Button)properties.Controls["AcceptButton"]).PerformClick();

            Assert.False(properties.Visible);
            Assert.Equal(40, DrawHandler.Width);
            Assert.Equal(20, DrawHandler.Height);
            Assert.Equal(8, DrawHandler.cellWidth);
            Assert.Equal(4, DrawHandler.cellHeight);
            // Resizing keeps the pixels that still fit (red at (0,0)) and adds transparent ones in
            // the new area. Blue is cut off.
            Assert.Equal(Color.Red, DrawHandler.GetColor(0, 0));
            Assert.Equal(Color.TransparentBlack, DrawHandler.GetColor(35, 5));
            Assert.DoesNotContain(Color.Blue, DrawHandler.texture);
            // The dialog resize is expected to leave exactly one history entry.
            Assert.Single(DrawHandler.historyPoints);
        }
    }
}
