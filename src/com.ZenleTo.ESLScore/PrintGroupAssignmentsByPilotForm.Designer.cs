using System.Drawing;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    partial class PrintGroupAssignmentsByPilotForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label startingRoundLabel;
        private NumericUpDown startingRoundUpDown;
        private Label copiesLabel;
        private NumericUpDown numCopies;
        private Button okButton;
        private Button cancelButton;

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
            this.startingRoundLabel = new Label();
            this.startingRoundUpDown = new EditTrackingNumericUpDown();
            this.copiesLabel = new Label();
            this.numCopies = new EditTrackingNumericUpDown();
            this.okButton = new Button();
            this.cancelButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.startingRoundUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCopies)).BeginInit();
            this.SuspendLayout();
            // 
            // startingRoundLabel
            // 
            this.startingRoundLabel.AutoSize = true;
            this.startingRoundLabel.Location = new Point(12, 18);
            this.startingRoundLabel.Name = "startingRoundLabel";
            this.startingRoundLabel.Text = "Starting round #";
            // 
            // startingRoundUpDown
            // 
            this.startingRoundUpDown.Location = new Point(200, 16);
            this.startingRoundUpDown.Name = "startingRoundUpDown";
            this.startingRoundUpDown.Size = new Size(120, 31);
            this.startingRoundUpDown.TabIndex = 0;
            // 
            // copiesLabel
            // 
            this.copiesLabel.AutoSize = true;
            this.copiesLabel.Location = new Point(12, 72);
            this.copiesLabel.Name = "copiesLabel";
            this.copiesLabel.Text = "# of copies";
            // 
            // numCopies
            // 
            this.numCopies.Location = new Point(200, 70);
            this.numCopies.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCopies.Name = "numCopies";
            this.numCopies.Size = new Size(120, 31);
            this.numCopies.TabIndex = 1;
            this.numCopies.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCopies.ValueChanged += new System.EventHandler(this.numCopies_ValueChanged);
            // 
            // okButton
            // 
            this.okButton.Location = new Point(402, 14);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(96, 33);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(402, 53);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(96, 33);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // PrintGroupAssignmentsByPilotForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(515, 115);
            this.Controls.Add(this.startingRoundLabel);
            this.Controls.Add(this.startingRoundUpDown);
            this.Controls.Add(this.copiesLabel);
            this.Controls.Add(this.numCopies);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintGroupAssignmentsByPilotForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Print Group Assignments by Pilot";
            this.Load += new System.EventHandler(this.PrintGroupAssignmentsByPilotForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.startingRoundUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCopies)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
