/*
 * Holds the image being edited, the shared view and the UI, and turns mouse and keyboard input
 * into edit actions on the image. Update runs each frame: it reads the cursor and maps it to image
 * space and a grid cell, then refreshes the modifier flags. It feeds cell changes to any stroke in
 * progress, handles the Alt colour-pick switch and pans the view, and it stores this frame's
 * values as the "last" ones. A stroke starts on a button press and grows with each new cell. It
 * ends when both buttons are up: its live preview actions are undone and replaced by one combined
 * action. Open, Save and SaveAs read and write the file and report through the status bar.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using OpenTK;
using OpenTK.Input;
using System.IO;

namespace Pixelz
{
    internal class Editor
    {
        /// <summary>
        /// Pan distance per frame in screen units; Update divides it by the zoom, so at zoom 2 the
        /// target moves 2.5 image pixels per frame.
        /// </summary>
        public static float VIEW_SPEED = 5;
        /// <summary>
        /// Each wheel notch multiplies the zoom by 1.12 in or 0.88 out; these are not inverses, so
        /// one notch in then one out leaves 1.12 × 0.88 = 0.9856 of the starting zoom.
        /// </summary>
        public static float VIEW_ZOOM_SPEED = 0.12f;

        GameWindow window;

        /// <summary>
        /// Static, so the one view is shared by every Editor and reachable without an instance.
        /// </summary>
        public static View view;
        public WorkingImage image;

        public NewEditorUI ui;

        /// <summary>
        /// Empty means the image has no file path yet, so Save falls back to the SaveAs dialog.
        /// </summary>
        public string fileEditing;

        #region OPENER/SAVER
        System.Windows.Forms.OpenFileDialog opDialog;
        System.Windows.Forms.SaveFileDialog svDialog;
        #endregion

        #region Setup
        /// <summary>
        /// toolWorking is true only between StartTool and EndTool. toolPositions holds the grid
        /// cells visited by the stroke, with the press cell at index 0. numTemporaryActions counts
        /// preview actions applied to the image that EndTool must undo. temporaryActions keeps the
        /// segment previews that EndTool combines into one stroke.
        /// </summary>
        public Tools toolCurrent;
        bool toolWorking;
        List<Point> toolPositions;
        int numTemporaryActions;
        List<Action> temporaryActions;
        /// <summary>
        /// The tool to restore when Alt is released; it is only set while Alt is held and no stroke
        /// is in progress, and is ColorPick while no temporary pick is active.
        /// </summary>
        Tools colorPickReturnTool = Tools.ColorPick;
        #endregion


        //-----<COLORS>-----
        public Color primaryColor = Color.White;
        public Color secondaryColor = Color.Black;
        /// <summary>
        /// Fixed for the whole stroke when the button is pressed: primary for left, secondary for
        /// right.
        /// </summary>
        Color toolColor = Color.White;
        //-----</COLORS>-----

        #region Input
        public Point gridPos, gridPosLast;
        /// <summary>
        /// The "Last" fields are copied at the end of Update, so during Update they hold the
        /// previous frame's values.
        /// </summary>
        public bool insideImage, insideImageLast;

        public Vector2 mousePos, mousePosLast;

        public MouseState mState, mStateLast;

        /// <summary>
        /// Recomputed from the keyboard state at the start of each Update, so key handlers see the
        /// modifiers as of the last frame.
        /// </summary>
        public bool control, alt, shift;

        /// <summary>
        /// Held-key flags for WASD panning; set in KeyDown, cleared in KeyUp and applied every
        /// Update.
        /// </summary>
        bool keyViewRight, keyViewLeft, keyViewUp, keyViewDown;

        #endregion

        #region Static Links

        /// <summary>
        /// Picks a text colour from the message type, with gray for Default or any type not listed,
        /// and writes text and colour into the status bar of the global client's editor. Any
        /// exception, such as the UI not existing yet, is swallowed, so the status line is then
        /// simply not updated.
        /// </summary>
        public static void StatusUpdate(string text, StatusType messageType = StatusType.Default)
        {
            try
            {
                Color color = Color.Gray;
                if (messageType == StatusType.Error) color = Color.Red;
                if (messageType == StatusType.Success) color = Color.Green;
                if (messageType == StatusType.Message) color = Color.Black;
                if (messageType == StatusType.Important) color = Color.Blue;
                if (messageType == StatusType.Alert) color = Color.Yellow;

                Program.client.editor.ui.statusBar.Text = text;
                Program.client.editor.ui.statusBar.TextColor = color;
            }
            catch (Exception) { }
        }

        #endregion

        /// <summary>
        /// The image is first built from the bundled sprite so that image is set before the UI is
        /// made. Open on the same path then replaces it and records the path; if that fails,
        /// fileEditing stays empty.
        /// </summary>
        public Editor(GameWindow window)
        {


            this.window = window;

            image = new WorkingImage("Content/Sprites/testImage.png");
            fileEditing = "";

            view = new View(window, Vector2.Zero);

            ui = new NewEditorUI(this, Program.client.canvas);

            Open("Content/Sprites/testImage.png");
        }

        #region OPEN & SAVE
        public void Open() { opDialog = new System.Windows.Forms.OpenFileDialog(); }
        /// <summary>
        /// Checks that the file exists and that its lower-cased extension is supported, so "A.PNG"
        /// passes and "a.webp" throws, before building a new WorkingImage. Any failure is printed,
        /// shown as an error status and returns with the current image and fileEditing unchanged.
        /// </summary>
        public void Open(string filePath)
        {
            try
            {
                StatusUpdate(("Opening: " + filePath), StatusType.Default);

                if (!System.IO.File.Exists(filePath)) throw new FileNotFoundException("Could not find file " + filePath);
                string ext = Path.GetExtension(filePath).ToLower();
                if (ext != ".png" && ext != ".jpg" && ext != ".jpeg" && ext != ".gif" && ext != ".bmp" && ext != ".exif" && ext != ".tiff") throw new Exception("This program does not support format type " + ext);

                image = new WorkingImage(filePath);
                fileEditing = filePath;
                StatusUpdate(("Opened: " + filePath), StatusType.Success);
            }
            catch (Exception fnfe)
            {
                Console.WriteLine("An error occured while trying to open the file '{0}'.", filePath);
                Console.WriteLine("\nError: {0}", fnfe);
                StatusUpdate(("Could not open file " + filePath), StatusType.Error);
                return;
            }
        }
        /// <summary>
        /// Writes to the current path, or asks for one when none is set; either way a successful
        /// save keeps the path as the active file.
        /// </summary>
        public void Save()
        {
            if (fileEditing == "")
            {
                SaveAs(true);
                return;
            }

            SaveAs(fileEditing, true);
        }
        /// <summary>
        /// The dialog object is created once and reused, so it reopens on the last chosen folder
        /// and name. Cancel leaves everything unchanged.
        /// </summary>
        public void SaveAs(bool setAsActiveFile = true)
        {
            if (svDialog == null) svDialog = new System.Windows.Forms.SaveFileDialog();
            svDialog.OverwritePrompt = true;
            svDialog.Filter = ".png|*.png|.jpg|*.jpg|.bmp|*.bmp";
            System.Windows.Forms.DialogResult result = svDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                Console.WriteLine("Chose file {0}", svDialog.FileName);
                SaveAs(svDialog.FileName, setAsActiveFile);
            }
        }
        /// <summary>
        /// Copies every pixel of the working image into a new Bitmap and encodes it by file
        /// extension. The Bitmap is disposed when the using block ends. On any exception the status
        /// shows only the exception's type name, and fileEditing is left as it was.
        /// </summary>
        public void SaveAs(string filePath, bool setAsActiveFile = true)
        {
            StatusUpdate("Saving to: " + filePath, StatusType.Default);
            try
            {
                using (Bitmap m = new Bitmap(image.Width, image.Height))
                {
                    for (int x = 0; x < image.Width; x++)
                    {
                        for (int y = 0; y < image.Height; y++)
                        {
                            m.SetPixel(x, y, image.GetPixel(x, y));
                        }
                    }

                    // A new Bitmap has no file format of its own, so the encoder is chosen from the
                    // extension; any other extension is written as PNG.
                    string ext = Path.GetExtension(filePath).ToLower();
                    System.Drawing.Imaging.ImageFormat format = System.Drawing.Imaging.ImageFormat.Png;
                    if (ext == ".jpg" || ext == ".jpeg") format = System.Drawing.Imaging.ImageFormat.Jpeg;
                    if (ext == ".bmp") format = System.Drawing.Imaging.ImageFormat.Bmp;
                    if (ext == ".gif") format = System.Drawing.Imaging.ImageFormat.Gif;
                    if (ext == ".tiff") format = System.Drawing.Imaging.ImageFormat.Tiff;
                    m.Save(filePath, format);
                }
                // Only reached when encoding succeeded, so a failed save never changes the active
                // path.
                if (setAsActiveFile) fileEditing = filePath;

                StatusUpdate("Saved: " + filePath, StatusType.Success);
            }
            catch (Exception se)
            {
                Console.WriteLine("Error when saving image");
                Console.WriteLine("Error: {0}", se);

                StatusUpdate(se.GetType().ToString() + " while saving image", StatusType.Error);
            }
        }
        #endregion

        #region Input Response
        /// <summary>
        /// WASD panning only starts with no modifier held. Ctrl+Z undoes and Ctrl+Shift+Z redoes;
        /// Alt blocks both, and Z with Shift alone does nothing.
        /// </summary>
        public void KeyDown(KeyboardKeyEventArgs e)
        {
            if (!control && !shift && !alt)
            {
                if (e.Key == Key.W) keyViewUp = true;

                if (e.Key == Key.A) keyViewLeft = true;
                if (e.Key == Key.D) keyViewRight = true;
                if (e.Key == Key.S) keyViewDown = true;
            }
            else
            {
                //Ctrl-Z
                if (e.Key == Key.Z)
                {
                    if (control && !shift && !alt) image.UndoAction();
                    if (control && shift && !alt) image.RedoAction();
                }
            }
        }
        /// <summary>
        /// Flags are cleared whatever modifiers are held, so a key pressed plain and released with
        /// Ctrl down still stops the pan.
        /// </summary>
        public void KeyUp(KeyboardKeyEventArgs e)
        {
            if (e.Key == Key.W) keyViewUp = false;

            if (e.Key == Key.A) keyViewLeft = false;
            if (e.Key == Key.D) keyViewRight = false;
            if (e.Key == Key.S) keyViewDown = false;
        }
        /// <summary>
        /// A press during a stroke is ignored, so holding left and then pressing right neither
        /// restarts the stroke nor changes its colour. Buttons other than left and right never
        /// start a stroke.
        /// </summary>
        public void MouseDown(MouseButtonEventArgs e)
        {
            if (!toolWorking)
            {
                if (e.Button == MouseButton.Left || e.Button == MouseButton.Right)
                {
                    toolColor = e.Button == MouseButton.Left ? primaryColor : secondaryColor;
                    StartTool(e);
                }
            }
        }
        /// <summary>
        /// The stroke ends only once both buttons are up, so releasing one while the other is held
        /// keeps drawing.
        /// </summary>
        public void MouseUp(MouseButtonEventArgs e)
        {
            if (toolWorking)
            {
                if (e.Mouse.LeftButton == ButtonState.Released)
                {
                    if (e.Mouse.RightButton == ButtonState.Released)
                    {
                        EndTool(e);
                    }
                }
            }
        }

        public void MouseMove(MouseMoveEventArgs e)
        {
        }
        /// <summary>
        /// A wheel event with zero delta leaves the zoom unchanged.
        /// </summary>
        public void MouseWheel(MouseWheelEventArgs e)
        {
            if (e.DeltaPrecise > 0)
            {
                view.zoom *= 1d + VIEW_ZOOM_SPEED;
            }
            else if (e.DeltaPrecise < 0)
            {
                view.zoom *= 1d - VIEW_ZOOM_SPEED;
            }
        }
        #endregion

        #region Tools

        /// <summary>
        /// Resets the stroke state, records the press cell and applies the first action. Pencil,
        /// Brush and Rectangle apply a preview counted in numTemporaryActions, to be undone in
        /// EndTool. Bucket and Outliner apply their final action at once and count nothing.
        /// ColorPick reads the pixel under the cursor into the primary colour for left or the
        /// secondary colour for right.
        /// </summary>
        void StartTool(MouseButtonEventArgs e)
        {
            toolWorking = true;
            numTemporaryActions = 0;
            toolPositions = new List<Point>();
            temporaryActions = new List<Action>();
            toolPositions.Add(gridPos);

            switch (toolCurrent)
            {
                case Tools.Pencil:
                    image.PerformAction(new AcPixelSet(gridPos.X, gridPos.Y, toolColor));
                    numTemporaryActions++;
                    break;
                case Tools.Bucket:
                    image.PerformAction(new AcBucket(gridPos.X, gridPos.Y, toolColor));
                    break;
                case Tools.Brush:
                    // A zero-length line from the press cell to itself with width 4 gives a single
                    // brush dab as the first preview.
                    image.PerformAction(new AcPaintLine(gridPos, gridPos, 4, toolColor));
                    numTemporaryActions++;
                    break;
                case Tools.Rectangle:
                    image.PerformAction(new AcRectangle(gridPos.X, gridPos.Y, gridPos.X, gridPos.Y, toolColor));
                    numTemporaryActions++;
                    break;
                case Tools.ColorPick:
                    if (e.Button == MouseButton.Left) primaryColor = image.GetPixel(gridPos.X, gridPos.Y);
                    else secondaryColor = image.GetPixel(gridPos.X, gridPos.Y);
                    break;
                case Tools.Outliner:
                    image.PerformAction(new AcOutline(gridPos.X, gridPos.Y, toolColor, true));
                    break;
                case Tools.Line:
                    break;
                case Tools.Bezier:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Called from Update only when the grid cell changes, after the new cell has been
        /// appended. Pencil and Brush add a segment from the previous cell to the new one, and each
        /// segment is both counted and kept. Rectangle undoes its last preview and applies a new
        /// one from the press cell, so its count stays at 1.
        /// </summary>
        void UpdateTool(Point newPos)
        {
            toolPositions.Add(newPos);
            switch (toolCurrent)
            {
                case Tools.Pencil:
                    // toolPositions always holds the press cell plus the new one here, so index
                    // Count - 2 is valid.
                    AcDrawLine dl = new AcDrawLine(toolPositions[toolPositions.Count - 2].X, toolPositions[toolPositions.Count - 2].Y, toolPositions[toolPositions.Count - 1].X, toolPositions[toolPositions.Count - 1].Y, toolColor);
                    image.PerformAction(dl);
                    temporaryActions.Add(dl);
                    numTemporaryActions++;
                    break;
                case Tools.Brush:
                    AcPaintLine pl = new AcPaintLine(toolPositions[toolPositions.Count - 2], toolPositions[toolPositions.Count - 1], 4, toolColor);
                    image.PerformAction(pl);
                    temporaryActions.Add(pl);
                    numTemporaryActions++;
                    break;
                case Tools.Rectangle:
                    image.UndoAction();
                    image.PerformAction(new AcRectangle(toolPositions[0].X, toolPositions[0].Y, newPos.X, newPos.Y, toolColor));
                    break;
                case Tools.Outliner:
                    break;
                case Tools.Line:
                    break;
                case Tools.Bezier:
                    break;
                case Tools.Bucket:
                    break;
                case Tools.ColorPick:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Undoes exactly the previews counted since StartTool, then applies one combined action so
        /// that a single undo removes the whole stroke. Example: a Pencil press followed by moves
        /// through three new cells gives a count of 4 (one pixel and three lines). EndTool makes 4
        /// undos and then one AcPencilStroke built from the three lines.
        /// </summary>
        void EndTool(MouseButtonEventArgs e)
        {
            toolWorking = false;

            // Relies on the previews being the newest entries in the image's undo history; any
            // other action performed mid-stroke would be undone in their place.
            for (int i = 0; i < numTemporaryActions; i++)
            {
                image.UndoAction();
            }

            switch (toolCurrent)
            {
                case Tools.Pencil:
                    if (toolPositions.Count > 1)
                    {
                        List<AcDrawLine> l = new List<AcDrawLine>();
                        // The opening AcPixelSet preview is never added to temporaryActions, so
                        // only the line segments go into the stroke.
                        for (int i = 0; i < temporaryActions.Count; i++) if (temporaryActions[i] is AcDrawLine) l.Add((AcDrawLine)temporaryActions[i]);
                        image.PerformAction(new AcPencilStroke(l, toolColor));
                    }
                    else image.PerformAction(new AcPixelSet(toolPositions[0].X, toolPositions[0].Y, toolColor));
                    break;
                case Tools.Brush:

                    if (toolPositions.Count > 1)
                    {
                        List<AcPaintLine> l = new List<AcPaintLine>();
                        for (int i = 0; i < temporaryActions.Count; i++) if (temporaryActions[i] is AcPaintLine) l.Add((AcPaintLine)temporaryActions[i]);
                        image.PerformAction(new AcPaintStroke(l, toolColor));
                    }
                    else image.PerformAction(new AcPaintLine(toolPositions[0], toolPositions[0], 4, toolColor));
                    break;
                case Tools.Rectangle:

                    // The last recorded cell is the final corner; for a click without movement
                    // this is a one-cell rectangle.
                    image.PerformAction(new AcRectangle(toolPositions[0].X, toolPositions[0].Y, toolPositions[toolPositions.Count - 1].X, toolPositions[toolPositions.Count - 1].Y, toolColor));
                    break;
                case Tools.Outliner:
                    break;
                case Tools.Line:
                    break;
                case Tools.Bezier:
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Order matters: input state is read first, and the stroke update uses this frame's cell
        /// against last frame's. The Alt switch comes after, so it does not affect a stroke this
        /// frame. The view is panned before view.Update, and the "last" values are saved at the
        /// very end.
        /// </summary>
        public void Update()
        {
            mState = Mouse.GetCursorState();
            // The global cursor position is in screen coordinates; it becomes window client
            // coordinates and then image coordinates through the view.
            Point window_mousePos = window.PointToClient(new System.Drawing.Point(mState.X, mState.Y));
            mousePos = view.ToWorld(new Vector2(window_mousePos.X, window_mousePos.Y));
            // Tested on the unrounded position, so x = -0.5 is outside even though it lies next to
            // column 0.
            insideImage = (mousePos.X >= 0 && mousePos.Y >= 0 && mousePos.X < image.Width && mousePos.Y < image.Height);
            // Floor rather than a cast, so -0.5 maps to cell -1 instead of 0, keeping cells left
            // and above the image distinct from row and column 0.
            gridPos = new Point((int)Math.Floor(mousePos.X), (int)Math.Floor(mousePos.Y));

            #region Keys
            control = false; alt = false; shift = false;

            KeyboardState kState = Keyboard.GetState();
            if (kState.IsKeyDown(Key.LControl) || kState.IsKeyDown(Key.RControl)) control = true;
            if (kState.IsKeyDown(Key.LAlt) || kState.IsKeyDown(Key.RAlt)) alt = true;
            if (kState.IsKeyDown(Key.LShift) || kState.IsKeyDown(Key.RShift)) shift = true;
            #endregion

            #region Draw Actions
            if (toolWorking)
            {
                // A still mouse adds nothing, and a fast move that skips cells adds one segment
                // spanning the gap.
                if (gridPos != gridPosLast) UpdateTool(gridPos);
            }
            #endregion

            // Alt alone swaps to ColorPick and remembers the previous tool, but only between
            // strokes so a stroke in progress keeps its tool.
            if (!control && alt && !shift)
            {
                if (toolCurrent != Tools.ColorPick)
                {
                    if (!toolWorking)
                    {
                        colorPickReturnTool = toolCurrent;
                        toolCurrent = Tools.ColorPick;
                        StatusUpdate("Temp Color Pick");
                    }
                }
            }
            else
            {
                // The second check keeps a user-selected colour pick from being replaced; the
                // return tool is cleared once used, so it is never stale.
                if (toolCurrent == Tools.ColorPick && colorPickReturnTool != Tools.ColorPick)
                {
                    toolCurrent = colorPickReturnTool;
                    colorPickReturnTool = Tools.ColorPick;
                    StatusUpdate("End Temp Color Pick");
                }
            }

            ui.Update();

            // Dividing by zoom keeps the on-screen pan speed constant: at zoom 0.5 the target
            // moves 10 image pixels per frame. Only positionGoto changes here, and view.Update
            // moves the view toward it.
            if (keyViewRight) view.positionGoto.X += (float)(VIEW_SPEED / view.zoom);
            if (keyViewLeft) view.positionGoto.X -= (float)(VIEW_SPEED / view.zoom);
            if (keyViewUp) view.positionGoto.Y -= (float)(VIEW_SPEED / view.zoom);
            if (keyViewDown) view.positionGoto.Y += (float)(VIEW_SPEED / view.zoom);

            view.Update();

            mStateLast = mState;
            mousePosLast = new Vector2(mousePos.X, mousePos.Y);
            insideImageLast = insideImage;
            gridPosLast = new Point(gridPos.X, gridPos.Y);
        }

        /// <summary>
        /// The font viewport refresh runs before the view transform, and the image is then drawn at
        /// the origin at scale 1, so all zoom and pan come from the view.
        /// </summary>
        public void Draw()
        {
            QuickFont.QFont.ForceViewportRefresh();

            view.ApplyTransform();
            image.Draw(Vector2.Zero, 1, view);
        }
    }
}
