namespace com.ZenleTo.ESLScore
{
    partial class LinkToWebForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.OkButton = new System.Windows.Forms.Button();
            this.MyCancelButton = new System.Windows.Forms.Button();
            this.SavePasswordCheckBox = new System.Windows.Forms.CheckBox();
            this.ContestSitePassword = new System.Windows.Forms.TextBox();
            this.ContestSiteUserId = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.userIdLabel = new System.Windows.Forms.Label();
            this.siteLabel = new System.Windows.Forms.Label();
            this.ListContests = new System.Windows.Forms.Button();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.contestGridView = new System.Windows.Forms.BoundListDataGridView();
            this.ContestColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ContestId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbSite = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.contestGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point(231, 517);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(286, 44);
            this.OkButton.TabIndex = 5;
            this.OkButton.Text = "Link To Selected Contest";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // MyCancelButton
            // 
            this.MyCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.MyCancelButton.Location = new System.Drawing.Point(577, 119);
            this.MyCancelButton.Name = "MyCancelButton";
            this.MyCancelButton.Size = new System.Drawing.Size(150, 44);
            this.MyCancelButton.TabIndex = 6;
            this.MyCancelButton.Text = "Cancel";
            this.MyCancelButton.UseVisualStyleBackColor = true;
            // 
            // SavePasswordCheckBox
            // 
            this.SavePasswordCheckBox.AutoSize = true;
            this.SavePasswordCheckBox.Location = new System.Drawing.Point(231, 172);
            this.SavePasswordCheckBox.Name = "SavePasswordCheckBox";
            this.SavePasswordCheckBox.Size = new System.Drawing.Size(180, 29);
            this.SavePasswordCheckBox.TabIndex = 15;
            this.SavePasswordCheckBox.Text = "Save Password";
            this.SavePasswordCheckBox.UseVisualStyleBackColor = true;
            // 
            // ContestSitePassword
            // 
            this.ContestSitePassword.Location = new System.Drawing.Point(231, 126);
            this.ContestSitePassword.Name = "ContestSitePassword";
            this.ContestSitePassword.PasswordChar = '?';
            this.ContestSitePassword.Size = new System.Drawing.Size(303, 31);
            this.ContestSitePassword.TabIndex = 14;
            this.ContestSitePassword.UseSystemPasswordChar = true;
            // 
            // ContestSiteUserId
            // 
            this.ContestSiteUserId.Location = new System.Drawing.Point(231, 89);
            this.ContestSiteUserId.Name = "ContestSiteUserId";
            this.ContestSiteUserId.Size = new System.Drawing.Size(303, 31);
            this.ContestSiteUserId.TabIndex = 12;
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(102, 129);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(112, 25);
            this.passwordLabel.TabIndex = 13;
            this.passwordLabel.Text = "Password:";
            // 
            // userIdLabel
            // 
            this.userIdLabel.AutoSize = true;
            this.userIdLabel.Location = new System.Drawing.Point(125, 92);
            this.userIdLabel.Name = "userIdLabel";
            this.userIdLabel.Size = new System.Drawing.Size(89, 25);
            this.userIdLabel.TabIndex = 11;
            this.userIdLabel.Text = "User ID:";
            // 
            // siteLabel
            // 
            this.siteLabel.AutoSize = true;
            this.siteLabel.Location = new System.Drawing.Point(159, 55);
            this.siteLabel.Name = "siteLabel";
            this.siteLabel.Size = new System.Drawing.Size(55, 25);
            this.siteLabel.TabIndex = 9;
            this.siteLabel.Text = "Site:";
            // 
            // ListContests
            // 
            this.ListContests.Location = new System.Drawing.Point(577, 45);
            this.ListContests.Name = "ListContests";
            this.ListContests.Size = new System.Drawing.Size(150, 44);
            this.ListContests.TabIndex = 16;
            this.ListContests.Text = "List Contests";
            this.ListContests.UseVisualStyleBackColor = true;
            this.ListContests.Click += new System.EventHandler(this.ListContests_Click);
            // 
            // StatusLabel
            // 
            this.StatusLabel.Location = new System.Drawing.Point(12, 9);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(746, 30);
            this.StatusLabel.TabIndex = 17;
            this.StatusLabel.Text = "Status goes here";
            this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // contestGridView
            // 
            this.contestGridView.AllowUserToAddRows = false;
            this.contestGridView.AllowUserToDeleteRows = false;
            this.contestGridView.AllowUserToResizeColumns = false;
            this.contestGridView.AllowUserToResizeRows = false;
            this.contestGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.contestGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ContestColumn,
            this.ContestId});
            this.contestGridView.Location = new System.Drawing.Point(36, 228);
            this.contestGridView.MultiSelect = false;
            this.contestGridView.Name = "contestGridView";
            this.contestGridView.ReadOnly = true;
            this.contestGridView.RowHeadersVisible = false;
            this.contestGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.contestGridView.Size = new System.Drawing.Size(702, 260);
            this.contestGridView.TabIndex = 18;
            this.contestGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.contestGridView_RowsAdded);
            // 
            // ContestColumn
            // 
            this.ContestColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ContestColumn.HeaderText = "Contest";
            this.ContestColumn.Name = "ContestColumn";
            this.ContestColumn.ReadOnly = true;
            // 
            // ContestId
            // 
            this.ContestId.HeaderText = "ContestId";
            this.ContestId.Name = "ContestId";
            this.ContestId.ReadOnly = true;
            this.ContestId.Visible = false;
            // 
            // cbSite
            // 
            this.cbSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSite.FormattingEnabled = true;
            this.cbSite.Location = new System.Drawing.Point(231, 51);
            this.cbSite.Name = "cbSite";
            this.cbSite.Size = new System.Drawing.Size(303, 33);
            this.cbSite.TabIndex = 19;
            this.cbSite.SelectedIndexChanged += new System.EventHandler(this.cbSite_SelectedIndexChanged);
            // 
            // LinkToWebForm
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.MyCancelButton;
            this.ClientSize = new System.Drawing.Size(770, 596);
            this.Controls.Add(this.cbSite);
            this.Controls.Add(this.contestGridView);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.ListContests);
            this.Controls.Add(this.SavePasswordCheckBox);
            this.Controls.Add(this.ContestSitePassword);
            this.Controls.Add(this.ContestSiteUserId);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.userIdLabel);
            this.Controls.Add(this.siteLabel);
            this.Controls.Add(this.MyCancelButton);
            this.Controls.Add(this.OkButton);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "LinkToWebForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Link To Web";
            this.Load += new System.EventHandler(this.LinkToWebForm_Load);
            this.Shown += new System.EventHandler(this.LinkToWebForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.contestGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button MyCancelButton;
        private System.Windows.Forms.CheckBox SavePasswordCheckBox;
        private System.Windows.Forms.TextBox ContestSitePassword;
        private System.Windows.Forms.TextBox ContestSiteUserId;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.Label userIdLabel;
        private System.Windows.Forms.Label siteLabel;
        private System.Windows.Forms.Button ListContests;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.DataGridView contestGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn ContestColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ContestId;
        private System.Windows.Forms.ComboBox cbSite;
    }
}
