namespace com.ZenleTo.ESLScore
{
    partial class DroneFlightAssignToPilotForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ListBox pilotListBox;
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
            this.pilotListBox = new System.Windows.Forms.ListBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.pilotListBox.Location = new System.Drawing.Point(12, 12);
            this.pilotListBox.Size = new System.Drawing.Size(260, 300);
            this.pilotListBox.TabIndex = 0;
            this.pilotListBox.DoubleClick += new System.EventHandler(this.okButton_Click);
            this.okButton.Location = new System.Drawing.Point(86, 320);
            this.okButton.Size = new System.Drawing.Size(90, 30);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "Assign";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(182, 320);
            this.cancelButton.Size = new System.Drawing.Size(90, 30);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(284, 362);
            this.Controls.Add(this.pilotListBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DroneFlightAssignToPilotForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.DroneFlightAssignToPilotForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
