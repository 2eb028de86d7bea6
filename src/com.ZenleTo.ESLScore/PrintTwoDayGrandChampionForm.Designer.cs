using System.Drawing;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    partial class PrintTwoDayGrandChampionForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label copiesLabel;
        private NumericUpDown numCopies;
        private Label day1Label;
        private Label day1Name;
        private Button day2Button;
        private Label day2Name;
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
            this.copiesLabel = new Label();
            this.numCopies = new EditTrackingNumericUpDown();
            this.day1Label = new Label();
            this.day1Name = new Label();
            this.day2Button = new Button();
            this.day2Name = new Label();
            this.okButton = new Button();
            this.cancelButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numCopies)).BeginInit();
            this.SuspendLayout();
            // 
            // copiesLabel
            // 
            this.copiesLabel.AutoSize = true;
            this.copiesLabel.Location = new Point(109, 40);
            this.copiesLabel.Name = "copiesLabel";
            this.copiesLabel.Text = "# of Copies:";
            // 
            // numCopies
            // 
            this.numCopies.Location = new Point(242, 38);
            this.numCopies.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCopies.Name = "numCopies";
            this.numCopies.Size = new Size(120, 31);
            this.numCopies.TabIndex = 0;
            this.numCopies.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCopies.ValueChanged += new System.EventHandler(this.numCopies_ValueChanged);
            // 
            // day1Label
            // 
            this.day1Label.Location = new Point(28, 104);
            this.day1Label.Name = "day1Label";
            this.day1Label.Size = new Size(131, 25);
            this.day1Label.Text = "Day 1";
            // 
            // day1Name
            // 
            this.day1Name.AutoSize = true;
            this.day1Name.Location = new Point(165, 104);
            this.day1Name.Name = "day1Name";
            // 
            // day2Button
            // 
            this.day2Button.Location = new Point(28, 144);
            this.day2Button.Name = "day2Button";
            this.day2Button.Size = new Size(131, 36);
            this.day2Button.TabIndex = 1;
            this.day2Button.Text = "Day 2...";
            this.day2Button.UseVisualStyleBackColor = true;
            this.day2Button.Click += new System.EventHandler(this.day2Button_Click);
            // 
            // day2Name
            // 
            this.day2Name.AutoSize = true;
            this.day2Name.Location = new Point(165, 150);
            this.day2Name.Name = "day2Name";
            // 
            // okButton
            // 
            this.okButton.Enabled = false;
            this.okButton.Location = new Point(418, 12);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(104, 36);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(418, 54);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(104, 36);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // PrintTwoDayGrandChampionForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(771, 204);
            this.Controls.Add(this.copiesLabel);
            this.Controls.Add(this.numCopies);
            this.Controls.Add(this.day1Label);
            this.Controls.Add(this.day1Name);
            this.Controls.Add(this.day2Button);
            this.Controls.Add(this.day2Name);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintTwoDayGrandChampionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Two Day Grand Champion Report";
            this.Load += new System.EventHandler(this.PrintTwoDayGrandChampionForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numCopies)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
