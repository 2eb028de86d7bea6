using System.Drawing;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    partial class PrintScoringWorksheetsForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label roundLabel;
        private NumericUpDown roundUpDown;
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
            this.roundLabel = new Label();
            this.roundUpDown = new EditTrackingNumericUpDown();
            this.okButton = new Button();
            this.cancelButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.roundUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // roundLabel
            // 
            this.roundLabel.AutoSize = true;
            this.roundLabel.Location = new Point(12, 18);
            this.roundLabel.Name = "roundLabel";
            this.roundLabel.Text = "Worksheets for Round #";
            // 
            // roundUpDown
            // 
            this.roundUpDown.Location = new Point(266, 16);
            this.roundUpDown.Name = "roundUpDown";
            this.roundUpDown.Size = new Size(120, 31);
            this.roundUpDown.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.Location = new Point(402, 14);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(96, 33);
            this.okButton.TabIndex = 1;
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
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // PrintScoringWorksheetsForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(515, 100);
            this.Controls.Add(this.roundLabel);
            this.Controls.Add(this.roundUpDown);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintScoringWorksheetsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Print Scoring Worksheets";
            this.Load += new System.EventHandler(this.PrintScoringWorksheetsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.roundUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
