namespace com.ZenleTo.ESLScore
{
    partial class ChangePilotChannel
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label channelLabel;
        private System.Windows.Forms.ComboBox channelComboBox;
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

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.channelLabel = new System.Windows.Forms.Label();
            this.channelComboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.channelLabel.AutoSize = true;
            this.channelLabel.Location = new System.Drawing.Point(12, 15);
            this.channelLabel.Text = "Channel";
            this.channelComboBox.Location = new System.Drawing.Point(80, 12);
            this.channelComboBox.Size = new System.Drawing.Size(150, 23);
            this.channelComboBox.TabIndex = 0;
            this.okButton.Location = new System.Drawing.Point(44, 48);
            this.okButton.Size = new System.Drawing.Size(90, 30);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.cancelButton.Location = new System.Drawing.Point(140, 48);
            this.cancelButton.Size = new System.Drawing.Size(90, 30);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(244, 90);
            this.Controls.Add(this.channelLabel);
            this.Controls.Add(this.channelComboBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ChangePilotChannel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
