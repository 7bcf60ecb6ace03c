/*
 * Shows a centred 400-by-400 file browser for choosing a file to open or save; every area is drawn
 * and hit-tested from rectangles derived from DrawRec. OpenFile or SaveFile sets type and calls
 * GotoDirectory, which stores the folder's paths. Update resolves clicks against those arrays,
 * with folders listed before files, and sizes and drags the scroll bar that Draw then paints.
 * Picking a file hands its path and type to SaveHandler.EndDirectoryWindow and sets type to
 * Closed, as the right-hand bottom button also does.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Pixelz
{
    class NavigatorWindow
    {
        /// <summary>
        /// Recomputed on every access from Global.clientBounds, so the window stays centred after a
        /// resize. Its size is always 400 by 400.
        /// </summary>
        static Rectangle DrawRec { get { return new Rectangle(Global.clientBounds.Width / 2 - 200, Global.clientBounds.Height / 2 - 200, 400, 400); } }

        static int spacing = 5;
        static int buttonHeight = 25;
        /// <summary>
        /// Static initializers run in text order, so spacing must stay declared above this. The
        /// result is (400 - 10) / 2 - 5 = 190 pixels per bottom button.
        /// </summary>
        static int buttonWidth = (DrawRec.Width - spacing * 2) / 2 - spacing;
        static int pathHeight = 20;
        static int topBarHeight = 25;

        /// <summary>
        /// 400 - 25 - 20 - 25 - 25 = 305 pixels of list height. This leaves room for the top bar,
        /// the path box and the buttons within DrawRec's fixed 400-pixel height.
        /// </summary>
        static int navigateWindowHeight = 400 - buttonHeight - pathHeight - spacing * 5 - topBarHeight;
        /// <summary>
        /// The width is 400 - 15 - 20 = 365, which leaves a column on the right for the scroll bar.
        /// </summary>
        static Rectangle NavWindow { get { return new Rectangle(DrawRec.Left + spacing, DrawRec.Top + spacing * 2 + topBarHeight, DrawRec.Width - spacing * 3 - scrollBarWidth, navigateWindowHeight); } }
        static int numFilesCanFitOnScreen = 18;

        static int scrollBarWidth = 20;
        /// <summary>
        /// scrollBarMoveSpace is how many pixels the thumb can travel; scrollPercent, from 0 to 1,
        /// maps onto that range.
        /// </summary>
        static float scrollBarSize; static float scrollBarMoveSpace { get { return NavWindow.Height - scrollBarSize; } }

        /// <summary>
        /// Also tells SaveHandler which action the chosen path is for.
        /// </summary>
        public static NavigatorType type = NavigatorType.Closed;
        /// <summary>
        /// Index into the combined list, folders first and then files; -1 means nothing is
        /// selected.
        /// </summary>
        private static int selected;
        private static int itemHeight = 15;
        private static string directoryOpen;
        static float scrollPercent = 0;
        static bool grabbedBar = false; static int grabBarHeightFromTop = 0;

        static SpriteFont smallFont, mediumFont, bigFont;
        static string[] filesInDirectory, foldersInDirectory;

        public static void LoadContent()
        {
            smallFont = Global.LoadFont("SmallFont");
            mediumFont = Global.LoadFont("MediumFont");
            bigFont = Global.LoadFont("BigFont");
            // With the default layout this is 305 / 15 = 20 rows.
            numFilesCanFitOnScreen = NavWindow.Height / itemHeight;
        }

        public static void Update()
        {
            if (Global.MouseLeftPressed())
            {
                if (NavWindow.Contains((int)Global.MousePos.X, (int)Global.MousePos.Y))
                {
                    int numItems = filesInDirectory.Length + foldersInDirectory.Length;
                    float percentOfRangeScrolled = scrollPercent * (numItems * itemHeight - NavWindow.Height);
                    // Example: 40 items make 600 pixels of content against 305 visible. At
                    // scrollPercent 0.5 that is 147.5 pixels scrolled, so (int)(9.83 + 0.5) = 10
                    // items are skipped. Lists that fit skip none. Draw computes the same value,
                    // so clicks land on the drawn rows.
                    int skipItemsCount = numItems * itemHeight > NavWindow.Height ? (int)((percentOfRangeScrolled / (itemHeight)) + 0.5) : 0;
                    // The list-relative offset plus the skipped pixels goes to gridPos with
                    // 1000-wide, 15-tall cells. Only Y is read, so the column never matters.
                    int index = Global.gridPos((Global.MousePos - new Vector2(0, NavWindow.Y) + new Vector2(0, skipItemsCount * itemHeight)), 1000, itemHeight).Y;
                    if (index < filesInDirectory.Length + foldersInDirectory.Length)
                    {
                        selected = index;
                    }
                    else
                    {
                        // Clicking below the last item clears the selection.
                        selected = -1;
                    }
                }
                else if (new Rectangle(DrawRec.Left + spacing, DrawRec.Bottom - spacing - buttonHeight, buttonWidth, buttonHeight).Contains((int)Global.MousePos.X, (int)Global.MousePos.Y))
                {
                    SelectItem();
                }
                else if (new Rectangle(DrawRec.Left + spacing * 2 + buttonWidth, DrawRec.Bottom - spacing - buttonHeight, buttonWidth, buttonHeight).Contains((int)Global.MousePos.X, (int)Global.MousePos.Y))
                {
                    type = NavigatorType.Closed;
                }
                else if (new Rectangle(DrawRec.Left + spacing, DrawRec.Top + spacing, topBarHeight, topBarHeight).Contains((int)Global.MousePos.X, (int)Global.MousePos.Y))
                {
                    // Up button. Path.GetDirectoryName returns null at a root, so nothing happens
                    // there.
                    string upDirectory = Path.GetDirectoryName(directoryOpen);
                    if (upDirectory != null)
                    {
                        GotoDirectory(upDirectory);
                    }
                }

                // Tested apart from the chain above, using the same rectangle as Draw's thumb. Any
                // left press off the thumb releases the grab.
                if (new Rectangle(NavWindow.Right + spacing + 1, NavWindow.Y + 1 + (int)(scrollPercent * scrollBarMoveSpace), scrollBarWidth - 2, (int)scrollBarSize - 2).Contains((int)Global.MousePos.X, (int)Global.MousePos.Y))
                {
                    grabbedBar = true;
                    // Stores where on the thumb it was grabbed, so dragging keeps that point under
                    // the cursor instead of jumping.
                    grabBarHeightFromTop = Global.mouse.Y - (NavWindow.Y + (int)(scrollPercent * scrollBarMoveSpace));
                }
                else
                {
                    grabbedBar = false;
                }
            }

            // The move space is zero when the whole list fits, and this guard keeps the division
            // below from dividing by zero.
            if (Global.MouseLeftDown() && grabbedBar && scrollBarMoveSpace != 0)
            {
                float tempscroll = Global.mouse.Y - NavWindow.Y - grabBarHeightFromTop;
                // Example: with a move space of 150 and a grab offset of 10, a mouse 85 pixels
                // below the list top gives (85 - 10) / 150 = 0.5.
                tempscroll /= scrollBarMoveSpace;
                if (tempscroll < 0) tempscroll = 0;
                if (tempscroll > 1) tempscroll = 1;
                scrollPercent = tempscroll;
            }

            int numElementHeight = (filesInDirectory.Length + foldersInDirectory.Length) * itemHeight;
            // The thumb shrinks in proportion to the visible share: 40 items give 305 / 600 × 305
            // ≈ 155 pixels. For an empty folder the float division yields infinity, which the cap
            // turns into full height and zero move space.
            scrollBarSize = ((float)NavWindow.Height / numElementHeight) * NavWindow.Height;
            if (scrollBarSize > NavWindow.Height) scrollBarSize = NavWindow.Height;
        }

        public static void SelectItem()
        {
            if (selected != -1)
            {
                // Folder indices come first in the combined numbering.
                if (selected < foldersInDirectory.Length)
                {
                    SelectFolder(foldersInDirectory[selected]);
                }
                else
                {
                    SelectFile(filesInDirectory[selected - foldersInDirectory.Length]);
                }
            }
        }

        public static void SelectFile(string path)
        {
            // The type is passed before it is reset to Closed; swapping these lines would hand
            // SaveHandler Closed.
            SaveHandler.EndDirectoryWindow(path, type);
            type = NavigatorType.Closed;
        }

        public static void SelectFolder(string path)
        {
            // While type is Closed, folders are not entered.
            if (type == NavigatorType.OpenFile || type == NavigatorType.SaveFile)
            {
                GotoDirectory(path);
            }
        }

        public static void GotoDirectory(string path)
        {
            // Directory.GetFiles and GetDirectories throw on a missing or inaccessible path; the
            // folder is then not entered and the current listing stays.
            string[] files, folders;
            try
            {
                files = Directory.GetFiles(path);
                folders = Directory.GetDirectories(path);
            }
            catch (UnauthorizedAccessException) { return; }
            catch (IOException) { return; }
            // These are assigned only after both reads succeed, so the path and arrays always
            // describe the same folder. Selection and scroll are reset because they referred to
            // the previous listing.
            directoryOpen = path;
            filesInDirectory = files;
            foldersInDirectory = folders;
            selected = -1;
            scrollPercent = 0;
        }

        public static void OpenFile(string startDirectory)
        {
            // The type is set first; if the folder cannot be read, the window opens on the
            // previous listing.
            type = NavigatorType.OpenFile;
            GotoDirectory(startDirectory);
        }

        public static void SaveFile(string startDirectory)
        {
            type = NavigatorType.SaveFile;
            // Lists the folder as OpenFile does, so Update hit-tests this folder's entries.
            GotoDirectory(startDirectory);
        }

        public static void Draw()
        {
            DrawRectangle(DrawRec, Color.LightGray, true);
            DrawRectangle(NavWindow, Color.White, true);

            // Reads the folder afresh each frame, while Update resolves clicks against the arrays
            // stored by GotoDirectory.
            string[] folders = Directory.GetDirectories(directoryOpen);
            string[] files = Directory.GetFiles(directoryOpen);

            int numItems = folders.Length + files.Length;
            float percentOfRangeScrolled = scrollPercent * (numItems * itemHeight - NavWindow.Height);
            int skipItemsCount = numItems * itemHeight > NavWindow.Height ? (int)((percentOfRangeScrolled / (itemHeight)) + 0.5) : 0;
            // Starts at the first item not scrolled past and draws rows while a row's top is at or
            // above the list's bottom edge.
            for (int i = skipItemsCount; i < numItems && NavWindow.Y + (i - skipItemsCount) * itemHeight <= NavWindow.Bottom; i++)
            {
                float height = NavWindow.Y + (i - skipItemsCount) * itemHeight;
                // The highlight is drawn before the text so the name stays visible, inset 1 pixel
                // inside the border.
                if (i == selected) DrawRectangle(new Rectangle(NavWindow.X + 1, (int)height + 1, NavWindow.Width - 2, itemHeight - 2), Color.LightBlue, false);
                // Folders use the medium font and files the small one.
                if (i < folders.Length)
                {
                    Global.spriteBatch.DrawString(mediumFont, Path.GetFileName(folders[i]), new Vector2(NavWindow.X + 5, height), Color.Black);
                }
                else
                {
                    Global.spriteBatch.DrawString(smallFont, Path.GetFileName(files[i - folders.Length]), new Vector2(NavWindow.X + 5, height), Color.Black);
                }
            }

            // The last row may start at the list's bottom and overflow it; this strip paints over
            // that overflow down to DrawRec's bottom.
            DrawRectangle(new Rectangle(NavWindow.X, NavWindow.Bottom, NavWindow.Width, DrawRec.Bottom - NavWindow.Bottom - 1),Color.LightGray, false);

            DrawRectangle(new Rectangle(NavWindow.Right + spacing - 1, NavWindow.Y - 1, scrollBarWidth + 2, NavWindow.Height + 2), Color.White, true);
            // The thumb rectangle must match Update's hit test. It turns green-tinted while being
            // dragged.
            DrawButton(new Rectangle(NavWindow.Right + spacing + 1, NavWindow.Y + 1 + (int)(scrollPercent * scrollBarMoveSpace), scrollBarWidth - 2, (int)scrollBarSize - 2), grabbedBar && Global.MouseLeftDown() ? Color.Lerp(Color.LightGray, Color.LightGreen, 0.5f) : Color.Gray, Color.Lerp(Color.LightGray, Color.LightGreen, 0.5f));

            // Grey-outlined box above the buttons showing the current folder path.
            DrawRectangle(new Rectangle(DrawRec.Left + spacing, DrawRec.Bottom - spacing * 2 - buttonHeight - pathHeight, DrawRec.Width - spacing * 2, pathHeight),Color.White, true, Color.Gray);
            Global.spriteBatch.DrawString(smallFont, directoryOpen, new Vector2(DrawRec.Left + spacing, DrawRec.Bottom - spacing * 2 - buttonHeight - pathHeight) + new Vector2(3,3), Color.Black);

            // Bottom-left button; a click on it runs SelectItem.
            DrawButton(new Rectangle(DrawRec.Left + spacing, DrawRec.Bottom - spacing - buttonHeight, buttonWidth, buttonHeight));

            // Bottom-right button; a click on it closes the window.
            DrawButton(new Rectangle(DrawRec.Left + spacing*2 + buttonWidth, DrawRec.Bottom - spacing - buttonHeight, buttonWidth, buttonHeight));

            // Top-left square button; a click on it moves up one folder.
            DrawButton(new Rectangle(DrawRec.Left + spacing, DrawRec.Top + spacing, topBarHeight, topBarHeight));
        }

        static void DrawButton(Rectangle rec)
        {
            DrawButton(rec, Color.Gray, Color.Lerp(Color.LightGray, Color.LightGreen, 0.5f));
        }

        static void DrawButton(Rectangle rec, Color normalColor, Color highlightColor)
        {
            // The fill switches to the highlight colour while the mouse hovers, and a 1-pixel
            // black border follows either way.
            if(rec.Contains((int)Global.MousePos.X, (int)Global.MousePos.Y))
            {
                Global.spriteBatch.Draw(Global.dotSprite, rec, highlightColor);
            }
            else
            {
                Global.spriteBatch.Draw(Global.dotSprite, rec, normalColor);
            }
            Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X, rec.Y, rec.Width, 1), Color.Black);
            Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X, rec.Y, 1, rec.Height), Color.Black);
            Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X + rec.Width - 1, rec.Y, 1, rec.Height), Color.Black);
            Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X, rec.Y + rec.Height - 1, rec.Width, 1), Color.Black);
        }

        static void DrawRectangle(Rectangle rec, Color color, bool outlined)
        {
            DrawRectangle(rec, color, outlined, Color.Black);
        }

        static void DrawRectangle(Rectangle rec, Color color, bool outlined, Color outlineColor)
        {
            Global.spriteBatch.Draw(Global.dotSprite, rec, color);

            if (outlined)
            {
                Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X, rec.Y, rec.Width, 1), outlineColor);
                Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X, rec.Y, 1, rec.Height), outlineColor);
                Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X + rec.Width - 1, rec.Y, 1, rec.Height), outlineColor);
                Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X, rec.Y + rec.Height - 1, rec.Width, 1), outlineColor);
            }
        }
    }
}
