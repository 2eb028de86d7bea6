using System.Drawing;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    partial class PrintGroupAssignmentsForRoundForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label roundLabel;
        private RadioButton boxedRadioButton;
        private RadioButton textRadioButton;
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
            this.roundLabel = new Label();
            this.boxedRadioButton = new RadioButton();
            this.textRadioButton = new RadioButton();
            this.copiesLabel = new Label();
            this.numCopies = new EditTrackingNumericUpDown();
            this.okButton = new Button();
            this.cancelButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numCopies)).BeginInit();
            this.SuspendLayout();
            // 
            // roundLabel
            // 
            this.roundLabel.AutoSize = true;
            this.roundLabel.Location = new Point(12, 18);
            this.roundLabel.Name = "roundLabel";
            // 
            // boxedRadioButton
            // 
            this.boxedRadioButton.AutoSize = true;
            this.boxedRadioButton.Checked = true;
            this.boxedRadioButton.Location = new Point(30, 60);
            this.boxedRadioButton.Name = "boxedRadioButton";
            this.boxedRadioButton.TabIndex = 0;
            this.boxedRadioButton.TabStop = true;
            this.boxedRadioButton.Text = "Boxed groups by winch";
            this.boxedRadioButton.UseVisualStyleBackColor = true;
            this.boxedRadioButton.CheckedChanged += new System.EventHandler(this.boxedRadioButton_CheckedChanged);
            // 
            // textRadioButton
            // 
            this.textRadioButton.AutoSize = true;
            this.textRadioButton.Location = new Point(30, 95);
            this.textRadioButton.Name = "textRadioButton";
            this.textRadioButton.TabIndex = 1;
            this.textRadioButton.Text = "List with class and channel";
            this.textRadioButton.UseVisualStyleBackColor = true;
            // 
            // copiesLabel
            // 
            this.copiesLabel.AutoSize = true;
            this.copiesLabel.Location = new Point(30, 142);
            this.copiesLabel.Name = "copiesLabel";
            this.copiesLabel.Text = "# of copies";
            // 
            // numCopies
            // 
            this.numCopies.Location = new Point(200, 140);
            this.numCopies.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCopies.Name = "numCopies";
            this.numCopies.Size = new Size(120, 31);
            this.numCopies.TabIndex = 2;
            this.numCopies.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCopies.ValueChanged += new System.EventHandler(this.numCopies_ValueChanged);
            // 
            // okButton
            // 
            this.okButton.Location = new Point(402, 14);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(96, 33);
            this.okButton.TabIndex = 3;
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
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // PrintGroupAssignmentsForRoundForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(515, 190);
            this.Controls.Add(this.roundLabel);
            this.Controls.Add(this.boxedRadioButton);
            this.Controls.Add(this.textRadioButton);
            this.Controls.Add(this.copiesLabel);
            this.Controls.Add(this.numCopies);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintGroupAssignmentsForRoundForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Print Group Assignments for Round";
            this.Load += new System.EventHandler(this.PrintGroupAssignmentsForRoundForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numCopies)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
