namespace com.ZenleTo.ESLScore
{
    partial class EditPilotListForm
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
            this.components = new System.ComponentModel.Container();
            this.doneButton = new System.Windows.Forms.Button();
            this.pilotsInContestLabel = new System.Windows.Forms.Label();
            this.pilotsAvailableLabel = new System.Windows.Forms.Label();
            this.pilotDataGridView = new System.Windows.Forms.DataGridView();
            this.ShortName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AMANumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PilotID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pilotBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ESLMasterDB = new com.ZenleTo.ESLScore.ESLMasterDataSet();
            this.pilotTableAdapter = new com.ZenleTo.ESLScore.ESLMasterDataSetTableAdapters.PilotTableAdapter();
            this.contestPilotDataGridView = new System.Windows.Forms.DataGridView();
            this.ContestShortName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ContestAMANumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ContestPilotID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contestPilotBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ESLScoreDB = new com.ZenleTo.ESLScore.ESLScoreDB();
            this.contestPilotTableAdapter = new com.ZenleTo.ESLScore.ESLScoreDBTableAdapters.PilotTableAdapter();
            this.instructionLabel = new System.Windows.Forms.Label();
            this.newPilotButton = new System.Windows.Forms.Button();
            this.deletePilotContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deletePilotFromMaster = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pilotDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pilotBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ESLMasterDB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contestPilotDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contestPilotBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ESLScoreDB)).BeginInit();
            this.deletePilotContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // doneButton
            // 
            this.doneButton.Location = new System.Drawing.Point(767, 164);
            this.doneButton.Margin = new System.Windows.Forms.Padding(6);
            this.doneButton.Name = "doneButton";
            this.doneButton.Size = new System.Drawing.Size(150, 44);
            this.doneButton.TabIndex = 2;
            this.doneButton.Text = "Done";
            this.doneButton.UseVisualStyleBackColor = true;
            this.doneButton.Click += new System.EventHandler(this.doneButton_Click);
            // 
            // pilotsInContestLabel
            // 
            this.pilotsInContestLabel.AutoSize = true;
            this.pilotsInContestLabel.Location = new System.Drawing.Point(426, 31);
            this.pilotsInContestLabel.Name = "pilotsInContestLabel";
            this.pilotsInContestLabel.Size = new System.Drawing.Size(170, 25);
            this.pilotsInContestLabel.TabIndex = 4;
            this.pilotsInContestLabel.Text = "Pilots in contest:";
            // 
            // pilotsAvailableLabel
            // 
            this.pilotsAvailableLabel.AutoSize = true;
            this.pilotsAvailableLabel.Location = new System.Drawing.Point(29, 31);
            this.pilotsAvailableLabel.Name = "pilotsAvailableLabel";
            this.pilotsAvailableLabel.Size = new System.Drawing.Size(201, 25);
            this.pilotsAvailableLabel.TabIndex = 5;
            this.pilotsAvailableLabel.Text = "Pilots still available:";
            // 
            // pilotDataGridView
            // 
            this.pilotDataGridView.AllowUserToAddRows = false;
            this.pilotDataGridView.AllowUserToDeleteRows = false;
            this.pilotDataGridView.AutoGenerateColumns = false;
            this.pilotDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.pilotDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.pilotDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.pilotDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ShortName,
            this.AMANumber,
            this.PilotID});
            this.pilotDataGridView.DataSource = this.pilotBindingSource;
            this.pilotDataGridView.Location = new System.Drawing.Point(34, 71);
            this.pilotDataGridView.Name = "pilotDataGridView";
            this.pilotDataGridView.ReadOnly = true;
            this.pilotDataGridView.RowHeadersVisible = false;
            this.pilotDataGridView.RowTemplate.Height = 30;
            this.pilotDataGridView.RowTemplate.ReadOnly = true;
            this.pilotDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.pilotDataGridView.Size = new System.Drawing.Size(338, 345);
            this.pilotDataGridView.TabIndex = 6;
            this.pilotDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.pilotDataGridView_CellDoubleClick);
            this.pilotDataGridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pilotDataGridView_MouseUp);
            // 
            // ShortName
            // 
            this.ShortName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ShortName.DataPropertyName = "ShortName";
            this.ShortName.HeaderText = "Name";
            this.ShortName.Name = "ShortName";
            this.ShortName.ReadOnly = true;
            // 
            // AMANumber
            // 
            this.AMANumber.DataPropertyName = "AMANumber";
            this.AMANumber.HeaderText = "AMANumber";
            this.AMANumber.Name = "AMANumber";
            this.AMANumber.ReadOnly = true;
            this.AMANumber.Visible = false;
            // 
            // PilotID
            // 
            this.PilotID.DataPropertyName = "PilotID";
            this.PilotID.HeaderText = "PilotID";
            this.PilotID.Name = "PilotID";
            this.PilotID.ReadOnly = true;
            this.PilotID.Visible = false;
            // 
            // pilotBindingSource
            // 
            this.pilotBindingSource.DataMember = "Pilot";
            this.pilotBindingSource.DataSource = this.ESLMasterDB;
            // 
            // ESLMasterDB
            // 
            this.ESLMasterDB.DataSetName = "ESLMasterDB";
            this.ESLMasterDB.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // pilotTableAdapter
            // 
            this.pilotTableAdapter.ClearBeforeFill = true;
            // 
            // contestPilotDataGridView
            // 
            this.contestPilotDataGridView.AllowUserToAddRows = false;
            this.contestPilotDataGridView.AllowUserToDeleteRows = false;
            this.contestPilotDataGridView.AutoGenerateColumns = false;
            this.contestPilotDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.contestPilotDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.contestPilotDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.contestPilotDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ContestShortName,
            this.ContestAMANumber,
            this.ContestPilotID});
            this.contestPilotDataGridView.DataSource = this.contestPilotBindingSource;
            this.contestPilotDataGridView.Location = new System.Drawing.Point(420, 71);
            this.contestPilotDataGridView.Name = "contestPilotDataGridView";
            this.contestPilotDataGridView.ReadOnly = true;
            this.contestPilotDataGridView.RowHeadersVisible = false;
            this.contestPilotDataGridView.RowTemplate.Height = 30;
            this.contestPilotDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.contestPilotDataGridView.Size = new System.Drawing.Size(338, 345);
            this.contestPilotDataGridView.TabIndex = 7;
            this.contestPilotDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.contestPilotDataGridView_CellDoubleClick);
            // 
            // ContestShortName
            // 
            this.ContestShortName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ContestShortName.DataPropertyName = "ShortName";
            this.ContestShortName.HeaderText = "Name";
            this.ContestShortName.Name = "ContestShortName";
            this.ContestShortName.ReadOnly = true;
            // 
            // ContestAMANumber
            // 
            this.ContestAMANumber.DataPropertyName = "AMANumber";
            this.ContestAMANumber.HeaderText = "AMANumber";
            this.ContestAMANumber.Name = "ContestAMANumber";
            this.ContestAMANumber.ReadOnly = true;
            this.ContestAMANumber.Visible = false;
            // 
            // ContestPilotID
            // 
            this.ContestPilotID.DataPropertyName = "PilotID";
            this.ContestPilotID.HeaderText = "PilotID";
            this.ContestPilotID.Name = "ContestPilotID";
            this.ContestPilotID.ReadOnly = true;
            this.ContestPilotID.Visible = false;
            // 
            // contestPilotBindingSource
            // 
            this.contestPilotBindingSource.DataMember = "Pilot";
            this.contestPilotBindingSource.DataSource = this.ESLScoreDB;
            // 
            // ESLScoreDB
            // 
            this.ESLScoreDB.DataSetName = "ESLScoreDB";
            this.ESLScoreDB.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // contestPilotTableAdapter
            // 
            this.contestPilotTableAdapter.ClearBeforeFill = true;
            // 
            // instructionLabel
            // 
            this.instructionLabel.AutoSize = true;
            this.instructionLabel.Location = new System.Drawing.Point(176, 434);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.Size = new System.Drawing.Size(460, 25);
            this.instructionLabel.TabIndex = 8;
            this.instructionLabel.Text = "Double-click a pilot to move them between lists";
            // 
            // newPilotButton
            // 
            this.newPilotButton.Location = new System.Drawing.Point(767, 71);
            this.newPilotButton.Margin = new System.Windows.Forms.Padding(6);
            this.newPilotButton.Name = "newPilotButton";
            this.newPilotButton.Size = new System.Drawing.Size(150, 44);
            this.newPilotButton.TabIndex = 2;
            this.newPilotButton.Text = "New Pilot ...";
            this.newPilotButton.UseVisualStyleBackColor = true;
            this.newPilotButton.Click += new System.EventHandler(this.newPilotButton_Click);
            // 
            // deletePilotContextMenuStrip
            // 
            this.deletePilotContextMenuStrip.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deletePilotContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deletePilotFromMaster});
            this.deletePilotContextMenuStrip.Name = "deletePilotContextMenuStrip";
            this.deletePilotContextMenuStrip.ShowImageMargin = false;
            this.deletePilotContextMenuStrip.Size = new System.Drawing.Size(308, 34);
            // 
            // deletePilotFromMaster
            // 
            this.deletePilotFromMaster.Name = "deletePilotFromMaster";
            this.deletePilotFromMaster.Size = new System.Drawing.Size(307, 30);
            this.deletePilotFromMaster.Text = "Delete Pilot From Master...";
            this.deletePilotFromMaster.Click += new System.EventHandler(this.deletePilotFromMaster_Click);
            // 
            // EditPilotListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(930, 484);
            this.Controls.Add(this.instructionLabel);
            this.Controls.Add(this.contestPilotDataGridView);
            this.Controls.Add(this.pilotDataGridView);
            this.Controls.Add(this.pilotsAvailableLabel);
            this.Controls.Add(this.pilotsInContestLabel);
            this.Controls.Add(this.newPilotButton);
            this.Controls.Add(this.doneButton);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditPilotListForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Pilot List";
            this.Load += new System.EventHandler(this.EditPilotListForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pilotDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pilotBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ESLMasterDB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contestPilotDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contestPilotBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ESLScoreDB)).EndInit();
            this.deletePilotContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button doneButton;
        private System.Windows.Forms.Label pilotsInContestLabel;
        private System.Windows.Forms.Label pilotsAvailableLabel;
        private System.Windows.Forms.DataGridView pilotDataGridView;
        private ESLMasterDataSet ESLMasterDB;
        private System.Windows.Forms.BindingSource pilotBindingSource;
        private com.ZenleTo.ESLScore.ESLMasterDataSetTableAdapters.PilotTableAdapter pilotTableAdapter;
        private System.Windows.Forms.DataGridView contestPilotDataGridView;
        private ESLScoreDB ESLScoreDB;
        private System.Windows.Forms.BindingSource contestPilotBindingSource;
        private com.ZenleTo.ESLScore.ESLScoreDBTableAdapters.PilotTableAdapter contestPilotTableAdapter;
        private System.Windows.Forms.Label instructionLabel;
        private System.Windows.Forms.Button newPilotButton;
        private System.Windows.Forms.ContextMenuStrip deletePilotContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem deletePilotFromMaster;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShortName;
        private System.Windows.Forms.DataGridViewTextBoxColumn AMANumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn PilotID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ContestShortName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ContestAMANumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn ContestPilotID;
    }
}
