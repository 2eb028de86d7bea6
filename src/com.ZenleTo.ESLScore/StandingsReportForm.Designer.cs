using System;
#nullable enable
namespace com.ZenleTo.ESLScore
{
    partial class StandingsReportForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer? components = null;

        private System.Windows.Forms.Button? okButton;
        private System.Windows.Forms.Button? cancelButton;
        private System.Windows.Forms.Label? roundLabel;
        private System.Windows.Forms.NumericUpDown? roundUpDown;
        private System.Windows.Forms.Label? copiesLabel;
        private System.Windows.Forms.NumericUpDown? standingsReportCopies;
        private System.Windows.Forms.GroupBox? printOptionsGroupBox;
        private System.Windows.Forms.CheckBox? SeparateClassesCheckbox;
        private System.Windows.Forms.CheckBox? CombinedClassesCheckbox;
        private System.Windows.Forms.CheckBox? StandingsIncludePriorCheckBox;
        private System.Windows.Forms.Label? separatorLabel;
        private System.Windows.Forms.GroupBox? reportsGroupBox;
        private System.Windows.Forms.CheckBox? StandingsGroupOrderCheckBox;
        private System.Windows.Forms.CheckBox? StandingsLast8CheckBox;
        private System.Windows.Forms.CheckBox? StandingsPlaceOrderCheckBox;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override

