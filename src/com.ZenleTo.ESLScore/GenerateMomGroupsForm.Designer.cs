namespace com.ZenleTo.ESLScore
{
    partial class GenerateMomGroupsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.numberOfRoundsLabel = new System.Windows.Forms.Label();
            this.numberOfRoundsUpDown = new System.Windows.Forms.EditTrackingNumericUpDown();
            this.avoidLastToFirstCheckBox = new System.Windows.Forms.CheckBox();
            this.taskLabel = new System.Windows.Forms.Label();
            this.roundTaskPicker = new System.Windows.Forms.DateTimePicker();
            ((System.ComponentModel.ISupportInitialize)(this.numberOfRoundsUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(357, 70);
            this.okButton.Margin = new System.Windows.Forms.Padding(6);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(150, 44);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(357, 126);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(150, 44);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // numberOfRoundsLabel
            // 
            this.numberOfRoundsLabel.AutoSize = true;
            this.numberOfRoundsLabel.Location = new System.Drawing.Point(14, 25);
            this.numberOfRoundsLabel.Name = "numberOfRoundsLabel";
            this.numberOfRoundsLabel.Size = new System.Drawing.Size(197, 25);
            this.numberOfRoundsLabel.TabIndex = 1;
            this.numberOfRoundsLabel.Text = "Number of Rounds:";
            // 
            // numberOfRoundsUpDown
            // 
            this.numberOfRoundsUpDown.Location = new System.Drawing.Point(215, 23);
            this.numberOfRoundsUpDown.Maximum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.numberOfRoundsUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numberOfRoundsUpDown.Name = "numberOfRoundsUpDown";
            this.numberOfRoundsUpDown.Size = new System.Drawing.Size(120, 31);
            this.numberOfRoundsUpDown.TabIndex = 2;
            this.numberOfRoundsUpDown.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numberOfRoundsUpDown.ValueChanged += new System.EventHandler(this.numberOfRoundsUpDown_ValueChanged);
            // 
            // avoidLastToFirstCheckBox
            // 
            this.avoidLastToFirstCheckBox.AutoSize = true;
            this.avoidLastToFirstCheckBox.Checked = true;
            this.avoidLastToFirstCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.avoidLastToFirstCheckBox.Location = new System.Drawing.Point(17, 125);
            this.avoidLastToFirstCheckBox.Name = "avoidLastToFirstCheckBox";
            this.avoidLastToFirstCheckBox.Size = new System.Drawing.Size(322, 29);
            this.avoidLastToFirstCheckBox.TabIndex = 3;
            this.avoidLastToFirstCheckBox.Text = "Avoid \'Last to First\' scheduling";
            this.avoidLastToFirstCheckBox.UseVisualStyleBackColor = true;
            this.avoidLastToFirstCheckBox.CheckedChanged += new System.EventHandler(this.avoidLastToFirstCheckBox_CheckedChanged);
            // 
            // taskLabel
            // 
            this.taskLabel.AutoSize = true;
            this.taskLabel.Location = new System.Drawing.Point(146, 75);
            this.taskLabel.Name = "taskLabel";
            this.taskLabel.Size = new System.Drawing.Size(65, 25);
            this.taskLabel.TabIndex = 1;
            this.taskLabel.Text = "Task:";
            // 
            // roundTaskPicker
            // 
            this.roundTaskPicker.CustomFormat = "mm:ss";
            this.roundTaskPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.roundTaskPicker.Location = new System.Drawing.Point(215, 70);
            this.roundTaskPicker.MinDate = new System.DateTime(2001, 1, 1, 0, 0, 0, 0);
            this.roundTaskPicker.Name = "roundTaskPicker";
            this.roundTaskPicker.ShowUpDown = true;
            this.roundTaskPicker.Size = new System.Drawing.Size(89, 31);
            this.roundTaskPicker.TabIndex = 4;
            this.roundTaskPicker.Value = new System.DateTime(9997, 12, 31, 0, 0, 0, 0);
            this.roundTaskPicker.ValueChanged += new System.EventHandler(this.roundTaskPicker_ValueChanged);
            // 
            // GenerateMomGroupsForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(525, 189);
            this.Controls.Add(this.roundTaskPicker);
            this.Controls.Add(this.avoidLastToFirstCheckBox);
            this.Controls.Add(this.numberOfRoundsUpDown);
            this.Controls.Add(this.taskLabel);
            this.Controls.Add(this.numberOfRoundsLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GenerateMomGroupsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Generate Group Assignments";
            this.Load += new System.EventHandler(this.GenerateMomGroupsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numberOfRoundsUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label numberOfRoundsLabel;
        private System.Windows.Forms.NumericUpDown numberOfRoundsUpDown;
        private System.Windows.Forms.CheckBox avoidLastToFirstCheckBox;
        private System.Windows.Forms.Label taskLabel;
        private System.Windows.Forms.DateTimePicker roundTaskPicker;
    }
}
