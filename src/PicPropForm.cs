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
        /// again. With a value that is not applied the form stays open.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (ApplyChanges()) this.Hide();
        }

        public bool ApplyChanges()
        {
            // Nothing is applied unless all four boxes hold whole numbers above zero, so an empty,
            // non-numeric or zero box leaves the picture and its cells as they were.
            int width, height, cellWidth, cellHeight;
            if (!int.TryParse(WidthBox.Text, out width) || !int.TryParse(HeightBox.Text, out height) ||
                !int.TryParse(CellWidthBox.Text, out cellWidth) || !int.TryParse(CellHeightBox.Text, out cellHeight) ||
                width <= 0 || height <= 0 || cellWidth <= 0 || cellHeight <= 0)
                return false;
            DrawHandler.ResizePicture(width, height);
            DrawHandler.cellWidth = cellWidth;
            DrawHandler.cellHeight = cellHeight;
            return true;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// The form is reused after Hide, so the boxes are refreshed from current values each time
        /// it is shown or hidden.
        /// </summary>
        private void PicPropForm_VisibleChanged(object sender, EventArgs e)
        {
            CellWidthBox.Text = DrawHandler.cellWidth.ToString();
            CellHeightBox.Text = DrawHandler.cellHeight.ToString();
            WidthBox.Text = DrawHandler.Width.ToString();
            HeightBox.Text = DrawHandler.Height.ToString();
        }
    }
}
