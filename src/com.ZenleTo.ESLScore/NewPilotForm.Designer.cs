namespace com.ZenleTo.ESLScore
{
    partial class NewPilotForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox firstNameTextBox;
        private System.Windows.Forms.TextBox lastNameTextBox;
        private System.Windows.Forms.TextBox amaTextBox;
        private System.Windows.Forms.ComboBox classComboBox;
        private System.Windows.Forms.TextBox channelTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds a caption label and its control on one row of the form.
        /// </summary>
        private void addRow(int row, string caption, System.Windows.Forms.Control control)
        {
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(12, 15 + row * 30);
            label.Text = caption;
            control.Location = new System.Drawing.Point(100, 12 + row * 30);
            control.Size = new System.Drawing.Size(200, 23);
            control.TabIndex = row;
            this.Controls.Add(label);
            this.Controls.Add(control);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.firstNameTextBox = new System.Windows.Forms.TextBox();
            this.lastNameTextBox = new System.Windows.Forms.TextBox();
            this.amaTextBox = new System.Windows.Forms.TextBox();
            this.classComboBox = new System.Windows.Forms.ComboBox();
            this.channelTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.classComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            addRow(0, "First name", this.firstNameTextBox);
            addRow(1, "Last name", this.lastNameTextBox);
            addRow(2, "AMA number", this.amaTextBox);
            addRow(3, "Class", this.classComboBox);
            addRow(4, "Channel", this.channelTextBox);
            this.okButton.Location = new System.Drawing.Point(114, 165);
            this.okButton.Size = new System.Drawing.Size(90, 30);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(210, 165);
            this.cancelButton.Size = new System.Drawing.Size(90, 30);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(314, 207);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewPilotForm";
            this.Text = "New Pilot";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
