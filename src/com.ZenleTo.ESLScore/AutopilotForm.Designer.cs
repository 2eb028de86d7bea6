namespace com.ZenleTo.ESLScore
{
    partial class AutopilotForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.logListBox = new System.Windows.Forms.ListBox();
            this.stopButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // logListBox
            // 
            this.logListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.logListBox.IntegralHeight = false;
            this.logListBox.Location = new System.Drawing.Point(12, 12);
            this.logListBox.Name = "logListBox";
            this.logListBox.Size = new System.Drawing.Size(460, 300);
            // 
            // stopButton
            // 
            this.stopButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.stopButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.stopButton.Location = new System.Drawing.Point(352, 322);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(120, 28);
            this.stopButton.Text = "Stop Autopilot";
            // 
            // AutopilotForm
            // 
            this.CancelButton = this.stopButton;
            this.ClientSize = new System.Drawing.Size(484, 362);
            this.Controls.Add(this.logListBox);
            this.Controls.Add(this.stopButton);
            this.Name = "AutopilotForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Autopilot";
            this.Shown += new System.EventHandler(this.AutopilotForm_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AutopilotForm_FormClosed);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox logListBox;
        private System.Windows.Forms.Button stopButton;
    }
}
