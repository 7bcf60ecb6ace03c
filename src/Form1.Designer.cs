namespace Pixelz
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.filePathLabel = new System.Windows.Forms.Label();
            this.openFileWindow = new System.Windows.Forms.OpenFileDialog();
            this.saveFileWindow = new System.Windows.Forms.SaveFileDialog();
            this.colorRedValueBox = new System.Windows.Forms.TextBox();
            this.colorGreenValueBox = new System.Windows.Forms.TextBox();
            this.colorBlueValueBox = new System.Windows.Forms.TextBox();
            this.colorRedLabel = new System.Windows.Forms.Label();
            this.colorGreenLabel = new System.Windows.Forms.Label();
            this.colorBlueLabel = new System.Windows.Forms.Label();
            this.colorApplyButton = new System.Windows.Forms.Button();
            this.colorRedLabel2 = new System.Windows.Forms.Label();
            this.colorGreenLabel2 = new System.Windows.Forms.Label();
            this.colorBlueLabel2 = new System.Windows.Forms.Label();
            this.colorApplyButton2 = new System.Windows.Forms.Button();
            this.saveAsButton = new System.Windows.Forms.Button();
            this.picturePropertiesButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // filePathLabel
            // 
            this.filePathLabel.Location = new System.Drawing.Point(12, 9);
            this.filePathLabel.Name = "filePathLabel";
            this.filePathLabel.Size = new System.Drawing.Size(276, 13);
            this.filePathLabel.TabIndex = 0;
            this.filePathLabel.Text = "No file opened";
            // 
            // openFileWindow
            // 
            this.openFileWindow.Filter = "PNG Image|*.png|JPEG Image|*.jpg";
            // 
            // saveFileWindow
            // 
            this.saveFileWindow.Filter = "PNG Image|*.png|JPEG Image|*.jpg";
            // 
            // colorRedValueBox
            // 
            this.colorRedValueBox.Location = new System.Drawing.Point(12, 35);
            this.colorRedValueBox.Name = "colorRedValueBox";
            this.colorRedValueBox.Size = new System.Drawing.Size(90, 20);
            this.colorRedValueBox.TabIndex = 1;
            this.colorRedValueBox.Text = "0";
            // 
            // colorGreenValueBox
            // 
            this.colorGreenValueBox.Location = new System.Drawing.Point(12, 61);
            this.colorGreenValueBox.Name = "colorGreenValueBox";
            this.colorGreenValueBox.Size = new System.Drawing.Size(90, 20);
            this.colorGreenValueBox.TabIndex = 2;
            this.colorGreenValueBox.Text = "0";
            // 
            // colorBlueValueBox
            // 
            this.colorBlueValueBox.Location = new System.Drawing.Point(12, 87);
            this.colorBlueValueBox.Name = "colorBlueValueBox";
            this.colorBlueValueBox.Size = new System.Drawing.Size(90, 20);
            this.colorBlueValueBox.TabIndex = 3;
            this.colorBlueValueBox.Text = "0";
            // 
            // colorRedLabel
            // 
            this.colorRedLabel.AutoSize = true;
            this.colorRedLabel.Location = new System.Drawing.Point(115, 38);
            this.colorRedLabel.Name = "colorRedLabel";
            this.colorRedLabel.Size = new System.Drawing.Size(39, 13);
            this.colorRedLabel.TabIndex = 4;
            this.colorRedLabel.Text = "Red: 0";
            // 
            // colorGreenLabel
            // 
            this.colorGreenLabel.AutoSize = true;
            this.colorGreenLabel.Location = new System.Drawing.Point(115, 64);
            this.colorGreenLabel.Name = "colorGreenLabel";
            this.colorGreenLabel.Size = new System.Drawing.Size(48, 13);
            this.colorGreenLabel.TabIndex = 5;
            this.colorGreenLabel.Text = "Green: 0";
            // 
            // colorBlueLabel
            // 
            this.colorBlueLabel.AutoSize = true;
            this.colorBlueLabel.Location = new System.Drawing.Point(115, 90);
            this.colorBlueLabel.Name = "colorBlueLabel";
            this.colorBlueLabel.Size = new System.Drawing.Size(40, 13);
            this.colorBlueLabel.TabIndex = 6;
            this.colorBlueLabel.Text = "Blue: 0";
            // 
            // colorApplyButton
            // 
            this.colorApplyButton.Location = new System.Drawing.Point(115, 113);
            this.colorApplyButton.Name = "colorApplyButton";
            this.colorApplyButton.Size = new System.Drawing.Size(84, 23);
            this.colorApplyButton.TabIndex = 7;
            this.colorApplyButton.Text = "Set Primary";
            this.colorApplyButton.UseVisualStyleBackColor = true;
            // 
            // colorRedLabel2
            // 
            this.colorRedLabel2.AutoSize = true;
            this.colorRedLabel2.Location = new System.Drawing.Point(205, 38);
            this.colorRedLabel2.Name = "colorRedLabel2";
            this.colorRedLabel2.Size = new System.Drawing.Size(51, 13);
            this.colorRedLabel2.TabIndex = 8;
            this.colorRedLabel2.Text = "Red: 255";
            // 
            // colorGreenLabel2
            // 
            this.colorGreenLabel2.AutoSize = true;
            this.colorGreenLabel2.Location = new System.Drawing.Point(205, 64);
            this.colorGreenLabel2.Name = "colorGreenLabel2";
            this.colorGreenLabel2.Size = new System.Drawing.Size(60, 13);
            this.colorGreenLabel2.TabIndex = 9;
            this.colorGreenLabel2.Text = "Green: 255";
            // 
            // colorBlueLabel2
            // 
            this.colorBlueLabel2.AutoSize = true;
            this.colorBlueLabel2.Location = new System.Drawing.Point(205, 90);
            this.colorBlueLabel2.Name = "colorBlueLabel2";
            this.colorBlueLabel2.Size = new System.Drawing.Size(52, 13);
            this.colorBlueLabel2.TabIndex = 10;
            this.colorBlueLabel2.Text = "Blue: 255";
            // 
            // colorApplyButton2
            // 
            this.colorApplyButton2.Location = new System.Drawing.Point(205, 113);
            this.colorApplyButton2.Name = "colorApplyButton2";
            this.colorApplyButton2.Size = new System.Drawing.Size(84, 23);
            this.colorApplyButton2.TabIndex = 11;
            this.colorApplyButton2.Text = "Set Secondary";
            this.colorApplyButton2.UseVisualStyleBackColor = true;
            // 
            // saveAsButton
            // 
            this.saveAsButton.Location = new System.Drawing.Point(12, 150);
            this.saveAsButton.Name = "saveAsButton";
            this.saveAsButton.Size = new System.Drawing.Size(127, 23);
            this.saveAsButton.TabIndex = 12;
            this.saveAsButton.Text = "Save As...";
            this.saveAsButton.UseVisualStyleBackColor = true;
            this.saveAsButton.Click += new System.EventHandler(this.saveAsButton_Click);
            // 
            // picturePropertiesButton
            // 
            this.picturePropertiesButton.Location = new System.Drawing.Point(157, 150);
            this.picturePropertiesButton.Name = "picturePropertiesButton";
            this.picturePropertiesButton.Size = new System.Drawing.Size(132, 23);
            this.picturePropertiesButton.TabIndex = 13;
            this.picturePropertiesButton.Text = "Picture Properties...";
            this.picturePropertiesButton.UseVisualStyleBackColor = true;
            this.picturePropertiesButton.Click += new System.EventHandler(this.picturePropertiesButton_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 190);
            this.ControlBox = false;
            this.Controls.Add(this.filePathLabel);
            this.Controls.Add(this.colorRedValueBox);
            this.Controls.Add(this.colorGreenValueBox);
            this.Controls.Add(this.colorBlueValueBox);
            this.Controls.Add(this.colorRedLabel);
            this.Controls.Add(this.colorGreenLabel);
            this.Controls.Add(this.colorBlueLabel);
            this.Controls.Add(this.colorApplyButton);
            this.Controls.Add(this.colorRedLabel2);
            this.Controls.Add(this.colorGreenLabel2);
            this.Controls.Add(this.colorBlueLabel2);
            this.Controls.Add(this.colorApplyButton2);
            this.Controls.Add(this.saveAsButton);
            this.Controls.Add(this.picturePropertiesButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Location = new System.Drawing.Point(820, 0);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Pixelz";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Label filePathLabel;
        public System.Windows.Forms.OpenFileDialog openFileWindow;
        public System.Windows.Forms.SaveFileDialog saveFileWindow;
        public System.Windows.Forms.TextBox colorRedValueBox;
        public System.Windows.Forms.TextBox colorGreenValueBox;
        public System.Windows.Forms.TextBox colorBlueValueBox;
        public System.Windows.Forms.Label colorRedLabel;
        public System.Windows.Forms.Label colorGreenLabel;
        public System.Windows.Forms.Label colorBlueLabel;
        public System.Windows.Forms.Button colorApplyButton;
        public System.Windows.Forms.Label colorRedLabel2;
        public System.Windows.Forms.Label colorGreenLabel2;
        public System.Windows.Forms.Label colorBlueLabel2;
        public System.Windows.Forms.Button colorApplyButton2;
        private System.Windows.Forms.Button saveAsButton;
        private System.Windows.Forms.Button picturePropertiesButton;
    }
}