        void Dispose(bool disposing)
        {
            if (disposing && components is not null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.roundLabel = new System.Windows.Forms.Label();
            this.roundUpDown = new System.Windows.Forms.EditTrackingNumericUpDown();
            this.copiesLabel = new System.Windows.Forms.Label();
            this.standingsReportCopies = new System.Windows.Forms.EditTrackingNumericUpDown();
            this.printOptionsGroupBox = new System.Windows.Forms.GroupBox();
            this.StandingsIncludePriorCheckBox = new System.Windows.Forms.CheckBox();
            this.separatorLabel = new System.Windows.Forms.Label();
            this.SeparateClassesCheckbox = new System.Windows.Forms.CheckBox();
            this.CombinedClassesCheckbox = new System.Windows.Forms.CheckBox();
            this.reportsGroupBox = new System.Windows.Forms.GroupBox();
            this.StandingsGroupOrderCheckBox = new System.Windows.Forms.CheckBox();
            this.StandingsLast8CheckBox = new System.Windows.Forms.CheckBox();
            this.StandingsPlaceOrderCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.roundUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.standingsReportCopies)).BeginInit();
            this.printOptionsGroupBox.SuspendLayout();
            this.reportsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(402, 14);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(96, 33);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(402, 53);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(96, 33);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // roundLabel
            // 
            this.roundLabel.AutoSize = true;
            this.roundLabel.Location = new System.Drawing.Point(12, 18);
            this.roundLabel.Name = "roundLabel";
            this.roundLabel.Size = new System.Drawing.Size(248, 25);
            this.roundLabel.TabIndex = 1;
            this.roundLabel.Text = "Standings as of Round #";
            // 
            // roundUpDown
            // 
            this.roundUpDown.Location = new System.Drawing.Point(266, 16);
            this.roundUpDown.Name = "roundUpDown";
            this.roundUpDown.Size = new System.Drawing.Size(120, 31);
            this.roundUpDown.TabIndex = 1;
            // 
            // copiesLabel
            // 
            this.copiesLabel.AutoSize = true;
            this.copiesLabel.Location = new System.Drawing.Point(143, 72);
            this.copiesLabel.Name = "copiesLabel";
            this.copiesLabel.Size = new System.Drawing.Size(117, 25);
            this.copiesLabel.TabIndex = 1;
            this.copiesLabel.Text = "# of copies";
            // 
            // standingsReportCopies
            // 
            this.standingsReportCopies.Location = new System.Drawing.Point(266, 70);
            this.standingsReportCopies.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.standingsReportCopies.Name = "standingsReportCopies";
            this.standingsReportCopies.Size = new System.Drawing.Size(120, 31);
            this.standingsReportCopies.TabIndex = 1;
            this.standingsReportCopies.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.standingsReportCopies.ValueChanged += new System.EventHandler(this.standingsReportCopies_ValueChanged);
            // 
            // printOptionsGroupBox
            // 
            this.printOptionsGroupBox.Controls.Add(this.StandingsIncludePriorCheckBox);
            this.printOptionsGroupBox.Controls.Add(this.separatorLabel);
            this.printOptionsGroupBox.Controls.Add(this.SeparateClassesCheckbox);
            this.printOptionsGroupBox.Controls.Add(this.CombinedClassesCheckbox);
            this.printOptionsGroupBox.Location = new System.Drawing.Point(17, 280);
            this.printOptionsGroupBox.Name = "printOptionsGroupBox";
            this.printOptionsGroupBox.Size = new System.Drawing.Size(480, 193);
            this.printOptionsGroupBox.TabIndex = 4;
            this.printOptionsGroupBox.TabStop = false;
            this.printOptionsGroupBox.Text = "Print options";
            // 
            // StandingsIncludePriorCheckBox
            // 
            this.StandingsIncludePriorCheckBox.AutoSize = true;
            this.StandingsIncludePriorCheckBox.Location = new System.Drawing.Point(58, 141);
            this.StandingsIncludePriorCheckBox.Name = "StandingsIncludePriorCheckBox";
            this.StandingsIncludePriorCheckBox.Size = new System.Drawing.Size(231, 29);
            this.StandingsIncludePriorCheckBox.TabIndex = 3;
            this.StandingsIncludePriorCheckBox.Text = "Include Prior Rounds";
            this.StandingsIncludePriorCheckBox.UseVisualStyleBackColor = true;
            this.StandingsIncludePriorCheckBox.CheckedChanged += new System.EventHandler(this.StandingsIncludePriorCheckBox_CheckedChanged);
            // 
            // separatorLabel
            // 
            this.separatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.separatorLabel.Location = new System.Drawing.Point(29, 115);
            this.separatorLabel.Name = "separatorLabel";
            this.separatorLabel.Size = new System.Drawing.Size(432, 2);
            this.separatorLabel.TabIndex = 2;
            // 
            // SeparateClassesCheckbox
            // 
            this.SeparateClassesCheckbox.AutoSize = true;
            this.SeparateClassesCheckbox.Location = new System.Drawing.Point(58, 75);
            this.SeparateClassesCheckbox.Name = "SeparateClassesCheckbox";
            this.SeparateClassesCheckbox.Size = new System.Drawing.Size(197, 29);
            this.SeparateClassesCheckbox.TabIndex = 1;
            this.SeparateClassesCheckbox.Text = "Separate classes";
            this.SeparateClassesCheckbox.UseVisualStyleBackColor = true;
            this.SeparateClassesCheckbox.CheckedChanged += new System.EventHandler(this.SeparateClassesCheckbox_CheckedChanged);
            // 
            // CombinedClassesCheckbox
            // 
            this.CombinedClassesCheckbox.AutoSize = true;
            this.CombinedClassesCheckbox.Location = new System.Drawing.Point(58, 40);
            this.CombinedClassesCheckbox.Name = "CombinedClassesCheckbox";
            this.CombinedClassesCheckbox.Size = new System.Drawing.Size(207, 29);
            this.CombinedClassesCheckbox.TabIndex = 0;
            this.CombinedClassesCheckbox.Text = "Combined classes";
            this.CombinedClassesCheckbox.UseVisualStyleBackColor = true;
            this.CombinedClassesCheckbox.CheckedChanged += new System.EventHandler(this.CombinedClassesCheckbox_CheckedChanged);
            // 
            // reportsGroupBox
            // 
            this.reportsGroupBox.Controls.Add(this.StandingsGroupOrderCheckBox);
            this.reportsGroupBox.Controls.Add(this.StandingsLast8CheckBox);
            this.reportsGroupBox.Controls.Add(this.StandingsPlaceOrderCheckBox);
            this.reportsGroupBox.Location = new System.Drawing.Point(17, 113);
            this.reportsGroupBox.Name = "reportsGroupBox";
            this.reportsGroupBox.Size = new System.Drawing.Size(480, 167);
            this.reportsGroupBox.TabIndex = 5;
            this.reportsGroupBox.TabStop = false;
            this.reportsGroupBox.Text = "Select Reports";
            // 
            // StandingsGroupOrderCheckBox
            // 
            this.StandingsGroupOrderCheckBox.AutoSize = true;
            this.StandingsGroupOrderCheckBox.Location = new System.Drawing.Point(58, 70);
            this.StandingsGroupOrderCheckBox.Name = "StandingsGroupOrderCheckBox";
            this.StandingsGroupOrderCheckBox.Size = new System.Drawing.Size(150, 29);
            this.StandingsGroupOrderCheckBox.TabIndex = 0;
            this.StandingsGroupOrderCheckBox.Text = "Group Order";
            this.StandingsGroupOrderCheckBox.UseVisualStyleBackColor = true;
            this.StandingsGroupOrderCheckBox.CheckedChanged += new System.EventHandler(this.StandingsGroupOrderCheckBox_CheckedChanged);
            // 
            // StandingsLast8CheckBox
            // 
            this.StandingsLast8CheckBox.AutoSize = true;
            this.StandingsLast8CheckBox.Location = new System.Drawing.Point(58, 105);
            this.StandingsLast8CheckBox.Name = "StandingsLast8CheckBox";
            this.StandingsLast8CheckBox.Size = new System.Drawing.Size(255, 29);
            this.StandingsLast8CheckBox.TabIndex = 0;
            this.StandingsLast8CheckBox.Text = "Last 8 Round Summary";
            this.StandingsLast8CheckBox.UseVisualStyleBackColor = true;
            this.StandingsLast8CheckBox.CheckedChanged += new System.EventHandler(this.StandingsLast8CheckBox_CheckedChanged);
            // 
            // StandingsPlaceOrderCheckBox
            // 
            this.StandingsPlaceOrderCheckBox.AutoSize = true;
            this.StandingsPlaceOrderCheckBox.Location = new System.Drawing.Point(58, 35);
            this.StandingsPlaceOrderCheckBox.Name = "StandingsPlaceOrderCheckBox";
            this.StandingsPlaceOrderCheckBox.Size = new System.Drawing.Size(145, 29);
            this.StandingsPlaceOrderCheckBox.TabIndex = 0;
            this.StandingsPlaceOrderCheckBox.Text = "Place Order";
            this.StandingsPlaceOrderCheckBox.UseVisualStyleBackColor = true;
            this.StandingsPlaceOrderCheckBox.CheckedChanged += new System.EventHandler(this.StandingsPlaceOrderCheckBox_CheckedChanged);
            // 
            // StandingsReportForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(515, 501);
            this.Controls.Add(this.reportsGroupBox);
            this.Controls.Add(this.printOptionsGroupBox);
            this.Controls.Add(this.standingsReportCopies);
            this.Controls.Add(this.roundUpDown);
            this.Controls.Add(this.copiesLabel);
            this.Controls.Add(this.roundLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StandingsReportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Print Standings Report";
            this.Load += new System.EventHandler(this.StandingsReportForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.roundUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.standingsReportCopies)).EndInit();
            this.printOptionsGroupBox.ResumeLayout(false);
            this.printOptionsGroupBox.PerformLayout();
            this.reportsGroupBox.ResumeLayout(false);
            this.reportsGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
