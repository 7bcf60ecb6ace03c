/*
 * Builds the editor's Gwen interface around an Editor instance and keeps it in step with that
 * instance. It holds a status bar with primary and secondary colour swatches and a debug check
 * box, and a menu strip whose items call the editor or handlers here. A tool window of toggle
 * buttons sets editor.toolCurrent, and a palette window of colour swatches sets the editor's
 * primary colour on left click and its secondary colour on right click. SetPalette can rebuild the
 * palette from an image, and Update copies the editor's colours back into the status bar swatches
 * each time it is called.
 */
namespace Pixelz
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using OpenTK;
    using OpenTK.Graphics;
    using OpenTK.Graphics.OpenGL;
    using Gwen;
    using Gwen.Control;
    using Gwen.CommonDialog;
    using Gwen.Platform.Neutral;
    using Gwen.ControlInternal;
    using QuickFont;
    using System.Windows.Forms;
    using Gwen.DragDrop;


    class NewEditorUI : DockBase
    {
        Editor editor;

        //menu
        private LabeledCheckBox debugCheck;
        public Gwen.Control.StatusBar statusBar;
        Gwen.Control.MenuStrip menuStrip;


        DockBase center;
        /// <summary>
        /// Status-bar swatches that mirror editor.primaryColor and editor.secondaryColor; Update
        /// copies the editor values into them.
        /// </summary>
        ColorDisplay primColor, secColor;
        WindowControl toolWindow, paletteWindow;
        public NewEditorUI(Editor editor, ControlBase parent)
            : base(parent)
        {
            this.editor = editor;
            Dock = Pos.Fill;
            // The container itself takes no mouse input; its child controls still do.
            MouseInputEnabled = false;

            debugCheck = new LabeledCheckBox(this);
            debugCheck.Text = "Debug";
            debugCheck.IsChecked = false;
            primColor = new ColorDisplay(this);
            primColor.Color = editor.primaryColor;
            primColor.Margin = new Margin(5, 0, 5, 0);
            secColor = new ColorDisplay(this);
            secColor.Color = editor.secondaryColor;
            secColor.Margin = new Margin(5, 0, 5, 0);

            statusBar = new Gwen.Control.StatusBar(this);
            statusBar.Dock = Pos.Bottom;
            statusBar.AddControl(secColor, true);
            statusBar.AddControl(primColor, true);
            statusBar.AddControl(debugCheck, true);

            menuStrip = new Gwen.Control.MenuStrip(this);
            menuStrip.Dock = Pos.Top;
            Gwen.Control.MenuItem fileMenuItem = menuStrip.AddItem("File");
            fileMenuItem.Clicked += FileMenu_Clicked;
            Gwen.Control.MenuItem subitem = fileMenuItem.Menu.AddItem("Open...");
            subitem.Pressed += Open_Pressed;
            subitem = fileMenuItem.Menu.AddItem("Save");
            subitem.Pressed += Save_Pressed;
            subitem = fileMenuItem.Menu.AddItem("Save As");
            subitem.Pressed += SaveAs_Pressed;
            subitem = fileMenuItem.Menu.AddItem("New");
            subitem.Pressed += New_Pressed;
            fileMenuItem.Menu.AddDivider();
            subitem = fileMenuItem.Menu.AddItem("Load Palette");
            subitem.Pressed += LoadPalette_Pressed;
            subitem = fileMenuItem.Menu.AddItem("Save Palette");
            subitem.Pressed += SavePalette_Pressed;
            fileMenuItem.Menu.AddDivider();
            // Preferences appears in both the File and the Window menus and goes to the same
            // handler.
            subitem = fileMenuItem.Menu.AddItem("Preferences");
            subitem.Pressed += PreferencesWindow_Pressed;

            Gwen.Control.MenuItem imageMenuItem = menuStrip.AddItem("Image");
            subitem = imageMenuItem.Menu.AddItem("Resize");
            subitem.Pressed += Resize_Pressed;
            subitem = imageMenuItem.Menu.AddItem("Properties");
            subitem.Pressed += Properties_Pressed;
            Gwen.Control.MenuItem selectionMenuItem = menuStrip.AddItem("Selection");
            subitem = selectionMenuItem.Menu.AddItem("Deselect");
            subitem.Pressed += Deselect_Pressed;
            subitem = selectionMenuItem.Menu.AddItem("Select All");
            subitem.Pressed += SelectAll_Pressed;
            Gwen.Control.MenuItem windowMenuItem = menuStrip.AddItem("Window");
            subitem = windowMenuItem.Menu.AddItem("Palette");
            subitem.Pressed += PaletteWindow_Pressed;
            subitem = windowMenuItem.Menu.AddItem("Animation");
            subitem.Pressed += AnimationWindow_Pressed;
            subitem = windowMenuItem.Menu.AddItem("Preferences");
            subitem.Pressed += PreferencesWindow_Pressed;
            

            // center fills the space the status bar and menu strip leave and hosts the tool and
            // palette windows; like this control, it takes no mouse or keyboard input itself.
            center = new DockBase(this);
            center.Dock = Pos.Fill;
            center.MouseInputEnabled = false;
            center.KeyboardInputEnabled = false;
            AddChild(center);



            // The tool window has no title and cannot be closed; its width is fixed at 40 once it
            // is docked left below.
            toolWindow = new WindowControl(center, "", false);
            toolWindow.IsClosable = false;
            toolWindow.MinimumSize = new System.Drawing.Point(34, 60);
            // Each tool button is a 24-pixel square at x = 2 and y = 2 + 29 * position, so the
            // fourth (position 3) sits at y = 89. The Tools value stored in UserData is what
            // ToolButton_Clicked reads back.
            int toolButtonSize = 24;
            int toolButtonsGap = 5;
            int toolButtonOffset = 2;
            int toolButtonPosition = 0;

            Gwen.Control.Button toolButton0 = new Gwen.Control.Button(toolWindow);
            toolButton0.SetImage("Content/Sprites/Tools/Pencil.png", true);
            toolButton0.UserData = Tools.Pencil;
            toolButton0.IsToggle = true;
            toolButton0.SetSize(toolButtonSize, toolButtonSize);
            toolButton0.SetPosition(toolButtonOffset, toolButtonOffset + (toolButtonsGap + toolButtonSize) * toolButtonPosition);
            toolButton0.Clicked += ToolButton_Clicked;
            // Pencil starts toggled on and the others start off; ToolButton_Clicked then keeps
            // only the clicked tool's button on.
            toolButton0.ToggleState = true;
            toolButtonPosition++;

            Gwen.Control.Button toolButton1 = new Gwen.Control.Button(toolWindow);
            toolButton1.SetImage("Content/Sprites/Tools/Bucket.png", true);
            toolButton1.UserData = Tools.Bucket;
            toolButton1.IsToggle = true;
            toolButton1.SetSize(toolButtonSize, toolButtonSize);
            toolButton1.SetPosition(toolButtonOffset, toolButtonOffset + (toolButtonsGap + toolButtonSize) * toolButtonPosition);
            toolButton1.Clicked += ToolButton_Clicked;
            toolButtonPosition++;

            Gwen.Control.Button toolButton2 = new Gwen.Control.Button(toolWindow);
            toolButton2.SetImage("Content/Sprites/Tools/Brush.png", true);
            toolButton2.UserData = Tools.Brush;
            toolButton2.IsToggle = true;
            toolButton2.SetSize(toolButtonSize, toolButtonSize);
            toolButton2.SetPosition(toolButtonOffset, toolButtonOffset + (toolButtonsGap + toolButtonSize) * toolButtonPosition);
            toolButton2.Clicked += ToolButton_Clicked;
            toolButtonPosition++;

            Gwen.Control.Button toolButton3 = new Gwen.Control.Button(toolWindow);
            toolButton3.SetImage("Content/Sprites/Tools/Rectangle.png", true);
            toolButton3.UserData = Tools.Rectangle;
            toolButton3.IsToggle = true;
            toolButton3.SetSize(toolButtonSize, toolButtonSize);
            toolButton3.SetPosition(toolButtonOffset, toolButtonOffset + (toolButtonsGap + toolButtonSize) * toolButtonPosition);
            toolButton3.Clicked += ToolButton_Clicked;
            toolButtonPosition++;

            Gwen.Control.Button toolButton4 = new Gwen.Control.Button(toolWindow);
            toolButton4.SetImage("Content/Sprites/Tools/SelectBox.png", true);
            toolButton4.UserData = Tools.SelectBox;
            toolButton4.IsToggle = true;
            toolButton4.SetSize(toolButtonSize, toolButtonSize);
            toolButton4.SetPosition(toolButtonOffset, toolButtonOffset + (toolButtonsGap + toolButtonSize) * toolButtonPosition);
            toolButton4.Clicked += ToolButton_Clicked;
            toolButtonPosition++;

            Gwen.Control.Button toolButton5 = new Gwen.Control.Button(toolWindow);
            toolButton5.SetImage("Content/Sprites/Tools/ColorPick.png", true);
            toolButton5.UserData = Tools.ColorPick;
            toolButton5.IsToggle = true;
            toolButton5.SetSize(toolButtonSize, toolButtonSize);
            toolButton5.SetPosition(toolButtonOffset, toolButtonOffset + (toolButtonsGap + toolButtonSize) * toolButtonPosition);
            toolButton5.Clicked += ToolButton_Clicked;
            toolButtonPosition++;

            Gwen.Control.Button toolButton6 = new Gwen.Control.Button(toolWindow);
            toolButton6.SetImage("Content/Sprites/Tools/Outliner.png", true);
            toolButton6.UserData = Tools.Outliner;
            toolButton6.IsToggle = true;
            toolButton6.SetSize(toolButtonSize, toolButtonSize);
            toolButton6.SetPosition(toolButtonOffset, toolButtonOffset + (toolButtonsGap + toolButtonSize) * toolButtonPosition);
            toolButton6.Clicked += ToolButton_Clicked;
            toolButtonPosition++;

            toolWindow.Dock = Pos.Left;
            toolWindow.Width = 40;

            paletteWindow = new WindowControl(center, "Palette", false);
            // Closing only hides the palette window because DeleteOnClose is false, so the Window
            // > Palette item can show it again and the palette handlers can keep using it.
            paletteWindow.IsClosable = true;
            paletteWindow.DeleteOnClose = false;
            paletteWindow.SetSize(200, 200);
            paletteWindow.Position(Pos.Right, 0, 0);




            // The scroll control is the first child added to paletteWindow; the click handlers and
            // SetPalette reach the swatches through paletteWindow.Children[0].
            ScrollControl paletteHolder = new ScrollControl(paletteWindow);
            paletteHolder.Dock = Pos.Fill;

            // Swatches are 20-pixel squares on a 25-pixel pitch with a 5-pixel margin, 8 per row:
            // swatch i goes to column i % 8 and row i / 8, so i = 10 lands at (55, 30).
            int lineLength = 0;
            int linesDone = 0;
            int lineMax = 8;
            int totalLines = 32;

            for (int i = 0; i < 256; i++)
            {
                MyColorButton button = new MyColorButton(paletteHolder);
                button.SetBounds(new System.Drawing.Rectangle(5 + 25 * lineLength, 5 + 25 * linesDone, 20, 20));
                button.Color = Util.HSVToColor(i, 1, 0.8f);
                button.ClickedLeft += ColorButton_ClickedLeft;
                button.ClickedRight += ColorButton_ClickedRight;
                lineLength++;
                if (lineLength >= lineMax)
                {
                    lineLength = 0;
                    linesDone++;
                    if (linesDone >= totalLines)
                    {
                        // 256 swatches at 8 per row fill exactly 32 rows, so this return fires on
                        // the final swatch, when the loop would end anyway. Because it leaves the
                        // constructor, any code placed after the loop would never run.
                        return;
                    }
                }
            }

            
                
        }
        /// <summary>
        /// Left click sets the primary colour, then every swatch in the holder is re-toggled: on if
        /// its colour equals the primary or the secondary colour, off otherwise. Because the match
        /// is by colour, duplicate swatches light up together and both current colours stay marked.
        /// </summary>
        private void ColorButton_ClickedLeft(ControlBase control)
        {
            MyColorButton colorButton = (MyColorButton)control;
            editor.primaryColor = colorButton.Color;
            for (int i = 0; i < paletteWindow.Children[0].Children.Count; i++)
            {
                if (paletteWindow.Children[0].Children[i] is MyColorButton)
                {
                    MyColorButton c = (MyColorButton)paletteWindow.Children[0].Children[i];
                    if (c.Color == editor.primaryColor || c.Color == editor.secondaryColor)
                    {
                        c.Toggle(true);
                    }
                    else
                    {
                        c.Toggle(false);
                    }
                }
            }
        }
        /// <summary>
        /// Same as the left-click handler but for the secondary colour; both rebuild the highlight
        /// from the two editor colours rather than from the clicked swatch alone.
        /// </summary>
        private void ColorButton_ClickedRight(ControlBase control)
        {
            MyColorButton colorButton = (MyColorButton)control;
            editor.secondaryColor = colorButton.Color;
            for (int i = 0; i < paletteWindow.Children[0].Children.Count; i++)
            {
                if (paletteWindow.Children[0].Children[i] is MyColorButton)
                {
                    MyColorButton c = (MyColorButton)paletteWindow.Children[0].Children[i];
                    if (c.Color == editor.primaryColor || c.Color == editor.secondaryColor)
                    {
                        c.Toggle(true);
                    }
                    else
                    {
                        c.Toggle(false);
                    }
                }
            }
        }
        private void ToolButton_Clicked(ControlBase control)
        {
            // The cast requires every control wired to this handler to carry a Tools value in
            // UserData.
            Tools t = (Tools)control.UserData;
            editor.toolCurrent = t;
            // Buttons are matched by Tools value, so the clicked button is set on even if its own
            // toggle just turned it off, and every other button is set off, which gives
            // radio-button behaviour.
            for (int i = 0; i < toolWindow.Children.Count; i++)
            {
                if (toolWindow.Children[i] is Gwen.Control.Button)
                {
                    Gwen.Control.Button button = (Gwen.Control.Button)toolWindow.Children[i];
                    if (button.UserData is Tools && (Tools)button.UserData == t)
                    {
                        button.ToggleState = true;
                    }
                    else
                    {
                        button.ToggleState = false;
                    }
                }
            }
        }
        private void FileMenu_Clicked(ControlBase control)
        {
            menuStrip.Children[0].Children[0].SetToolTipText("Hello World");
        }
        private void Open_Pressed(ControlBase control)
        {
            // The editor action runs before the menu is closed.
            editor.Open();
            control.CloseMenus();
        }
        private void Save_Pressed(ControlBase control)
        {
            editor.Save();
            control.CloseMenus();
        }
        private void SaveAs_Pressed(ControlBase control)
        {
            editor.SaveAs(true);
            menuStrip.CloseMenus();
        }
        private void New_Pressed(ControlBase control)
        {
            control.CloseMenus();
        }
        private void LoadPalette_Pressed(ControlBase control)
        {
            System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
            fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            fileDialog.Title = "Select Pallette File...";
            // Image files are listed first; PNG, JPEG and GIF files can be read by the Bitmap
            // constructor in SetPalette.
            fileDialog.Filter = "Image Files (*.png, *.jpg, *.gif)|*.png;*.jpg;*.jpeg;*.gif;|All Files (*.*)|*.*;";
            fileDialog.CheckFileExists = true;
            fileDialog.Multiselect = false;
            // ShowDialog blocks until the dialog closes; cancelling it leaves the palette
            // unchanged.
            System.Windows.Forms.DialogResult dialogResult = fileDialog.ShowDialog();

            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // A file that is not a readable image is reported, and the palette kept.
                try
                {
                    SetPalette(fileDialog.FileName);
                }
                catch (Exception)
                {
                    Editor.StatusUpdate("Could not load palette " + fileDialog.FileName, StatusType.Error);
                }
            }
        }
        /// <summary>
        /// Rebuilds the palette from every distinct pixel colour of an image, scanned row by row.
        /// </summary>
        public void SetPalette(string filename)
        {
            // The file is read as-is; an unreadable path or image throws out of this method, and
            // the bitmap is disposed once its colours are read.
            Bitmap paletteMap = new Bitmap(filename);
            List<Color> colors = new List<Color>();
            // A fully transparent colour always comes first, so it becomes swatch 0, and an image
            // pixel equal to it is skipped as a duplicate. Contains scans the list, so the cost
            // grows with pixels times distinct colours: a 16x16 image with 40 colours makes 256
            // scans of up to 41 entries.
            colors.Add(Color.FromArgb(0, 0, 0, 0));
            for (int y = 0; y < paletteMap.Height; y++)
            {
                for (int x = 0; x < paletteMap.Width; x++)
                {
                    Color c = paletteMap.GetPixel(x, y);
                    if (!colors.Contains(c))
                        colors.Add(c);
                }
            }
            paletteMap.Dispose();
            // The old swatches are removed before new ones are made in the same holder, so the
            // layout restarts at the top-left.
            paletteWindow.Children[0].Children.Clear();
            int lineLength = 0;
            int linesDone = 0;
            int lineMax = 8;
            int totalLines = 32;
            // Same 8-per-row layout as the constructor, but rows are not capped here: 300 colours
            // give 37 full rows plus 4 swatches in a 38th, reached by scrolling.
            for (int i = 0; i < colors.Count; i++)
            {
                MyColorButton button = new MyColorButton(paletteWindow.Children[0]);
                button.SetBounds(new System.Drawing.Rectangle(5 + 25 * lineLength, 5 + 25 * linesDone, 20, 20));
                button.Color = colors[i];
                button.ClickedLeft += ColorButton_ClickedLeft;
                button.ClickedRight += ColorButton_ClickedRight;
                lineLength++;
                if (lineLength >= lineMax)
                {
                    lineLength = 0;
                    linesDone++;
                }
            }


        }
        private void SavePalette_Pressed(ControlBase control)
        {

        }

        private void Resize_Pressed(ControlBase control)
        { }
        private void Properties_Pressed(ControlBase control)
        { }
        private void Deselect_Pressed(ControlBase control)
        { }
        private void SelectAll_Pressed(ControlBase control)
        { }

        private void PaletteWindow_Pressed(ControlBase control)
        {
            // Show brings back a palette window hidden by its close button.
            paletteWindow.Show();
        }
        private void AnimationWindow_Pressed(ControlBase control)
        { }
        private void PreferencesWindow_Pressed(ControlBase control)
        { }
        /// <summary>
        /// Copies the editor's colours into the status-bar swatches, assigning only when they
        /// differ, so colours changed elsewhere in the editor appear after the next call.
        /// </summary>
        public void Update()
        {
            if (primColor.Color != editor.primaryColor)
            {
                primColor.Color = editor.primaryColor;
            }
            if (secColor.Color != editor.secondaryColor)
            {
                secColor.Color = editor.secondaryColor;
            }
        }
    }
}
