/*
 * Checks that the animation preview moves to its next cell once every frameDelay frames of the
 * editor's update, wrapping back to the first cell after the last one.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Xunit;

namespace Pixelz.Tests
{
    public class AnimationTests
    {
        /// <summary>
        /// Runs steps × frameDelay frames and reads cellCurrent after every frameDelay-th one; with
        /// the frameDelay of 4 that Editor.Start sets, 5 steps are 20 frames sampled after frames
        /// 4, 8, 12, 16 and 20.
        /// </summary>
        static List<Point> CellsShown(int steps)
        {
            List<Point> cells = new List<Point>();
            for (int i = 0; i < steps * AnimationHandler.frameDelay; i++)
            {
                Editor.Frame();
                if ((i + 1) % AnimationHandler.frameDelay == 0) cells.Add(AnimationHandler.cellCurrent);
            }
            return cells;
        }

        [Fact]
        public void ThePreviewStepsEveryFrameDelayFramesThroughEveryCell()
        {
            Editor.Start();

            // A 32x32 picture with 16x16 cells holds 2x2 cells, so the preview is expected to wrap
            // to (0,0) after (1,1); the 32x16 picture below holds only (0,0) and (1,0).
            Assert.Equal(new[] { new Point(1, 0), new Point(0, 1), new Point(1, 1), new Point(0, 0), new Point(1, 0) }, CellsShown(5));

            DrawHandler.New(32, 16);
            Assert.Equal(new[] { new Point(0, 0), new Point(1, 0), new Point(0, 0) }, CellsShown(3));
        }
    }
}
