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
        private System.Windows.Forms.Label? label1;
        private System.Windows.Forms.NumericUpDown? roundUpDown;
        private System.Windows.Forms.Label? label2;
        private System.Windows.Forms.NumericUpDown? standingsReportCopies;
        private System.Windows.Forms.GroupBox? groupBox1;
        private System.Windows.Forms.CheckBox? SeparateClassesCheckbox;
        private System.Windows.Forms.CheckBox? CombinedClassesCheckbox;
        private System.Windows.Forms.CheckBox? StandingsIncludePriorCheckBox;
        private System.Windows.Forms.Label? label3;
        private System.Windows.Forms.GroupBox? groupBox2;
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
            this.label1 = new System.Windows.Forms.Label();
            this.roundUpDown = new System.Windows.Forms.EditTrackingNumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.standingsReportCopies = new System.Windows.Forms.EditTrackingNumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.StandingsIncludePriorCheckBox = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SeparateClassesCheckbox = new System.Windows.Forms.CheckBox();
            this.CombinedClassesCheckbox = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.StandingsGroupOrderCheckBox = new System.Windows.Forms.CheckBox();
            this.StandingsLast8CheckBox = new System.Windows.Forms.CheckBox();
            this.StandingsPlaceOrderCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.roundUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.standingsReportCopies)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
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
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(248, 25);
            this.label1.TabIndex = 1;
            this.label1.Text = "Standings as of Round #";
            // 
            // roundUpDown
            // 
            this.roundUpDown.Location = new System.Drawing.Point(266, 16);
            this.roundUpDown.Name = "roundUpDown";
            this.roundUpDown.Size = new System.Drawing.Size(120, 31);
            this.roundUpDown.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(143, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(117, 25);
            this.label2.TabIndex = 1;
            this.label2.Text = "# of copies";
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
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.StandingsIncludePriorCheckBox);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.SeparateClassesCheckbox);
            this.groupBox1.Controls.Add(this.CombinedClassesCheckbox);
            this.groupBox1.Location = new System.Drawing.Point(17, 280);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(480, 193);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Print options";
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
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label3.Location = new System.Drawing.Point(29, 115);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(432, 2);
            this.label3.TabIndex = 2;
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
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.StandingsGroupOrderCheckBox);
            this.groupBox2.Controls.Add(this.StandingsLast8CheckBox);
            this.groupBox2.Controls.Add(this.StandingsPlaceOrderCheckBox);
            this.groupBox2.Location = new System.Drawing.Point(17, 113);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(480, 167);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Select Reports";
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
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.standingsReportCopies);
            this.Controls.Add(this.roundUpDown);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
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
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
