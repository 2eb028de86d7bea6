namespace com.ZenleTo.ESLScore
{
    partial class CreateContestFromInternetForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.StatusLabel = new System.Windows.Forms.Label();
            this.siteLabel = new System.Windows.Forms.Label();
            this.userIdLabel = new System.Windows.Forms.Label();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.cbSite = new System.Windows.Forms.ComboBox();
            this.ContestSiteUserId = new System.Windows.Forms.TextBox();
            this.ContestSitePassword = new System.Windows.Forms.TextBox();
            this.SavePasswordCheckBox = new System.Windows.Forms.CheckBox();
            this.ListContests = new System.Windows.Forms.Button();
            this.MyCancelButton = new System.Windows.Forms.Button();
            this.contestGridView = new System.Windows.Forms.DataGridView();
            this.SelectColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ContestColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StartDateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EndDateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CreateContests = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.contestGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // StatusLabel
            // 
            this.StatusLabel.Location = new System.Drawing.Point(12, 9);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(560, 23);
            this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // siteLabel
            // 
            this.siteLabel.Location = new System.Drawing.Point(20, 44);
            this.siteLabel.Size = new System.Drawing.Size(90, 23);
            this.siteLabel.Text = "Site:";
            this.siteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // userIdLabel
            // 
            this.userIdLabel.Location = new System.Drawing.Point(20, 74);
            this.userIdLabel.Size = new System.Drawing.Size(90, 23);
            this.userIdLabel.Text = "User ID:";
            this.userIdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // passwordLabel
            // 
            this.passwordLabel.Location = new System.Drawing.Point(20, 104);
            this.passwordLabel.Size = new System.Drawing.Size(90, 23);
            this.passwordLabel.Text = "Password:";
            this.passwordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbSite
            // 
            this.cbSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSite.Location = new System.Drawing.Point(116, 44);
            this.cbSite.Name = "cbSite";
            this.cbSite.Size = new System.Drawing.Size(250, 23);
            this.cbSite.SelectedIndexChanged += new System.EventHandler(this.cbSite_SelectedIndexChanged);
            // 
            // ContestSiteUserId
            // 
            this.ContestSiteUserId.Location = new System.Drawing.Point(116, 74);
            this.ContestSiteUserId.Name = "ContestSiteUserId";
            this.ContestSiteUserId.Size = new System.Drawing.Size(250, 23);
            // 
            // ContestSitePassword
            // 
            this.ContestSitePassword.Location = new System.Drawing.Point(116, 104);
            this.ContestSitePassword.Name = "ContestSitePassword";
            this.ContestSitePassword.Size = new System.Drawing.Size(250, 23);
            this.ContestSitePassword.UseSystemPasswordChar = true;
            // 
            // SavePasswordCheckBox
            // 
            this.SavePasswordCheckBox.Location = new System.Drawing.Point(116, 134);
            this.SavePasswordCheckBox.Name = "SavePasswordCheckBox";
            this.SavePasswordCheckBox.Size = new System.Drawing.Size(150, 23);
            this.SavePasswordCheckBox.Text = "Save Password";
            // 
            // ListContests
            // 
            this.ListContests.Location = new System.Drawing.Point(422, 44);
            this.ListContests.Name = "ListContests";
            this.ListContests.Size = new System.Drawing.Size(130, 30);
            this.ListContests.Text = "List Contests";
            this.ListContests.Click += new System.EventHandler(this.ListContests_Click);
            // 
            // MyCancelButton
            // 
            this.MyCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.MyCancelButton.Location = new System.Drawing.Point(422, 98);
            this.MyCancelButton.Name = "MyCancelButton";
            this.MyCancelButton.Size = new System.Drawing.Size(130, 30);
            this.MyCancelButton.Text = "Cancel";
            // 
            // contestGridView
            // 
            this.contestGridView.AllowUserToAddRows = false;
            this.contestGridView.AllowUserToDeleteRows = false;
            this.contestGridView.AllowUserToResizeRows = false;
            this.contestGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.contestGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SelectColumn,
            this.ContestColumn,
            this.StartDateColumn,
            this.EndDateColumn});
            this.contestGridView.Location = new System.Drawing.Point(12, 170);
            this.contestGridView.MultiSelect = false;
            this.contestGridView.Name = "contestGridView";
            this.contestGridView.RowHeadersVisible = false;
            this.contestGridView.Size = new System.Drawing.Size(560, 220);
            // 
            // SelectColumn
            // 
            this.SelectColumn.HeaderText = "";
            this.SelectColumn.Name = "SelectColumn";
            this.SelectColumn.Width = 30;
            // 
            // ContestColumn
            // 
            this.ContestColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ContestColumn.DataPropertyName = "EventName";
            this.ContestColumn.HeaderText = "Contest";
            this.ContestColumn.Name = "ContestColumn";
            this.ContestColumn.ReadOnly = true;
            // 
            // StartDateColumn
            // 
            this.StartDateColumn.DataPropertyName = "StartDate";
            this.StartDateColumn.DefaultCellStyle.Format = "d";
            this.StartDateColumn.HeaderText = "Start";
            this.StartDateColumn.Name = "StartDateColumn";
            this.StartDateColumn.ReadOnly = true;
            // 
            // EndDateColumn
            // 
            this.EndDateColumn.DataPropertyName = "EndDate";
            this.EndDateColumn.DefaultCellStyle.Format = "d";
            this.EndDateColumn.HeaderText = "End";
            this.EndDateColumn.Name = "EndDateColumn";
            this.EndDateColumn.ReadOnly = true;
            // 
            // CreateContests
            // 
            this.CreateContests.Location = new System.Drawing.Point(172, 400);
            this.CreateContests.Name = "CreateContests";
            this.CreateContests.Size = new System.Drawing.Size(240, 34);
            this.CreateContests.Text = "Create Selected Contests";
            this.CreateContests.Click += new System.EventHandler(this.CreateContests_Click);
            // 
            // CreateContestFromInternetForm
            // 
            this.CancelButton = this.MyCancelButton;
            this.ClientSize = new System.Drawing.Size(584, 446);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.siteLabel);
            this.Controls.Add(this.userIdLabel);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.cbSite);
            this.Controls.Add(this.ContestSiteUserId);
            this.Controls.Add(this.ContestSitePassword);
            this.Controls.Add(this.SavePasswordCheckBox);
            this.Controls.Add(this.ListContests);
            this.Controls.Add(this.MyCancelButton);
            this.Controls.Add(this.contestGridView);
            this.Controls.Add(this.CreateContests);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateContestFromInternetForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Load Contest From Internet";
            ((System.ComponentModel.ISupportInitialize)(this.contestGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.Label siteLabel;
        private System.Windows.Forms.Label userIdLabel;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.ComboBox cbSite;
        private System.Windows.Forms.TextBox ContestSiteUserId;
        private System.Windows.Forms.TextBox ContestSitePassword;
        private System.Windows.Forms.CheckBox SavePasswordCheckBox;
        private System.Windows.Forms.Button ListContests;
        private System.Windows.Forms.Button MyCancelButton;
        private System.Windows.Forms.DataGridView contestGridView;
        private System.Windows.Forms.DataGridViewCheckBoxColumn SelectColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ContestColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn StartDateColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn EndDateColumn;
        private System.Windows.Forms.Button CreateContests;
    }
}
