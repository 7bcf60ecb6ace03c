/*
 * Checks the console: typing through key frames, Enter and Up recall, and then lines run through
 * ConsoleTranslator.Execute (help, reading and setting variables, each function, error lines and
 * how a line is split into chunks). Each test inspects Console.pastLines, the log that every
 * executed line and answer is added to.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Pixelz.Tests
{
    public class ConsoleTests
    {
        public ConsoleTests()
        {
            Editor.Start();
        }

        /// <summary>
        /// The text of every logged line, oldest first.
        /// </summary>
        static List<string> Lines { get { return Console.pastLines.Select(l => l.line).ToList(); } }

        static ConsoleLine Last { get { return Console.pastLines.Last(); } }

        /// <summary>Each group of keys is held for one frame of the console's update, then let go.</summary>
        static void Press(params Keys[][] presses)
        {
            // A frame with no keys follows each group, so two groups in a row that hold the same
            // key count as two presses. Console.Update is called directly instead of the whole
            // editor update.
            foreach (Keys[] keys in presses)
            {
                foreach (KeyboardState state in new[] { new KeyboardState(keys), new KeyboardState() })
                {
                    Global.keyboard = state;
                    Console.Update();
                    Global.UpdateEnd();
                }
            }
        }

        /// <summary>
        /// Shorthand that lets Press take each group as one argument.
        /// </summary>
        static Keys[] K(params Keys[] keys) { return keys; }

        [Fact]
        public void TypedTextRunsOnEnterAndUpRecallsTheLastInput()
        {
            Console.Open();
            // Left moves the cursor between n and w, so E makes "new", and Right goes back to the
            // end. Shift with 9 and 0 gives the brackets. OemTilde is expected to add nothing, and
            // Back deletes the x.
            Press(K(Keys.N), K(Keys.W), K(Keys.Left), K(Keys.E), K(Keys.Right), K(Keys.LeftShift, Keys.D9), K(Keys.D4),
                K(Keys.OemComma), K(Keys.OemTilde), K(Keys.D5), K(Keys.LeftShift, Keys.D0), K(Keys.X), K(Keys.Back));
            Assert.Equal("new(4,5)", Console.input.line);

            // Enter is expected to log the input, then the function's answer lines, and then empty
            // the input.
            Press(K(Keys.Enter));
            Assert.Equal(4, DrawHandler.Width);
            Assert.Equal(5, DrawHandler.Height);
            Assert.Equal("", Console.input.line);
            Assert.Equal(new[] { "new(4,5)", "New picture", "Width:4", "Height:5" }, Lines);

            Press(K(Keys.Up));
            Assert.Equal("new(4,5)", Console.input.line);
            // The recalled line puts the cursor at its end: "new(4,5)" has 8 characters.
            Assert.Equal(8, Console.input.cursorPos);
        }

        [Fact]
        public void HelpListsTheFunctionsAndVariablesAreReadAndSet()
        {
            // Help is expected to list function signatures and variable names as separate lines.
            ConsoleTranslator.Execute("help");
            Assert.Contains("Resize(int width, int height)", Lines);
            Assert.Contains("noiseAmount", Lines);

            // A bare variable name logs "name = value".
            ConsoleTranslator.Execute("cellsize");
            Assert.Equal("cellsize = 16,16", Last.line);

            // A variable can be set with a space or with an equals sign and no spaces; a
            // successful set logs a green line.
            ConsoleTranslator.Execute("tool line");
            Assert.Equal(Tools.Line, DrawHandler.tool);
            Assert.Equal(Color.Green, Last.color);
            ConsoleTranslator.Execute("framedelay=8");
            Assert.Equal(8, AnimationHandler.frameDelay);
            ConsoleTranslator.Execute("tool");
            Assert.Equal("tool = Line", Last.line);
        }

        [Fact]
        public void EachFunctionDoesItsWork()
        {
            // These are the colours that Editor.Start's LoadContent leaves: black primary, white
            // secondary.
            ConsoleTranslator.Execute("getcolor()");
            Assert.Equal(new[] { "primary = 0,0,0", "secondary = 255,255,255" }, Lines);

            ConsoleTranslator.Execute("new(8,6)");
            Assert.Equal(8 * 6, DrawHandler.texture.Length);
            DrawHandler.ChangeColor(0, 0, Color.Red);
            DrawHandler.AddHistory();
            // Undo is expected to return to the entry before the last AddHistory, which is the
            // blank picture that new made.
            ConsoleTranslator.Execute("undo()");
            Assert.Equal(Color.TransparentBlack, DrawHandler.GetColor(0, 0));

            ConsoleTranslator.Execute("resize(10,6)");
            ConsoleTranslator.Execute("setcellsize(5,3)");
            Assert.Equal(10, DrawHandler.Width);
            Assert.Equal(new[] { 5, 3 }, new[] { DrawHandler.cellWidth, DrawHandler.cellHeight });

            ConsoleTranslator.Execute("setprimary(1,2,3,4)");
            ConsoleTranslator.Execute("setsecondary(5,6,7,8)");
            Assert.Equal(new Color(1, 2, 3, 4), DrawHandler.colorPrimary);
            Assert.Equal(new Color(5, 6, 7, 8), DrawHandler.colorSecondary);

            DrawHandler.ChangeColor(1, 1, DrawHandler.colorPrimary);
            // With 5x3 cells, cell (1,1) starts at pixel (5,3), so pixel (1,1) of cell (0,0) is
            // copied to (5 + 1, 3 + 1) = (6,4).
            ConsoleTranslator.Execute("copycellto(0,0,1,1)");
            Assert.Equal(DrawHandler.colorPrimary, DrawHandler.GetColor(6, 4));
            // Every pixel holding the primary colour is expected to become the secondary colour,
            // both the original and the copy.
            ConsoleTranslator.Execute("replace(0)");
            Assert.Equal(DrawHandler.colorSecondary, DrawHandler.GetColor(1, 1));
            Assert.Equal(DrawHandler.colorSecondary, DrawHandler.GetColor(6, 4));

            ConsoleTranslator.Execute("clear()");
            Assert.All(DrawHandler.texture, c => Assert.Equal(Color.TransparentBlack, c));
            // Clear empties the pixels but keeps the 10x6 size.
            Assert.Equal(10 * 6, DrawHandler.texture.Length);
        }

        [Fact]
        public void UnknownNamesAndWrongArgumentCountsAnswerWithAnErrorLine()
        {
            // Each form of the line gets its own message: a bare name, a call, and a set with a
            // value.
            ConsoleTranslator.Execute("zoom");
            Assert.Equal("There is no variable named: zoom", Last.line);
            ConsoleTranslator.Execute("zoom(2)");
            Assert.Equal("Unkown Function: zoom", Last.line);
            ConsoleTranslator.Execute("zoom 2");
            Assert.Equal("Cannot find variable: zoom", Last.line);
            ConsoleTranslator.Execute("new(4)");
            // A call with the wrong number of arguments logs the error and then the expected
            // signature. Skip(3) steps over the three earlier error lines.
            Assert.Equal(new[] { "Cannot Execute: new", "new(int width, int height)" }, Lines.Skip(3));
            Assert.All(Console.pastLines, l => Assert.Equal(Color.Red, l.color));
            // The failed new(4) leaves the 32-pixel width alone.
            Assert.Equal(32, DrawHandler.Width);
        }

        [Fact]
        public void LinesAreSplitAtSpacesBracketsAndEqualsSigns()
        {
            // Empty chunks between separators are kept, but a trailing empty chunk is dropped and
            // an empty string gives no chunks.
            Assert.Equal(new[] { "1", "", "2" }, ConsoleTranslator.getStringsBetween("1,,2", ','));
            Assert.Equal(new[] { "1", "2" }, ConsoleTranslator.getStringsBetween("1,2,", ','));
            Assert.Empty(ConsoleTranslator.getStringsBetween("", ','));

            ConsoleTranslator.Execute("tool = line");
            // Spaces around '=' make three separators, and no accepted form has 4 chunks, so
            // nothing is set. The message text is matched exactly, spelling included.
            Assert.Equal("Cannot Execute: tool = line (4 chunks, 3 seperators)", Last.line);
            ConsoleTranslator.Execute("undo)(");
            Assert.Equal("Cannot Execute: undo)((2 chunks, 2 seperators, not function)", Last.line);
            ConsoleTranslator.Execute("tool(line");
            Assert.Equal("Cannot Execute: tool(line(2 chunks, 1 seperator, not setting)", Last.line);
            // Neither malformed line changed the tool.
            Assert.Equal(Tools.Pencil, DrawHandler.tool);
        }

        [Fact]
        public void SetVariableAcceptsOnlyTheValuesEachVariableKnows()
        {
            // A tool can be named in any case, by a short name, or by its number (5 is Line). An
            // unknown name returns false and leaves the tool as it was.
            Assert.True(Database.setVariable("tool", "Bucket"));
            Assert.Equal(Tools.PaintBucket, DrawHandler.tool);
            Assert.True(Database.setVariable("tool", "5"));
            Assert.Equal(Tools.Line, DrawHandler.tool);
            Assert.False(Database.setVariable("tool", "spray"));
            Assert.Equal(Tools.Line, DrawHandler.tool);

            // Both showgrid and drawgrid set GameHandler.DrawGrid, from 0/1 or from true/false in
            // any case.
            Assert.True(Database.setVariable("showgrid", "0"));
            Assert.False(GameHandler.DrawGrid);
            Assert.True(Database.setVariable("drawgrid", "TRUE"));
            Assert.True(GameHandler.DrawGrid);
            Assert.False(Database.setVariable("showgrid", "maybe"));

            Assert.True(Database.setVariable("replacecolor", "1"));
            Assert.True(DrawHandler.replaceColor);

            // A value that is not an integer is refused and logs "Not an integer".
            Assert.False(Database.setVariable("noiseamount", "lots"));
            Assert.Equal("Not an integer", Last.line);
            Assert.True(Database.setVariable("noiseamount", "20"));
            Assert.Equal(20, DrawHandler.noiseAmount);
        }
    }
}
