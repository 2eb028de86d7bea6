using System.Drawing;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    partial class PrintPilotReportCardsForm
    {
        private System.ComponentModel.IContainer components = null;
        private CheckedListBox pilotsListBox;
        private CheckBox allPilotsCheckBox;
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
            this.pilotsListBox = new CheckedListBox();
            this.allPilotsCheckBox = new CheckBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // pilotsListBox
            // 
            this.pilotsListBox.CheckOnClick = true;
            this.pilotsListBox.Location = new Point(12, 50);
            this.pilotsListBox.Name = "pilotsListBox";
            this.pilotsListBox.Size = new Size(380, 400);
            this.pilotsListBox.TabIndex = 1;
            // 
            // allPilotsCheckBox
            // 
            this.allPilotsCheckBox.AutoSize = true;
            this.allPilotsCheckBox.Checked = true;
            this.allPilotsCheckBox.Location = new Point(12, 14);
            this.allPilotsCheckBox.Name = "allPilotsCheckBox";
            this.allPilotsCheckBox.TabIndex = 0;
            this.allPilotsCheckBox.Text = "All pilots";
            this.allPilotsCheckBox.UseVisualStyleBackColor = true;
            this.allPilotsCheckBox.CheckedChanged += new System.EventHandler(this.allPilotsCheckBox_CheckedChanged);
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
            // PrintPilotReportCardsForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(515, 465);
            this.Controls.Add(this.pilotsListBox);
            this.Controls.Add(this.allPilotsCheckBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintPilotReportCardsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Print Pilot Report Cards";
            this.Load += new System.EventHandler(this.PrintPilotReportCardsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
