namespace com.ZenleTo.ESLScore
{
    partial class PrintGroupAssignmentsForm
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
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.numCopies = new System.Windows.Forms.EditTrackingNumericUpDown();
            this.copiesLabel = new System.Windows.Forms.Label();
            this.startingRoundLabel = new System.Windows.Forms.Label();
            this.startingRoundUpDown = new System.Windows.Forms.EditTrackingNumericUpDown();
            this.includeLaterRoundsCheckBox = new System.Windows.Forms.CheckBox();
            this.printAssignmentsByGroupCheckBox = new System.Windows.Forms.CheckBox();
            this.printAssignmentsByPilotCheckBox = new System.Windows.Forms.CheckBox();
            this.printAssignmentsPerforatedScorecards = new System.Windows.Forms.CheckBox();
            this.printAssignmentsByRoundCondensed = new System.Windows.Forms.CheckBox();
            this.printTimerWorksheets = new System.Windows.Forms.CheckBox();
            this.printAssignmentsByPilotLabelsCheckbox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numCopies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startingRoundUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(303, 54);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(104, 36);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(303, 12);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(104, 36);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // numCopies
            // 
            this.numCopies.Location = new System.Drawing.Point(171, 82);
            this.numCopies.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCopies.Name = "numCopies";
            this.numCopies.Size = new System.Drawing.Size(103, 31);
            this.numCopies.TabIndex = 6;
            this.numCopies.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCopies.ValueChanged += new System.EventHandler(this.numCopies_ValueChanged);
            // 
            // copiesLabel
            // 
            this.copiesLabel.AutoSize = true;
            this.copiesLabel.Location = new System.Drawing.Point(38, 84);
            this.copiesLabel.Name = "copiesLabel";
            this.copiesLabel.Size = new System.Drawing.Size(127, 25);
            this.copiesLabel.TabIndex = 5;
            this.copiesLabel.Text = "# of Copies:";
            // 
            // startingRoundLabel
            // 
            this.startingRoundLabel.AutoSize = true;
            this.startingRoundLabel.Location = new System.Drawing.Point(12, 33);
            this.startingRoundLabel.Name = "startingRoundLabel";
            this.startingRoundLabel.Size = new System.Drawing.Size(153, 25);
            this.startingRoundLabel.TabIndex = 5;
            this.startingRoundLabel.Text = "Starting round:";
            // 
            // startingRoundUpDown
            // 
            this.startingRoundUpDown.Location = new System.Drawing.Point(171, 31);
            this.startingRoundUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.startingRoundUpDown.Name = "startingRoundUpDown";
            this.startingRoundUpDown.Size = new System.Drawing.Size(103, 31);
            this.startingRoundUpDown.TabIndex = 6;
            this.startingRoundUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // includeLaterRoundsCheckBox
            // 
            this.includeLaterRoundsCheckBox.AutoSize = true;
            this.includeLaterRoundsCheckBox.Location = new System.Drawing.Point(17, 135);
            this.includeLaterRoundsCheckBox.Name = "includeLaterRoundsCheckBox";
            this.includeLaterRoundsCheckBox.Size = new System.Drawing.Size(312, 29);
            this.includeLaterRoundsCheckBox.TabIndex = 7;
            this.includeLaterRoundsCheckBox.Text = "Include later rounds not flown";
            this.includeLaterRoundsCheckBox.UseVisualStyleBackColor = true;
            this.includeLaterRoundsCheckBox.CheckedChanged += new System.EventHandler(this.includeLaterRoundsCheckBox_CheckedChanged);
            // 
            // printAssignmentsByGroupCheckBox
            // 
            this.printAssignmentsByGroupCheckBox.AutoSize = true;
            this.printAssignmentsByGroupCheckBox.Location = new System.Drawing.Point(17, 170);
            this.printAssignmentsByGroupCheckBox.Name = "printAssignmentsByGroupCheckBox";
            this.printAssignmentsByGroupCheckBox.Size = new System.Drawing.Size(382, 29);
            this.printAssignmentsByGroupCheckBox.TabIndex = 7;
            this.printAssignmentsByGroupCheckBox.Text = "Assignments by Group (large format)";
            this.printAssignmentsByGroupCheckBox.UseVisualStyleBackColor = true;
            this.printAssignmentsByGroupCheckBox.CheckedChanged += new System.EventHandler(this.printAssignmentsByGroupCheckBox_CheckedChanged);
            // 
            // printAssignmentsByPilotCheckBox
            // 
            this.printAssignmentsByPilotCheckBox.AutoSize = true;
            this.printAssignmentsByPilotCheckBox.Location = new System.Drawing.Point(17, 205);
            this.printAssignmentsByPilotCheckBox.Name = "printAssignmentsByPilotCheckBox";
            this.printAssignmentsByPilotCheckBox.Size = new System.Drawing.Size(340, 29);
            this.printAssignmentsByPilotCheckBox.TabIndex = 7;
            this.printAssignmentsByPilotCheckBox.Text = "Assignments by Pilot (handouts)";
            this.printAssignmentsByPilotCheckBox.UseVisualStyleBackColor = true;
            this.printAssignmentsByPilotCheckBox.CheckedChanged += new System.EventHandler(this.printAssignmentsByPilotCheckBox_CheckedChanged);
            // 
            // printAssignmentsPerforatedScorecards
            // 
            this.printAssignmentsPerforatedScorecards.AutoSize = true;
            this.printAssignmentsPerforatedScorecards.Location = new System.Drawing.Point(17, 310);
            this.printAssignmentsPerforatedScorecards.Name = "printAssignmentsPerforatedScorecards";
            this.printAssignmentsPerforatedScorecards.Size = new System.Drawing.Size(323, 29);
            this.printAssignmentsPerforatedScorecards.TabIndex = 8;
            this.printAssignmentsPerforatedScorecards.Text = "Perforated Scorecards by Pilot";
            this.printAssignmentsPerforatedScorecards.UseVisualStyleBackColor = true;
            this.printAssignmentsPerforatedScorecards.CheckedChanged += new System.EventHandler(this.printAssignmentsPerforatedScorecards_CheckedChanged);
            // 
            // printAssignmentsByRoundCondensed
            // 
            this.printAssignmentsByRoundCondensed.AutoSize = true;
            this.printAssignmentsByRoundCondensed.Location = new System.Drawing.Point(17, 275);
            this.printAssignmentsByRoundCondensed.Name = "printAssignmentsByRoundCondensed";
            this.printAssignmentsByRoundCondensed.Size = new System.Drawing.Size(378, 29);
            this.printAssignmentsByRoundCondensed.TabIndex = 7;
            this.printAssignmentsByRoundCondensed.Text = "Assignments by Round (condensed)";
            this.printAssignmentsByRoundCondensed.UseVisualStyleBackColor = true;
            this.printAssignmentsByRoundCondensed.CheckedChanged += new System.EventHandler(this.printAssignmentsByRoundCondensed_CheckedChanged);
            // 
            // printTimerWorksheets
            // 
            this.printTimerWorksheets.AutoSize = true;
            this.printTimerWorksheets.Location = new System.Drawing.Point(17, 345);
            this.printTimerWorksheets.Name = "printTimerWorksheets";
            this.printTimerWorksheets.Size = new System.Drawing.Size(205, 29);
            this.printTimerWorksheets.TabIndex = 9;
            this.printTimerWorksheets.Text = "Timer Worksheets";
            this.printTimerWorksheets.UseVisualStyleBackColor = true;
            this.printTimerWorksheets.CheckedChanged += new System.EventHandler(this.printTimerWorksheets_CheckedChanged);
            // 
            // printAssignmentsByPilotLabelsCheckbox
            // 
            this.printAssignmentsByPilotLabelsCheckbox.AutoSize = true;
            this.printAssignmentsByPilotLabelsCheckbox.Location = new System.Drawing.Point(17, 240);
            this.printAssignmentsByPilotLabelsCheckbox.Name = "printAssignmentsByPilotLabelsCheckbox";
            this.printAssignmentsByPilotLabelsCheckbox.Size = new System.Drawing.Size(382, 29);
            this.printAssignmentsByPilotLabelsCheckbox.TabIndex = 10;
            this.printAssignmentsByPilotLabelsCheckbox.Text = "Assignments by Pilot (1\" x 4\" Labels)";
            this.printAssignmentsByPilotLabelsCheckbox.UseVisualStyleBackColor = true;
            this.printAssignmentsByPilotLabelsCheckbox.CheckedChanged += new System.EventHandler(this.printAssignmentsByPilotLabelsCheckbox_CheckedChanged);
            // 
            // PrintGroupAssignmentsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(426, 404);
            this.Controls.Add(this.printAssignmentsByPilotLabelsCheckbox);
            this.Controls.Add(this.printTimerWorksheets);
            this.Controls.Add(this.printAssignmentsPerforatedScorecards);
            this.Controls.Add(this.printAssignmentsByRoundCondensed);
            this.Controls.Add(this.printAssignmentsByPilotCheckBox);
            this.Controls.Add(this.printAssignmentsByGroupCheckBox);
            this.Controls.Add(this.includeLaterRoundsCheckBox);
            this.Controls.Add(this.startingRoundUpDown);
            this.Controls.Add(this.numCopies);
            this.Controls.Add(this.startingRoundLabel);
            this.Controls.Add(this.copiesLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintGroupAssignmentsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print Group Assignments";
            this.Load += new System.EventHandler(this.PrintGroupAssignmentsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numCopies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startingRoundUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.NumericUpDown numCopies;
        private System.Windows.Forms.Label copiesLabel;
        private System.Windows.Forms.Label startingRoundLabel;
        private System.Windows.Forms.NumericUpDown startingRoundUpDown;
        private System.Windows.Forms.CheckBox includeLaterRoundsCheckBox;
        private System.Windows.Forms.CheckBox printAssignmentsByGroupCheckBox;
        private System.Windows.Forms.CheckBox printAssignmentsByPilotCheckBox;
        private System.Windows.Forms.CheckBox printAssignmentsPerforatedScorecards;
        private System.Windows.Forms.CheckBox printAssignmentsByRoundCondensed;
        private System.Windows.Forms.CheckBox printTimerWorksheets;
        private System.Windows.Forms.CheckBox printAssignmentsByPilotLabelsCheckbox;
    }
}
