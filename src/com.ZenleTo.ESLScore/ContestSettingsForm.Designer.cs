namespace com.ZenleTo.ESLScore
{
    partial class ContestSettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.DateTimePicker datePicker;
        private System.Windows.Forms.TextBox descriptionTextBox;
        private System.Windows.Forms.ComboBox formatComboBox;
        private System.Windows.Forms.ComboBox landingComboBox;
        private System.Windows.Forms.NumericUpDown cDeltaMaxUpDown;
        private System.Windows.Forms.NumericUpDown groupSizeUpDown;
        private System.Windows.Forms.TextBox startingGroupTextBox;
        private System.Windows.Forms.NumericUpDown minLandingUpDown;
        private System.Windows.Forms.NumericUpDown maxLandingUpDown;
        private System.Windows.Forms.NumericUpDown firstDropUpDown;
        private System.Windows.Forms.NumericUpDown secondDropUpDown;
        private System.Windows.Forms.TextBox clubTextBox;
        private System.Windows.Forms.TextBox cdTextBox;
        private System.Windows.Forms.CheckBox onlineEntryCheckBox;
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

        /// <summary>
        /// Adds a caption label and its control on one row of the form.
        /// </summary>
        private void addRow(int row, string caption, System.Windows.Forms.Control control, int width)
        {
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(12, 15 + row * 30);
            label.Text = caption;
            control.Location = new System.Drawing.Point(150, 12 + row * 30);
            control.Size = new System.Drawing.Size(width, 23);
            control.TabIndex = row;
            this.Controls.Add(label);
            this.Controls.Add(control);
        }

        private static System.Windows.Forms.NumericUpDown newUpDown(int min, int max, int value)
        {
            System.Windows.Forms.NumericUpDown upDown = new System.Windows.Forms.EditTrackingNumericUpDown();
            upDown.Minimum = min;
            upDown.Maximum = max;
            upDown.Value = value;
            return upDown;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.datePicker = new System.Windows.Forms.DateTimePicker();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.formatComboBox = new System.Windows.Forms.ComboBox();
            this.landingComboBox = new System.Windows.Forms.ComboBox();
            this.cDeltaMaxUpDown = newUpDown(0, 1000, 50);
            this.groupSizeUpDown = newUpDown(1, 50, 4);
            this.startingGroupTextBox = new System.Windows.Forms.TextBox();
            this.minLandingUpDown = newUpDown(0, 1000, 0);
            this.maxLandingUpDown = newUpDown(0, 1000, 100);
            this.firstDropUpDown = newUpDown(0, 100, 0);
            this.secondDropUpDown = newUpDown(0, 100, 0);
            this.clubTextBox = new System.Windows.Forms.TextBox();
            this.cdTextBox = new System.Windows.Forms.TextBox();
            this.onlineEntryCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // Combo items follow the order of Contest.Format and Contest.LandingFormat.
            this.formatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.formatComboBox.Items.AddRange(new object[] { "Seeded Man on Man", "Man on Man", "Open winch raw scores" });
            this.landingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.landingComboBox.Items.AddRange(new object[] { "Landings as bonus", "Landings normalized", "Landing C-Delta" });
            this.landingComboBox.SelectedIndexChanged += new System.EventHandler(this.landingComboBox_SelectedIndexChanged);
            this.cDeltaMaxUpDown.Enabled = false;
            this.startingGroupTextBox.Text = "A";
            this.startingGroupTextBox.MaxLength = 1;
            this.onlineEntryCheckBox.Text = "Online score entry allowed";

            addRow(0, "Contest name", this.nameTextBox, 300);
            addRow(1, "Date", this.datePicker, 120);
            addRow(2, "Description", this.descriptionTextBox, 300);
            addRow(3, "Format", this.formatComboBox, 200);
            addRow(4, "Landing format", this.landingComboBox, 200);
            addRow(5, "C-Delta max", this.cDeltaMaxUpDown, 80);
            addRow(6, "Group size", this.groupSizeUpDown, 80);
            addRow(7, "Starting group", this.startingGroupTextBox, 40);
            addRow(8, "Minimum landing", this.minLandingUpDown, 80);
            addRow(9, "Maximum landing", this.maxLandingUpDown, 80);
            addRow(10, "First drop round", this.firstDropUpDown, 80);
            addRow(11, "Second drop round", this.secondDropUpDown, 80);
            addRow(12, "Club", this.clubTextBox, 300);
            addRow(13, "Contest director", this.cdTextBox, 300);
            addRow(14, "", this.onlineEntryCheckBox, 300);

            this.okButton.Location = new System.Drawing.Point(270, 470);
            this.okButton.Size = new System.Drawing.Size(90, 30);
            this.okButton.TabIndex = 15;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(365, 470);
            this.cancelButton.Size = new System.Drawing.Size(90, 30);
            this.cancelButton.TabIndex = 16;
            this.cancelButton.Text = "Cancel";

            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(470, 512);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ContestSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.ContestSettingsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
