using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO;

namespace Pixelz
{
    class SaveHandler
    {
        public static string DirectoryLastUsed;
        public static string lastSavedPath;
        public static bool saved = false;
        public static string[] recentFiles;

        public static void LoadContent()
        {
            NavigatorWindow.LoadContent();
            // pref.prf lives in the content root, and its first line holds the last used
            // directory.
            string path = Global.Content.RootDirectory + "\\pref.prf";
            //Create the Recent file content

            recentFiles = new string[5];

            // On first run, the file is created pointing at My Pictures.
            if (!File.Exists(path))
            {//Generate the prf file
                
                DirectoryLastUsed = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
                using (StreamWriter write = new StreamWriter(path))
                {
                    write.WriteLine(DirectoryLastUsed);
                    write.Close();
                }
            }
            else
            {//Load the prf file
                using (StreamReader read = new StreamReader(path))
                {
                    DirectoryLastUsed = read.ReadLine();
                    read.Close();
                }
                // This also covers a stored directory that no longer exists and an empty file:
                // ReadLine returns null and Directory.Exists(null) is false, so the path falls
                // back to My Pictures and is rewritten.
                if (!Directory.Exists(DirectoryLastUsed))
                {
                    DirectoryLastUsed = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
                    using (StreamWriter write = new StreamWriter(path))
                    {
                        write.WriteLine(DirectoryLastUsed);
                        write.Close();
                    }
                }
            }
        }

        public static void ChangedClientBounds()
        {

        }

        public static void Update(GameTime gameTime)
        {
            // While the navigator is open, the editor is paused. Otherwise GameHandler.paused is
            // forced false, overriding any pause set before this call in the same frame.
            if (NavigatorWindow.type != NavigatorType.Closed)
            {
                GameHandler.paused = true;

                NavigatorWindow.Update();
            }
            else
            {
                GameHandler.paused = false;
            }
        }

        public static void EndDirectoryWindow(string path, NavigatorType type)
        {
            if (type == NavigatorType.OpenFile)
            {
                // Opening accepts .png, .jpeg and .jpg in any case; other extensions are ignored
                // without any message.
                if (Path.GetExtension(path).ToLower() == ".png" || Path.GetExtension(path).ToLower() == ".jpeg" || Path.GetExtension(path).ToLower() == ".jpg")
                {
                    type = NavigatorType.Closed;
                    // The directory is remembered only in memory; pref.prf is written only in
                    // LoadContent.
                    DirectoryLastUsed = Path.GetDirectoryName(path);
                    lastSavedPath = path;
                }
            }
            else if (type == NavigatorType.SaveFile)
            {
                // Save-as acts only on .png and .jpeg; any other extension, .jpg included, does
                // nothing.
                if (Path.GetExtension(path).ToLower() == ".png")
                {
                    lastSavedPath = path;
                    DirectoryLastUsed = Path.GetDirectoryName(path);
                    Save();
                }
                else if (Path.GetExtension(path).ToLower() == ".jpeg")
                {
                    lastSavedPath = path;
                    DirectoryLastUsed = Path.GetDirectoryName(path);
                    Save();
                }
            }
        }


        public static void OpenFromFile()
        {
            NavigatorWindow.OpenFile(DirectoryLastUsed);
        }

        public static void SaveAs()
        {
            NavigatorWindow.SaveFile(DirectoryLastUsed);
        }

        /// <summary>
        /// lastSavedPath must be set first: GetExtension(null) returns null, and ToLower then
        /// throws. The format follows the extension; any other extension writes nothing.
        /// </summary>
        public static void Save()
        {
            if (Path.GetExtension(lastSavedPath).ToLower() == ".png")
            {
                Global.picture.Save(lastSavedPath, ImageFileFormat.Png);
            }
            else if (Path.GetExtension(lastSavedPath).ToLower() == ".jpeg" || Path.GetExtension(lastSavedPath).ToLower() == ".jpg")
            {
                Global.picture.Save(lastSavedPath, ImageFileFormat.Jpg);
            }
        }

        public static void Draw(GameTime gameTime)
        {
            if (NavigatorWindow.type != NavigatorType.Closed)
            {
                NavigatorWindow.Draw();
            }
        }
    }
}
