/*
 * Connects the Windows Forms window to the drawing state. LoadContent creates the main form and
 * the picture-properties form and wires the file dialogs and the two apply buttons to static
 * handlers; it must run before anything else touches form. Update copies the primary and secondary
 * color channels from DrawHandler into the form's labels. The apply handlers go the other way,
 * parsing text boxes into DrawHandler's colors. Opening a file replaces the picture through
 * DrawHandler.SetPicture, and saving hands the chosen path to DrawHandler.SaveTo.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.IO;

namespace Pixelz
{
    class FormControl
    {
        /// <summary>
        /// Created in LoadContent; every other member dereferences it, so calling them earlier
        /// throws a NullReferenceException.
        /// </summary>
        public static Form1 form;
        public static PicPropForm propForm;

        public static void LoadContent()
        {
            // Passes Global.game, which Global.Link sets.
            form = new Form1(Global.game);
            form.ShowInTaskbar = false;
            form.Show();

            // FileOk fires only when the user confirms a file, so these handlers never see a
            // cancelled dialog.
            form.saveFileWindow.FileOk += new System.ComponentModel.CancelEventHandler(saveFileWindow_FileOk);
            form.openFileWindow.FileOk += new System.ComponentModel.CancelEventHandler(openFileWindow_FileOk);
            form.colorApplyButton.Click += new EventHandler(colorApplyButton_Click);
            form.colorApplyButton2.Click += new EventHandler(colorApplyButton2_Click);

            // The properties form is created but not shown; OpenPictureProperties shows it on
            // demand.
            propForm = new PicPropForm();
            propForm.ShowInTaskbar = false;
        }

        public static void Update()
        {
            // Labels mirror the colors as stored, so a value changed anywhere shows up on the next
            // Update.
            form.colorRedLabel.Text = "Red: " + DrawHandler.colorPrimary.R.ToString();
            form.colorGreenLabel.Text = "Green: " + DrawHandler.colorPrimary.G.ToString();
            form.colorBlueLabel.Text = "Blue: " + DrawHandler.colorPrimary.B.ToString();

            form.colorRedLabel2.Text = "Red: " + DrawHandler.colorSecondary.R.ToString();
            form.colorGreenLabel2.Text = "Green: " + DrawHandler.colorSecondary.G.ToString();
            form.colorBlueLabel2.Text = "Blue: " + DrawHandler.colorSecondary.B.ToString();
        }

        static void openFileWindow_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // ToLower makes the check case-insensitive, so "Photo.PNG" is accepted; any other
            // extension is ignored with no message and the picture stays as it was.
            string ext = Path.GetExtension(form.openFileWindow.FileName).ToLower();
            if (ext == ".png" || ext == ".jpeg" || ext == ".jpg")
            {
                form.filePathLabel.Text = form.openFileWindow.FileName;

                // Texture2D.FromFile reads the file into a texture on the shared graphics device
                // before DrawHandler receives it.
                DrawHandler.SetPicture(Texture2D.FromFile(Global.graphics, form.openFileWindow.FileName));
            }
        }

        static void saveFileWindow_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The chosen path goes straight to DrawHandler.SaveTo with no extension check here.
            DrawHandler.SaveTo(form.saveFileWindow.FileName);
        }

        static void colorApplyButton_Click(object sender, EventArgs e)
        {
            // Each channel starts at 0, so a box whose text fails int.Parse leaves that channel at
            // 0; for example "abc" gives 0, "300" clamps to 255 and "-5" to 0.
            byte R = 0, G = 0, B = 0;

            try
            {
                R = (byte)MathHelper.Clamp(int.Parse(form.colorRedValueBox.Text), 0, 255);
            }
            catch { }
            
            try
            {
                G = (byte)MathHelper.Clamp(int.Parse(form.colorGreenValueBox.Text), 0, 255);
            }
            catch { }
            
            try
            {
                B = (byte)MathHelper.Clamp(int.Parse(form.colorBlueValueBox.Text), 0, 255);
            }
            catch { }

            // The Color is built only after all three channels are parsed, so a partly invalid
            // entry still applies with the bad channels at 0.
            DrawHandler.colorPrimary = new Color(R, G, B);

            // Writing the stored values back shows the user what was actually applied, e.g. "300"
            // becomes "255".
            form.colorRedValueBox.Text = DrawHandler.colorPrimary.R.ToString();
            form.colorGreenValueBox.Text = DrawHandler.colorPrimary.G.ToString();
            form.colorBlueValueBox.Text = DrawHandler.colorPrimary.B.ToString();
        }

        static void colorApplyButton2_Click(object sender, EventArgs e)
        {
            // Same parse-and-clamp steps as colorApplyButton_Click, reading the same three value
            // boxes, with the result stored as the secondary color.
            byte R = 0, G = 0, B = 0;

            try
            {
                R = (byte)MathHelper.Clamp(int.Parse(form.colorRedValueBox.Text), 0, 255);
            }
            catch { }

            try
            {
                G = (byte)MathHelper.Clamp(int.Parse(form.colorGreenValueBox.Text), 0, 255);
            }
            catch { }

            try
            {
                B = (byte)MathHelper.Clamp(int.Parse(form.colorBlueValueBox.Text), 0, 255);
            }
            catch { }

            DrawHandler.colorSecondary = new Color(R, G, B);

            // The value boxes are then rewritten from the secondary color.
            form.colorRedValueBox.Text = DrawHandler.colorSecondary.R.ToString();
            form.colorGreenValueBox.Text = DrawHandler.colorSecondary.G.ToString();
            form.colorBlueValueBox.Text = DrawHandler.colorSecondary.B.ToString();
        }

        public static void OpenPictureProperties()
        {
            // Shows the form created in LoadContent; Show is modeless, so the game keeps running
            // while it is open.
            propForm.Show();
        }
    }
}
