/*
 * Tests opening and saving pictures through the editor's file dialogs and its preference file.
 * Each test gets a fresh, uniquely named temp folder and a started editor from the constructor,
 * and Dispose removes the folder. Tests drive a dialog with Editor.ChooseFile and then check the
 * static canvas in DrawHandler, the form's path label, the bytes written to disk, or the lines of
 * pref.prf.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;
using Color = Microsoft.Xna.Framework.Graphics.Color;
using Keys = Microsoft.Xna.Framework.Input.Keys;

namespace Pixelz.Tests
{
    public class FileTests : IDisposable
    {
        /// <summary>
        /// A "N"-format Guid adds 32 hex digits without hyphens, so a folder left over from another
        /// run never clashes with this one.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "pixelz-tests-" + Guid.NewGuid().ToString("N"));

        public FileTests()
        {
            Directory.CreateDirectory(folder);
            Editor.Start();
        }

        public void Dispose()
        {
            // Recursive delete also removes the pictures the tests wrote. A plain Delete would
            // throw on a non-empty folder.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void APngChosenInTheOpenDialogBecomesThePicture()
        {
            string path = Path.Combine(folder, "in.png");
            using (Bitmap file = new Bitmap(5, 3, PixelFormat.Format32bppArgb))
            {
                // Only pixel (4,2) is set. The test expects the untouched pixel (0,0) to load as
                // TransparentBlack.
                file.SetPixel(4, 2, System.Drawing.Color.FromArgb(255, 10, 20, 30));
                file.Save(path, ImageFormat.Png);
            }

            Editor.ChooseFile(FormControl.form.openFileWindow, path);

            Assert.Equal(5, DrawHandler.Width);
            Assert.Equal(3, DrawHandler.Height);
            Assert.Equal(new Color(10, 20, 30), DrawHandler.GetColor(4, 2));
            Assert.Equal(Color.TransparentBlack, DrawHandler.GetColor(0, 0));
            Assert.Equal(path, FormControl.form.filePathLabel.Text);
            // A single history point after loading means undo history restarts with the opened
            // picture.
            Assert.Single(DrawHandler.historyPoints);
        }

        [Fact]
        public void TheSaveDialogsFileIsWrittenAsPngOrJpgAndCtrlSWritesItAgain()
        {
            DrawHandler.ChangeColor(1, 1, Color.Red);
            string png = Path.Combine(folder, "out.png"), jpg = Path.Combine(folder, "out.jpg");

            // The jpg is chosen before the png, so the png is the last save target and the one
            // that Ctrl+S is expected to rewrite.
            Editor.ChooseFile(FormControl.form.saveFileWindow, jpg);
            Editor.ChooseFile(FormControl.form.saveFileWindow, png);

            using (Bitmap file = new Bitmap(png))
            {
                Assert.Equal(32, file.Width);
                Assert.Equal(System.Drawing.Color.FromArgb(255, 255, 0, 0), file.GetPixel(1, 1));
                // PNG keeps alpha, so the untouched pixel of the default 32-wide canvas reads back
                // with alpha 0.
                Assert.Equal(0, file.GetPixel(0, 0).A);
            }
            using (Bitmap file = new Bitmap(jpg))
            {
                // Only the ".jpg" extension differs from the png save, and the file is expected to
                // come out as real JPEG data.
                Assert.Equal(ImageFormat.Jpeg, file.RawFormat);
            }

            File.Delete(png);
            // The png was deleted just before, so its existence afterwards proves Ctrl+S wrote it
            // again.
            Editor.Frame(Keys.LeftControl, Keys.S);
            Assert.True(File.Exists(png));
        }

        [Fact]
        public void PreferencesKeepTheLastDirectoryAndFallBackWhenItIsGone()
        {
            string pref = Global.Content.RootDirectory + "\\pref.prf";
            string pictures = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

            // With no pref file, LoadContent is expected to create one whose first line is the My
            // Pictures folder.
            File.Delete(pref);
            SaveHandler.LoadContent();
            Assert.Equal(pictures, File.ReadAllLines(pref)[0]);

            File.WriteAllText(pref, folder + Environment.NewLine);
            SaveHandler.LoadContent();
            Assert.Equal(folder, SaveHandler.DirectoryLastUsed);

            // A directory that does not exist must fall back to My Pictures, both in memory and in
            // the rewritten file.
            File.WriteAllText(pref, Path.Combine(folder, "gone") + Environment.NewLine);
            SaveHandler.LoadContent();
            Assert.Equal(pictures, SaveHandler.DirectoryLastUsed);
            Assert.Equal(pictures, File.ReadAllLines(pref)[0]);
        }
    }
}
