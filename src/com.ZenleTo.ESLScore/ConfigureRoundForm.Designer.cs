namespace com.ZenleTo.ESLScore
{
    partial class ConfigureRoundForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label taskLabel;
        private System.Windows.Forms.DateTimePicker taskPicker;
        private System.Windows.Forms.ListBox groupsListBox;
        private System.Windows.Forms.Button earlierButton;
        private System.Windows.Forms.Button laterButton;
        private System.Windows.Forms.Label conflictsLabel;
        private System.Windows.Forms.CheckBox printPreviewCheckBox;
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
            this.taskLabel = new System.Windows.Forms.Label();
            this.taskPicker = new System.Windows.Forms.DateTimePicker();
            this.groupsListBox = new System.Windows.Forms.ListBox();
            this.earlierButton = new System.Windows.Forms.Button();
            this.laterButton = new System.Windows.Forms.Button();
            this.conflictsLabel = new System.Windows.Forms.Label();
            this.printPreviewCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // taskLabel
            // 
            this.taskLabel.AutoSize = true;
            this.taskLabel.Location = new System.Drawing.Point(12, 15);
            this.taskLabel.Text = "Task time (min:sec)";
            // 
            // taskPicker
            // 
            this.taskPicker.CustomFormat = "mm:ss";
            this.taskPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.taskPicker.ShowUpDown = true;
            this.taskPicker.Location = new System.Drawing.Point(140, 12);
            this.taskPicker.Size = new System.Drawing.Size(80, 23);
            this.taskPicker.TabIndex = 0;
            // 
            // groupsListBox
            // 
            this.groupsListBox.Font = new System.Drawing.Font("Courier New", 9F);
            this.groupsListBox.Location = new System.Drawing.Point(12, 45);
            this.groupsListBox.Size = new System.Drawing.Size(420, 340);
            this.groupsListBox.TabIndex = 1;
            this.groupsListBox.SelectedIndexChanged += new System.EventHandler(this.groupsListBox_SelectedIndexChanged);
            // 
            // earlierButton
            // 
            this.earlierButton.Location = new System.Drawing.Point(442, 45);
            this.earlierButton.Size = new System.Drawing.Size(110, 30);
            this.earlierButton.TabIndex = 2;
            this.earlierButton.Text = "Move earlier";
            this.earlierButton.Click += new System.EventHandler(this.moveButton_Click);
            // 
            // laterButton
            // 
            this.laterButton.Location = new System.Drawing.Point(442, 80);
            this.laterButton.Size = new System.Drawing.Size(110, 30);
            this.laterButton.TabIndex = 3;
            this.laterButton.Text = "Move later";
            this.laterButton.Click += new System.EventHandler(this.moveButton_Click);
            // 
            // conflictsLabel
            // 
            this.conflictsLabel.Location = new System.Drawing.Point(12, 392);
            this.conflictsLabel.Size = new System.Drawing.Size(420, 60);
            // 
            // printPreviewCheckBox
            // 
            this.printPreviewCheckBox.Checked = true;
            this.printPreviewCheckBox.Location = new System.Drawing.Point(12, 458);
            this.printPreviewCheckBox.Size = new System.Drawing.Size(300, 24);
            this.printPreviewCheckBox.TabIndex = 4;
            this.printPreviewCheckBox.Text = "Print preview group assignments";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(442, 412);
            this.okButton.Size = new System.Drawing.Size(110, 30);
            this.okButton.TabIndex = 5;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(442, 452);
            this.cancelButton.Size = new System.Drawing.Size(110, 30);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            // 
            // ConfigureRoundForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(564, 494);
            this.Controls.Add(this.taskLabel);
            this.Controls.Add(this.taskPicker);
            this.Controls.Add(this.groupsListBox);
            this.Controls.Add(this.earlierButton);
            this.Controls.Add(this.laterButton);
            this.Controls.Add(this.conflictsLabel);
            this.Controls.Add(this.printPreviewCheckBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureRoundForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.ConfigureRoundForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
