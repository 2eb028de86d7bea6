namespace com.ZenleTo.ESLScore
{
    partial class ExportStandingsToSpreadsheetForm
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
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.directoryLabel = new System.Windows.Forms.Label();
            this.filenameLabel = new System.Windows.Forms.Label();
            this.exportDirectory = new System.Windows.Forms.TextBox();
            this.exportFilename = new System.Windows.Forms.TextBox();
            this.BrowseButton = new System.Windows.Forms.Button();
            this.spreadsheetFormatGroupBox = new System.Windows.Forms.GroupBox();
            this.cbESL = new System.Windows.Forms.CheckBox();
            this.cbALES = new System.Windows.Forms.CheckBox();
            this.cbAMA = new System.Windows.Forms.CheckBox();
            this.spreadsheetFormatGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(635, 123);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(150, 44);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(635, 183);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(150, 44);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // directoryLabel
            // 
            this.directoryLabel.AutoSize = true;
            this.directoryLabel.Location = new System.Drawing.Point(34, 128);
            this.directoryLabel.Name = "directoryLabel";
            this.directoryLabel.Size = new System.Drawing.Size(104, 25);
            this.directoryLabel.TabIndex = 2;
            this.directoryLabel.Text = "Directory:";
            // 
            // filenameLabel
            // 
            this.filenameLabel.AutoSize = true;
            this.filenameLabel.Location = new System.Drawing.Point(34, 177);
            this.filenameLabel.Name = "filenameLabel";
            this.filenameLabel.Size = new System.Drawing.Size(74, 25);
            this.filenameLabel.TabIndex = 3;
            this.filenameLabel.Text = "Name:";
            // 
            // exportDirectory
            // 
            this.exportDirectory.Location = new System.Drawing.Point(145, 128);
            this.exportDirectory.Name = "exportDirectory";
            this.exportDirectory.Size = new System.Drawing.Size(309, 31);
            this.exportDirectory.TabIndex = 4;
            // 
            // exportFilename
            // 
            this.exportFilename.Location = new System.Drawing.Point(145, 177);
            this.exportFilename.Name = "exportFilename";
            this.exportFilename.Size = new System.Drawing.Size(454, 31);
            this.exportFilename.TabIndex = 5;
            // 
            // BrowseButton
            // 
            this.BrowseButton.Location = new System.Drawing.Point(503, 121);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new System.Drawing.Size(96, 44);
            this.BrowseButton.TabIndex = 6;
            this.BrowseButton.Text = "Browse";
            this.BrowseButton.UseVisualStyleBackColor = true;
            this.BrowseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // spreadsheetFormatGroupBox
            // 
            this.spreadsheetFormatGroupBox.Controls.Add(this.cbAMA);
            this.spreadsheetFormatGroupBox.Controls.Add(this.cbESL);
            this.spreadsheetFormatGroupBox.Controls.Add(this.cbALES);
            this.spreadsheetFormatGroupBox.Location = new System.Drawing.Point(49, 22);
            this.spreadsheetFormatGroupBox.Name = "spreadsheetFormatGroupBox";
            this.spreadsheetFormatGroupBox.Size = new System.Drawing.Size(616, 79);
            this.spreadsheetFormatGroupBox.TabIndex = 9;
            this.spreadsheetFormatGroupBox.TabStop = false;
            this.spreadsheetFormatGroupBox.Text = "Spreadsheet Format";
            // 
            // cbESL
            // 
            this.cbESL.AutoSize = true;
            this.cbESL.Location = new System.Drawing.Point(194, 40);
            this.cbESL.Name = "cbESL";
            this.cbESL.Size = new System.Drawing.Size(263, 29);
            this.cbESL.TabIndex = 1;
            this.cbESL.Text = "Eastern Soaring League";
            this.cbESL.UseVisualStyleBackColor = true;
            this.cbESL.CheckedChanged += new System.EventHandler(this.cbESL_CheckedChanged);
            // 
            // cbALES
            // 
            this.cbALES.AutoSize = true;
            this.cbALES.Location = new System.Drawing.Point(25, 40);
            this.cbALES.Name = "cbALES";
            this.cbALES.Size = new System.Drawing.Size(163, 29);
            this.cbALES.TabIndex = 0;
            this.cbALES.Text = "ALES League";
            this.cbALES.UseVisualStyleBackColor = true;
            this.cbALES.CheckedChanged += new System.EventHandler(this.cbALES_CheckedChanged);
            // 
            // cbAMA
            // 
            this.cbAMA.AutoSize = true;
            this.cbAMA.Location = new System.Drawing.Point(463, 40);
            this.cbAMA.Name = "cbAMA";
            this.cbAMA.Size = new System.Drawing.Size(77, 29);
            this.cbAMA.TabIndex = 2;
            this.cbAMA.Text = "AMA";
            this.cbAMA.UseVisualStyleBackColor = true;
            this.cbAMA.CheckedChanged += new System.EventHandler(this.cbAMA_CheckedChanged);
            // 
            // ExportStandingsToSpreadsheetForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(797, 255);
            this.Controls.Add(this.spreadsheetFormatGroupBox);
            this.Controls.Add(this.BrowseButton);
            this.Controls.Add(this.exportFilename);
            this.Controls.Add(this.exportDirectory);
            this.Controls.Add(this.filenameLabel);
            this.Controls.Add(this.directoryLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportStandingsToSpreadsheetForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Standings To Spreadsheet";
            this.spreadsheetFormatGroupBox.ResumeLayout(false);
            this.spreadsheetFormatGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label directoryLabel;
        private System.Windows.Forms.Label filenameLabel;
        private System.Windows.Forms.TextBox exportDirectory;
        private System.Windows.Forms.TextBox exportFilename;
        private System.Windows.Forms.Button BrowseButton;
        private System.Windows.Forms.GroupBox spreadsheetFormatGroupBox;
        private System.Windows.Forms.CheckBox cbESL;
        private System.Windows.Forms.CheckBox cbALES;
        private System.Windows.Forms.CheckBox cbAMA;
    }
}
