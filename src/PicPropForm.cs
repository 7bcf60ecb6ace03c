using System;
using System.Windows.Forms;

namespace Pixelz
{
    public partial class PicPropForm : Form
    {
        public PicPropForm()
        {
            InitializeComponent();
            WidthBox.Text = DrawHandler.Width.ToString();
            HeightBox.Text = DrawHandler.Height.ToString();
            CellHeightBox.Text = DrawHandler.cellHeight.ToString();
            CellWidthBox.Text = DrawHandler.cellWidth.ToString();
        }

        /// <summary>
        /// Accept applies the values and hides the form; the form is not closed, so it can be shown
        /// again.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            ApplyChanges();
            this.Hide();
        }

        public void ApplyChanges()
        {
            // int.Parse throws on empty or non-numeric text. The picture is resized before the
            // cell sizes are set, so a bad cell value leaves the new picture size with the old
            // cells.
            DrawHandler.ResizePicture(int.Parse(WidthBox.Text), int.Parse(HeightBox.Text));
            DrawHandler.cellWidth = int.Parse(CellWidthBox.Text);
            DrawHandler.cellHeight = int.Parse(CellHeightBox.Text);
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// The form is reused after Hide, so the boxes are refreshed from current values each time
        /// it is shown.
        /// </summary>
        private void PicPropForm_Shown(object sender, EventArgs e)
        {
            CellWidthBox.Text = DrawHandler.cellWidth.ToString();
            CellHeightBox.Text = DrawHandler.cellHeight.ToString();
            WidthBox.Text = DrawHandler.Width.ToString();
            HeightBox.Text = DrawHandler.Height.ToString();
        }
    }
}
