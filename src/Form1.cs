using System;
using System.Windows.Forms;

namespace Pixelz
{
    /// <summary>
    /// Side window beside the editor: the opened file's path, the colour boxes with their apply
    /// buttons, and the file dialogs; FormControl wires the dialogs and the apply buttons.
    /// </summary>
    public partial class Form1 : Form
    {
        public Form1(Game1 game)
        {
            InitializeComponent();
        }

        private void saveAsButton_Click(object sender, EventArgs e)
        {
            saveFileWindow.ShowDialog();
        }

        private void picturePropertiesButton_Click(object sender, EventArgs e)
        {
            FormControl.OpenPictureProperties();
        }
    }
}
