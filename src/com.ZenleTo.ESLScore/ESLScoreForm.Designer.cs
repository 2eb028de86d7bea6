using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    partial class ESLScoreForm
    {
        // Print menu items whose handlers had no field.
        private ToolStripMenuItem scoringDetailByFlightGroupToolStripMenuItem;
        private ToolStripMenuItem groupAssignmentsByRoundoldToolStripMenuItem;
        private ToolStripMenuItem groupAssignmentsByPilothandoutsToolStripMenuItem;

        private static ToolStripMenuItem MenuItem(string name, string text, EventHandler click = null)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text) { Name = name };
            if (click != null)
            {
                item.Click += click;
            }
            return item;
        }

        private static T Column<T>(string name, string header, string property = null, bool readOnly = true, bool visible = true, int width = 80)
            where T : DataGridViewColumn, new()
        {
            return new T { Name = name, HeaderText = header, DataPropertyName = property, ReadOnly = readOnly, Visible = visible, Width = width };
        }

        private static DataGridView Grid(string name, bool readOnly, bool addDelete, params DataGridViewColumn[] columns)
        {
            DataGridView grid = new RowValidatingDataGridView
            {
                Name = name, Dock = DockStyle.Fill, AutoGenerateColumns = false, ReadOnly = readOnly,
                AllowUserToAddRows = addDelete, AllowUserToDeleteRows = addDelete, RowHeadersWidth = 24
            };
            grid.Columns.AddRange(columns);
            return grid;
        }

        private static Label NewLabel(string name, string text, int x, int y)
        {
            return new Label { Name = name, Text = text, Location = new Point(x, y), AutoSize = true };
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();

            // Data components: the two data sets the grids bind to and the master database adapters.
            this.ESLScoreDB = new ESLScoreDB();
            this.ESLMasterDB = new ESLMasterDataSet();
            this.ESLMasterTableAdapter = new ESLMasterDataSetTableAdapters.PilotTableAdapter();
            this.webProviderTableAdapter = new ESLMasterDataSetTableAdapters.WebProviderTableAdapter();
            this.flightsByRoundBindingSource = new BindingSource(this.components) { DataSource = this.ESLScoreDB, DataMember = "FlightsByRound" };
            this.ESLMasterPilotBindingSource = new BindingSource(this.components) { DataSource = this.ESLMasterDB, DataMember = "Pilot" };
            this.webProviderBindingSource = new BindingSource(this.components) { DataSource = this.ESLMasterDB, DataMember = "WebProvider" };
            this.onlineScoreCheckTimer = new Timer(this.components);
            this.onlineScoreCheckTimer.Tick += this.onlineScoreCheckTimer_Tick;
            this.helpProvider1 = new HelpProvider { HelpNamespace = "ESLScore.chm" };

            // Menus
            this.newContestToolStripMenuItem = MenuItem("newContestToolStripMenuItem", "&New contest...", this.newContestToolStripMenuItem_Click);
            this.openContestToolStripMenuItem = MenuItem("openContestToolStripMenuItem", "&Open contest...", this.openContestToolStripMenuItem_Click);
            this.loadContestFromInternetToolStripMenuItem = MenuItem("loadContestFromInternetToolStripMenuItem", "Load contest(s) from internet...", this.loadContestFromInternetToolStripMenuItem_Click);
            this.createContestFromSpreadsheetToolStripMenuItem = MenuItem("createContestFromSpreadsheetToolStripMenuItem", "Create contest from spreadsheet...", this.createContestFromSpreadsheetToolStripMenuItem_Click);
            this.exportStandingsToSpreadsheetToolStripMenuItem = MenuItem("exportStandingsToSpreadsheetToolStripMenuItem", "Export standings to spreadsheet...", this.standingsToSpreadsheetToolStripMenuItem_Click);
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.exitToolStripMenuItem = MenuItem("exitToolStripMenuItem", "E&xit", this.exitToolStripMenuItem_Click);
            this.fileToolStripMenuItem = MenuItem("fileToolStripMenuItem", "&File");
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.newContestToolStripMenuItem, this.openContestToolStripMenuItem, this.loadContestFromInternetToolStripMenuItem,
                this.createContestFromSpreadsheetToolStripMenuItem, this.exportStandingsToSpreadsheetToolStripMenuItem,
                this.toolStripSeparator1, this.exitToolStripMenuItem });

            this.changeContestInfoToolStripMenuItem = MenuItem("changeContestInfoToolStripMenuItem", "Change contest info...", this.changeContestInfoToolStripMenuItem_Click);
            this.addRemovePilotsToolStripMenuItem = MenuItem("addRemovePilotsToolStripMenuItem", "Add/remove pilots...", this.addRemovePilotsToolStripMenuItem_Click);
            this.contestToolStripMenuItem = MenuItem("contestToolStripMenuItem", "&Contest");
            this.contestToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.changeContestInfoToolStripMenuItem, this.addRemovePilotsToolStripMenuItem });

            this.startNewRoundToolStripMenuItem = MenuItem("startNewRoundToolStripMenuItem", "Start seeded round", this.startNewRoundToolStripMenuItem_Click);
            this.previewSeededRoundToolStripMenuItem = MenuItem("previewSeededRoundToolStripMenuItem", "Preview seeded round", this.previewSeededRoundToolStripMenuItem_Click);
            this.startOpenWinchRoundToolStripMenuItem = MenuItem("startOpenWinchRoundToolStripMenuItem", "Start open winch round", this.startOpenWinchRoundToolStripMenuItem_Click);
            this.generateRandomMOMGroupsToolStripMenuItem = MenuItem("generateRandomMOMGroupsToolStripMenuItem", "Generate random MOM groups...", this.generateRandomMOMGroupsToolStripMenuItem_Click);
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.deleteRoundToolStripMenuItem = MenuItem("deleteRoundToolStripMenuItem", "Delete round", this.deleteRoundToolStripMenuItem_Click);
            this.deleteAllRoundsToolStripMenuItem = MenuItem("deleteAllRoundsToolStripMenuItem", "Delete all rounds", this.deleteAllRoundsToolStripMenuItem_Click);
            this.roundToolStripMenuItem = MenuItem("roundToolStripMenuItem", "&Round");
            this.roundToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.startNewRoundToolStripMenuItem, this.previewSeededRoundToolStripMenuItem, this.startOpenWinchRoundToolStripMenuItem,
                this.generateRandomMOMGroupsToolStripMenuItem, this.toolStripSeparator2, this.deleteRoundToolStripMenuItem,
                this.deleteAllRoundsToolStripMenuItem });
            this.roundToolStripMenuItem.DropDownOpening += this.roundToolStripMenuItem_DropDownOpening;

            this.groupAssignmentsToolStripMenuItem = MenuItem("groupAssignmentsToolStripMenuItem", "Group assignments...", this.groupAssignmentsToolStripMenuItem_Click);
            this.groupAssignmentsByRoundoldToolStripMenuItem = MenuItem("groupAssignmentsByRoundoldToolStripMenuItem", "Group assignments by round...", this.groupAssignmentsByRoundoldToolStripMenuItem_Click);
            this.groupAssignmentsByPilothandoutsToolStripMenuItem = MenuItem("groupAssignmentsByPilothandoutsToolStripMenuItem", "Group assignments by pilot (handouts)...", this.groupAssignmentsByPilothandoutsToolStripMenuItem_Click);
            this.scoringWorksheetsToolStripMenuItem = MenuItem("scoringWorksheetsToolStripMenuItem", "Scoring worksheets...", this.scoringWorksheetsToolStripMenuItem_Click);
            this.standingsToolStripMenuItem = MenuItem("standingsToolStripMenuItem", "Standings...", this.contestStandingsToolStripMenuItem_Click);
            this.scoringDetailByFlightGroupToolStripMenuItem = MenuItem("scoringDetailByFlightGroupToolStripMenuItem", "Scoring detail by flight group", this.scoringDetailByFlightGroupToolStripMenuItem_Click);
            this.pilotReportCardsToolStripMenuItem = MenuItem("pilotReportCardsToolStripMenuItem", "Pilot report cards...", this.pilotReportCardsToolStripMenuItem_Click);
            this.twoDayGrandChampionToolStripMenuItem = MenuItem("twoDayGrandChampionToolStripMenuItem", "Two day grand champion...", this.twoDayGrandChampionToolStripMenuItem_Click);
            this.combinedExpertSportsmanRankingsToolStripMenuItem = MenuItem("combinedExpertSportsmanRankingsToolStripMenuItem", "Combined expert/sportsman rankings...", this.combinedExpertSportsmanRankingsToolStripMenuItem_Click);
            this.afterContestReportsToolStripMenuItem = MenuItem("afterContestReportsToolStripMenuItem", "After contest reports");
            this.afterContestReportsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.pilotReportCardsToolStripMenuItem, this.twoDayGrandChampionToolStripMenuItem, this.combinedExpertSportsmanRankingsToolStripMenuItem });
            this.printToolStripMenuItem = MenuItem("printToolStripMenuItem", "&Print");
            this.printToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.groupAssignmentsToolStripMenuItem, this.groupAssignmentsByRoundoldToolStripMenuItem,
                this.groupAssignmentsByPilothandoutsToolStripMenuItem, this.scoringWorksheetsToolStripMenuItem,
                this.standingsToolStripMenuItem, this.scoringDetailByFlightGroupToolStripMenuItem, this.afterContestReportsToolStripMenuItem });

            // Shown only with the /test and /admin switches (MainForm_Load).
            this.addRandomPilotsToolStripMenuItem = MenuItem("addRandomPilotsToolStripMenuItem", "Add random pilots...", this.addRandomPilotsToolStripMenuItem_Click);
            this.addRandomScoresToolStripMenuItem = MenuItem("addRandomScoresToolStripMenuItem", "Add random scores", this.AddRandomScores_Click);
            this.testToolStripMenuItem = MenuItem("testToolStripMenuItem", "&Test");
            this.testToolStripMenuItem.Visible = false;
            this.testToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.addRandomPilotsToolStripMenuItem, this.addRandomScoresToolStripMenuItem });
            this.testToolStripMenuItem.DropDownOpening += this.testToolStripMenuItem_DropDownOpening;
            this.importMasterPilotsFromSpreadsheetToolStripMenuItem = MenuItem("importMasterPilotsFromSpreadsheetToolStripMenuItem", "Import master pilots from spreadsheet...", this.importMasterPilotsFromSpreadsheetToolStripMenuItem_Click);
            this.adminToolStripMenuItem = MenuItem("adminToolStripMenuItem", "&Admin");
            this.adminToolStripMenuItem.Visible = false;
            this.adminToolStripMenuItem.DropDownItems.Add(this.importMasterPilotsFromSpreadsheetToolStripMenuItem);

            this.userGuideToolStripMenuItem = MenuItem("userGuideToolStripMenuItem", "User guide", this.userGuideToolStripMenuItem_Click);
            this.supportWebsiteToolStripMenuItem = MenuItem("supportWebsiteToolStripMenuItem", "Support forum", this.supportWebsiteToolStripMenuItem_Click);
            this.checkForNewVersionToolStripMenuItem = MenuItem("checkForNewVersionToolStripMenuItem", "Check for new version", this.checkForNewVersionToolStripMenuItem_Click);
            this.aboutToolStripMenuItem = MenuItem("aboutToolStripMenuItem", "&About", this.aboutToolStripMenuItem_Click);
            this.helpToolStripMenuItem = MenuItem("helpToolStripMenuItem", "&Help");
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.userGuideToolStripMenuItem, this.supportWebsiteToolStripMenuItem, this.checkForNewVersionToolStripMenuItem, this.aboutToolStripMenuItem });

            this.menuStrip1 = new MenuStrip { Name = "menuStrip1" };
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.fileToolStripMenuItem, this.contestToolStripMenuItem, this.roundToolStripMenuItem, this.printToolStripMenuItem,
                this.testToolStripMenuItem, this.adminToolStripMenuItem, this.helpToolStripMenuItem });

            // Status strip: web sync button, online scores button and the "Message" label that Status writes to.
            this.ConfigureSyncToWebMenuItem = MenuItem("ConfigureSyncToWebMenuItem", "Configure Web Sync");
            this.AutomaticSyncToWebMenuItem = MenuItem("AutomaticSyncToWebMenuItem", "Automatic");
            this.ManualSyncToWebMenuItem = MenuItem("ManualSyncToWebMenuItem", "Manual");
            this.AutomaticSyncToWebMenuItem.Enabled = this.ManualSyncToWebMenuItem.Enabled = false; // until a link is made
            this.SyncSplitButton = new DefaultItemSplitButton { Text = "Web sync", Name = "SyncSplitButton" };
            this.SyncSplitButton.DropDownItems.AddRange(new ToolStripItem[] {
                this.ConfigureSyncToWebMenuItem, this.AutomaticSyncToWebMenuItem, this.ManualSyncToWebMenuItem });
            this.SyncSplitButton.DropDownItemClicked += this.SyncSplitButton_DropDownItemClicked;
            this.automaticToolStripMenuItem = MenuItem("automaticToolStripMenuItem", "Automatic", this.automaticToolStripMenuItem_Click);
            this.manualToolStripMenuItem = MenuItem("manualToolStripMenuItem", "Manual", this.manualToolStripMenuItem_Click);
            this.disabledToolStripMenuItem = MenuItem("disabledToolStripMenuItem", "Disabled", this.disabledToolStripMenuItem_Click);
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.autopilotToolStripMenuItem = MenuItem("autopilotToolStripMenuItem", "Autopilot...", this.autopilotToolStripMenuItem_Click);
            this.OnlineScoresSplitButton = new ToolStripSplitButton("Online scores") { Name = "OnlineScoresSplitButton", Enabled = false };
            this.OnlineScoresSplitButton.DropDownItems.AddRange(new ToolStripItem[] {
                this.automaticToolStripMenuItem, this.manualToolStripMenuItem, this.disabledToolStripMenuItem,
                this.toolStripSeparator3, this.autopilotToolStripMenuItem });
            this.OnlineScoresSplitButton.ButtonClick += this.OnlineScoresSplitButton_ButtonClick;
            this.OnlineScoresSplitButton.DropDownOpening += this.OnlineScoresSplitButton_DropDownOpening;
            this.Message = new ToolStripStatusLabel { Name = "Message", Spring = true, TextAlign = ContentAlignment.MiddleLeft };
            this.statusStrip1 = new StatusStrip { Name = "statusStrip1" };
            this.statusStrip1.Items.AddRange(new ToolStripItem[] { this.SyncSplitButton, this.OnlineScoresSplitButton, this.Message });

            // Contest tab: header, standings (left), round controls and the flights grid.
            this.contestName = new Label { Name = "contestName", Location = new Point(8, 4), Size = new Size(544, 30), Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold) };
            this.contestDateLabel = NewLabel("contestDateLabel", "Date:", 560, 8);
            this.contestDate = NewLabel("contestDate", "", 640, 8);
            this.contestFormatLabel = NewLabel("contestFormatLabel", "Format:", 560, 28);
            this.contestFormat = NewLabel("contestFormat", "", 640, 28);
            this.contestDescriptionLabel = NewLabel("contestDescriptionLabel", "Description:", 8, 44);
            this.contestDescription = NewLabel("contestDescription", "", 90, 44);
            this.contestHeaderPanel = new Panel { Name = "contestHeaderPanel", Dock = DockStyle.Top, Height = 64 };
            this.contestHeaderPanel.Controls.AddRange(new Control[] {
                this.contestName, this.contestDateLabel, this.contestDate, this.contestFormatLabel, this.contestFormat, this.contestDescriptionLabel, this.contestDescription });

            this.StatusDroppedImage = Column<DataGridViewImageColumn>("StatusDroppedImage", "", width: 24);
            this.ShortName = Column<DataGridViewTextBoxColumn>("ShortName", "Pilot", "ShortName", width: 150);
            this.Channel = Column<DataGridViewTextBoxColumn>("Channel", "Channel", "Channel", width: 60);
            this.ShortFlightClass = Column<DataGridViewTextBoxColumn>("ShortFlightClass", "Class", "ShortFlightClass", width: 50);
            this.SumOfNormalizedScore = Column<DataGridViewTextBoxColumn>("SumOfNormalizedScore", "Score", "SumOfNormalizedScore");
            this.SumOfNormalizedScore.DefaultCellStyle.Format = "N2";
            this.StandingsAvgContestScore = Column<DataGridViewTextBoxColumn>("StandingsAvgContestScore", "Avg", "AvgContestScore", visible: false);
            this.StandingsFlightClass = Column<DataGridViewTextBoxColumn>("StandingsFlightClass", "FlightClass", "FlightClass", visible: false);
            this.PilotID = Column<DataGridViewTextBoxColumn>("PilotID", "PilotID", "PilotID", visible: false);
            this.StatusDropped = Column<DataGridViewCheckBoxColumn>("StatusDropped", "Dropped", "StatusDropped", visible: false);
            this.pilotStandingsDataGridView = Grid("pilotStandingsDataGridView", true, false,
                this.StatusDroppedImage, this.ShortName, this.Channel, this.ShortFlightClass, this.SumOfNormalizedScore,
                this.StandingsAvgContestScore, this.StandingsFlightClass, this.PilotID, this.StatusDropped);
            this.pilotStandingsDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.pilotStandingsDataGridView.RowHeadersVisible = false;
            this.pilotStandingsDataGridView.CellFormatting += this.pilotStandingsDataGridView_CellFormatting;
            this.pilotStandingsDataGridView.MouseUp += this.pilotStandingsDataGridView_MouseUp;
            this.standingsPanel = new Panel { Name = "standingsPanel", Dock = DockStyle.Left, Width = 380 };
            this.standingsPanel.Controls.Add(this.pilotStandingsDataGridView);

            // Exactly five items: the right-click handler removes every item after the fifth.
            this.pilotStandingsDataGridViewStatusToggle = MenuItem("pilotStandingsDataGridViewStatusToggle", "Drop pilot", this.pilotStandingsDataGridViewStatusToggle_Click);
            this.pilotStandingsDataGridViewChangeChannel = MenuItem("pilotStandingsDataGridViewChangeChannel", "Change channel...", this.pilotStandingsDataGridViewChangeChannel_Click);
            this.removePilotFromContestToolStripMenuItem = MenuItem("removePilotFromContestToolStripMenuItem", "Remove pilot from contest", this.removePilotFromContestToolStripMenuItem_Click);
            this.renamePilotToolStripMenuItem = MenuItem("renamePilotToolStripMenuItem", "Rename pilot...", this.renamePilotToolStripMenuItem_Click);
            this.reprintPerforatedScorecardsToolStripMenuItem = MenuItem("reprintPerforatedScorecardsToolStripMenuItem", "Reprint perforated scorecards", this.reprintPerforatedScorecardsToolStripMenuItem_Click);
            this.pilotStandingsDataGridViewContextMenuStrip = new ContextMenuStrip(this.components) { Name = "pilotStandingsDataGridViewContextMenuStrip" };
            this.pilotStandingsDataGridViewContextMenuStrip.Items.AddRange(new ToolStripItem[] {
                this.pilotStandingsDataGridViewStatusToggle, this.pilotStandingsDataGridViewChangeChannel,
                this.removePilotFromContestToolStripMenuItem, this.renamePilotToolStripMenuItem, this.reprintPerforatedScorecardsToolStripMenuItem });
            this.pilotStandingsDataGridViewContextMenuStrip.Opening += this.pilotStandingsDataGridViewContextMenuStrip_Opening;

            this.roundLabel = NewLabel("roundLabel", "Round:", 8, 12);
            this.roundUpDown = new EditTrackingNumericUpDown { Name = "roundUpDown", Location = new Point(60, 8), Width = 50 };
            this.roundUpDown.ValueChanged += this.roundUpDown_ValueChanged;
            this.roundTaskLabel = NewLabel("roundTaskLabel", "Task time:", 124, 12);
            this.roundTaskPicker = new UpDownDateTimePicker { Name = "roundTaskPicker", Location = new Point(192, 8), Width = 70, Format = DateTimePickerFormat.Custom, CustomFormat = "mm:ss", ShowUpDown = true };
            this.roundTaskPicker.ValueChanged += this.roundTaskPicker_ValueChanged;
            this.roundStatus = new Label { Name = "roundStatus", Location = new Point(280, 4), AutoSize = true, Font = new Font(FontFamily.GenericMonospace, 9F) };
            this.roundPanel = new Panel { Name = "roundPanel", Dock = DockStyle.Top, Height = 56 };
            this.roundPanel.Controls.AddRange(new Control[] { this.roundLabel, this.roundUpDown, this.roundTaskLabel, this.roundTaskPicker, this.roundStatus });

            // Column 2 is the first time-entry cell (RowValidated moves there); validation keys on "Min", "Sec", "Lnd".
            this.GroupCode = Column<DataGridViewTextBoxColumn>("GroupCode", "Group", "GroupCode", width: 50);
            this.FlightShortName = Column<DataGridViewTextBoxColumn>("FlightShortName", "Pilot", "ShortName", width: 160);
            this.FlightMinutes = Column<DataGridViewTextBoxColumn>("FlightMinutes", "Min", "FlightMinutes", false, width: 50);
            this.FlightSeconds = Column<DataGridViewTextBoxColumn>("FlightSeconds", "Sec", "FlightSeconds", false, width: 50);
            this.LandingScore = Column<DataGridViewTextBoxColumn>("LandingScore", "Lnd", "LandingScore", false, width: 50);
            this.FlightStatusImage = Column<DataGridViewImageColumn>("FlightStatusImage", "", width: 24);
            this.NormalizedScore = Column<DataGridViewTextBoxColumn>("NormalizedScore", "Score", "NormalizedScore");
            this.NormalizedScore.DefaultCellStyle.Format = "N2";
            this.FlightChannel = Column<DataGridViewTextBoxColumn>("FlightChannel", "Channel", "Channel");
            this.FlightStatus = Column<DataGridViewTextBoxColumn>("FlightStatus", "Status", "FlightStatus", visible: false);
            this.FlightID = Column<DataGridViewTextBoxColumn>("FlightID", "FlightID", "FlightID", visible: false);
            this.FlightPilotID = Column<DataGridViewTextBoxColumn>("FlightPilotID", "PilotID", "PilotID", visible: false);
            this.flightsByRoundDataGridView = Grid("flightsByRoundDataGridView", false, false,
                this.GroupCode, this.FlightShortName, this.FlightMinutes, this.FlightSeconds, this.LandingScore, this.FlightStatusImage,
                this.NormalizedScore, this.FlightChannel, this.FlightStatus, this.FlightID, this.FlightPilotID);
            this.flightsByRoundDataGridView.DataSource = this.flightsByRoundBindingSource;
            this.flightsByRoundDataGridView.CellEnter += this.flightsByRoundDataGridView_CellEnter;
            this.flightsByRoundDataGridView.CellLeave += this.flightsByRoundDataGridView_CellLeave;
            this.flightsByRoundDataGridView.CellFormatting += this.flightsByRoundDataGridView_CellFormatting;
            this.flightsByRoundDataGridView.CellValidating += this.flightsByRoundDataGridView_CellValidating;
            this.flightsByRoundDataGridView.CellEndEdit += this.flightsByRoundDataGridView_CellEndEdit;
            this.flightsByRoundDataGridView.RowValidating += this.flightsByRoundDataGridView_RowValidating;
            this.flightsByRoundDataGridView.RowValidated += this.flightsByRoundDataGridView_RowValidated;
            this.flightsByRoundDataGridView.MouseUp += this.flightsByRoundDataGridView_MouseUp;
            this.flightsByRoundPanel = new Panel { Name = "flightsByRoundPanel", Dock = DockStyle.Fill };
            this.flightsByRoundPanel.Controls.Add(this.flightsByRoundDataGridView);
            // Its items are built on each right click.
            this.flightsByRoundDataGridViewContextMenuStrip = new ContextMenuStrip(this.components) { Name = "flightsByRoundDataGridViewContextMenuStrip" };
            this.flightsByRoundDataGridViewContextMenuStrip.ItemClicked += this.flightsByRoundDataGridViewContextMenuStrip_ItemClicked;

            this.tabContest = new TabPage("Contest") { Name = "tabContest" };
            this.tabContest.Controls.AddRange(new Control[] { this.flightsByRoundPanel, this.roundPanel, this.standingsPanel, this.contestHeaderPanel });

            // Pilots tab: the master pilot list.
            this.masterPilotID = Column<DataGridViewTextBoxColumn>("masterPilotID", "PilotID", "PilotID", visible: false);
            this.LastName = Column<DataGridViewTextBoxColumn>("LastName", "Last name", "LastName", false, width: 140);
            this.FirstName = Column<DataGridViewTextBoxColumn>("FirstName", "First name", "FirstName", false, width: 120);
            this.AMANumber = Column<DataGridViewTextBoxColumn>("AMANumber", "AMA number", "AMANumber", false);
            this.FlightClass = Column<DisplayingComboBoxColumn>("FlightClass", "Class", "FlightClass", false);
            this.MasterChannel = Column<DataGridViewTextBoxColumn>("MasterChannel", "Channel", "Channel", false);
            this.AvgContestScore = Column<DataGridViewTextBoxColumn>("AvgContestScore", "Avg contest score", "AvgContestScore", false);
            this.masterPilotDataGridView = Grid("masterPilotDataGridView", false, true,
                this.masterPilotID, this.LastName, this.FirstName, this.AMANumber,
                this.FlightClass, this.MasterChannel, this.AvgContestScore);
            this.masterPilotDataGridView.DataSource = this.ESLMasterPilotBindingSource;
            this.masterPilotDataGridView.RowValidating += this.masterPilotDataGridView_RowValidating;
            this.masterPilotDataGridView.RowValidated += this.masterPilotDataGridView_RowValidated;
            this.masterPilotDataGridView.UserDeletingRow += this.masterPilotDataGridView_UserDeletingRow;
            this.masterPilotDataGridView.UserDeletedRow += this.masterPilotDataGridView_UserDeletedRow;
            this.masterPilotDataGridView.MouseUp += this.masterPilotDataGridView_MouseUp;
            this.masterPilotDataGridView.DataError += this.masterPilotDataGridView_DataError;
            this.deletePilotToolStripMenuItem = MenuItem("deletePilotToolStripMenuItem", "Delete pilot", this.deletePilotToolStripMenuItem_Click);
            this.masterPilotContextMenuStrip = new ContextMenuStrip(this.components) { Name = "masterPilotContextMenuStrip" };
            this.masterPilotContextMenuStrip.Items.Add(this.deletePilotToolStripMenuItem);
            this.tabPilots = new TabPage("Pilots") { Name = "tabPilots" };
            this.tabPilots.Controls.Add(this.masterPilotDataGridView);

            // Tools tab: locations, printer and group generation settings.
            this.programLabel = NewLabel("programLabel", "Program:", 8, 24);
            this.programLocation = new Label { Name = "programLocation", Location = new Point(130, 24), Size = new Size(544, 16) };
            this.masterLocationLabel = NewLabel("masterLocationLabel", "Master database:", 8, 52);
            this.masterLocation = new Label { Name = "masterLocation", Location = new Point(130, 52), Size = new Size(544, 16) };
            this.browseMaster = new Button { Name = "browseMaster", Text = "Open folder", Location = new Point(680, 47), Width = 90 };
            this.browseMaster.Click += this.browseMaster_Click;
            this.contestLocationLabel = NewLabel("contestLocationLabel", "Contest files:", 8, 80);
            this.contestLocation = new Label { Name = "contestLocation", Location = new Point(130, 80), Size = new Size(544, 16) };
            this.browseContest = new Button { Name = "browseContest", Text = "Open folder", Location = new Point(680, 75), Width = 90 };
            this.browseContest.Click += this.browseContest_Click;
            this.locationsGroupBox = new GroupBox { Name = "locationsGroupBox", Text = "Locations", Location = new Point(8, 8), Size = new Size(780, 108) };
            this.locationsGroupBox.Controls.AddRange(new Control[] {
                this.programLabel, this.programLocation, this.masterLocationLabel, this.masterLocation, this.browseMaster,
                this.contestLocationLabel, this.contestLocation, this.browseContest });

            this.selectedPrinterLabel = NewLabel("selectedPrinterLabel", "Printer:", 8, 26);
            this.selectedPrinterComboBox = new ComboBox { Name = "selectedPrinterComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 22), Width = 320 };
            this.selectedPrinterComboBox.SelectedIndexChanged += this.selectedPrinterComboBox_SelectedIndexChanged;
            this.selectedPrinterComboBox.DropDown += this.selectedPrinterComboBox_DropDown;
            this.printerTestButton = new Button { Name = "printerTestButton", Text = "Printer test", Location = new Point(460, 21), Width = 100 };
            this.printerTestButton.Click += this.printerTestButton_Click;
            this.printPreviewOptionNever = new RadioButton { Name = "printPreviewOptionNever", Text = "Print without preview", Location = new Point(10, 20), AutoSize = true };
            this.printPreviewOptionNever.CheckedChanged += this.printPreviewOptionNever_CheckedChanged;
            this.printPreviewOptionAlways = new RadioButton { Name = "printPreviewOptionAlways", Text = "Always preview", Location = new Point(200, 20), AutoSize = true };
            this.printPreviewOptionAlways.CheckedChanged += this.printPreviewOptionAlways_CheckedChanged;
            this.printPreviewOptionPrompt = new RadioButton { Name = "printPreviewOptionPrompt", Text = "Ask each time", Location = new Point(390, 20), AutoSize = true };
            this.printPreviewOptionPrompt.CheckedChanged += this.printPreviewOptionPrompt_CheckedChanged;
            this.printPreviewOptionsGroupBox = new GroupBox { Name = "printPreviewOptionsGroupBox", Text = "Print preview", Location = new Point(8, 54), Size = new Size(760, 48) };
            this.printPreviewOptionsGroupBox.Controls.AddRange(new Control[] { this.printPreviewOptionNever, this.printPreviewOptionAlways, this.printPreviewOptionPrompt });
            this.printerGroupBox = new GroupBox { Name = "printerGroupBox", Text = "Printing", Location = new Point(8, 124), Size = new Size(780, 112) };
            this.printerGroupBox.Controls.AddRange(new Control[] { this.selectedPrinterLabel, this.selectedPrinterComboBox, this.printerTestButton, this.printPreviewOptionsGroupBox });

            this.distributedGroupMaxIterationsLabel = NewLabel("distributedGroupMaxIterationsLabel", "Maximum iterations for distributed groups:", 8, 26);
            this.distributedGroupMaxIterationsUpDown = new EditTrackingNumericUpDown { Name = "distributedGroupMaxIterationsUpDown", Location = new Point(280, 22), Width = 80, Minimum = 1, Maximum = 100000, Value = 10 };
            this.distributedGroupMaxIterationsUpDown.ValueChanged += this.distributedGroupMaxIterationsUpDown_ValueChanged;
            this.groupGenerationGroupBox = new GroupBox { Name = "groupGenerationGroupBox", Text = "Group generation", Location = new Point(8, 244), Size = new Size(780, 56) };
            this.groupGenerationGroupBox.Controls.AddRange(new Control[] { this.distributedGroupMaxIterationsLabel, this.distributedGroupMaxIterationsUpDown });
            this.toolsPanel = new Panel { Name = "toolsPanel", Dock = DockStyle.Fill, AutoScroll = true };
            this.toolsPanel.Controls.AddRange(new Control[] { this.locationsGroupBox, this.printerGroupBox, this.groupGenerationGroupBox });
            this.tabTools = new TabPage("Tools") { Name = "tabTools" };
            this.tabTools.Controls.Add(this.toolsPanel);

            // Admin tab (only with /admin): the web providers of the master database.
            this.providerIdDataGridViewTextBoxColumn = Column<DataGridViewTextBoxColumn>("providerIdDataGridViewTextBoxColumn", "ProviderId", "ProviderId");
            this.providerTypeDataGridViewTextBoxColumn = Column<DataGridViewTextBoxColumn>("providerTypeDataGridViewTextBoxColumn", "ProviderType", "ProviderType", false);
            this.implNameDataGridViewTextBoxColumn = Column<DataGridViewTextBoxColumn>("implNameDataGridViewTextBoxColumn", "ImplName", "ImplName", false);
            this.displayNameDataGridViewTextBoxColumn = Column<DataGridViewTextBoxColumn>("displayNameDataGridViewTextBoxColumn", "DisplayName", "DisplayName", false);
            this.hostDataGridViewTextBoxColumn = Column<DataGridViewTextBoxColumn>("hostDataGridViewTextBoxColumn", "Host", "Host", false);
            this.path1DataGridViewTextBoxColumn = Column<DataGridViewTextBoxColumn>("path1DataGridViewTextBoxColumn", "Path1", "Path1", false);
            this.path2DataGridViewTextBoxColumn = Column<DataGridViewTextBoxColumn>("path2DataGridViewTextBoxColumn", "Path2", "Path2", false);
            this.loginDataGridViewTextBoxColumn = Column<DataGridViewTextBoxColumn>("loginDataGridViewTextBoxColumn", "Login", "Login", false);
            this.encryptedPasswordDataGridViewTextBoxColumn = Column<DataGridViewTextBoxColumn>("encryptedPasswordDataGridViewTextBoxColumn", "EncryptedPassword", "EncryptedPassword", false);
            this.dgProvider = Grid("dgProvider", false, true,
                this.providerIdDataGridViewTextBoxColumn, this.providerTypeDataGridViewTextBoxColumn, this.implNameDataGridViewTextBoxColumn,
                this.displayNameDataGridViewTextBoxColumn, this.hostDataGridViewTextBoxColumn, this.path1DataGridViewTextBoxColumn,
                this.path2DataGridViewTextBoxColumn, this.loginDataGridViewTextBoxColumn, this.encryptedPasswordDataGridViewTextBoxColumn);
            this.dgProvider.DataSource = this.webProviderBindingSource;
            this.dgProvider.RowValidated += this.dgProvider_RowValidated;
            this.adminPanel = new Panel { Name = "adminPanel", Dock = DockStyle.Fill };
            this.adminPanel.Controls.Add(this.dgProvider);
            this.tabAdmin = new TabPage("Admin") { Name = "tabAdmin" };
            this.tabAdmin.Controls.Add(this.adminPanel);

            // Online Scores tab (added while web sync is linked): audit entries, their details and the check timer.
            this.ProcessedFlag = Column<DataGridViewCheckBoxColumn>("ProcessedFlag", "Processed", "ProcessedFlag");
            this.RoundNumber = Column<DataGridViewTextBoxColumn>("RoundNumber", "Round", "RoundNumber");
            this.PilotName = Column<DataGridViewTextBoxColumn>("PilotName", "Pilot", "PilotName", width: 150);
            this.Time = Column<DataGridViewTextBoxColumn>("Time", "Time", "Time");
            this.Landing = Column<DataGridViewTextBoxColumn>("Landing", "Landing", "Landing");
            this.TimerName = Column<DataGridViewTextBoxColumn>("TimerName", "Timer", "TimerName", width: 150);
            this.PrevTime = Column<DataGridViewTextBoxColumn>("PrevTime", "Previous time", "PrevTime");
            this.PrevLanding = Column<DataGridViewTextBoxColumn>("PrevLanding", "Previous landing", "PrevLanding");
            this.flightAuditGridView = Grid("flightAuditGridView", true, false,
                this.ProcessedFlag, this.RoundNumber, this.PilotName, this.Time, this.Landing, this.TimerName, this.PrevTime, this.PrevLanding);
            this.flightAuditBindingSource = new BindingSource(this.components) { DataSource = this.ESLScoreDB.Tables["FlightAuditUIView"] };
            this.flightAuditGridView.DataSource = this.flightAuditBindingSource;
            this.flightAuditGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.flightAuditGridView.MultiSelect = false;
            this.flightAuditGridView.BindingContextChanged += this.flightAuditGridView_BindingContextChanged;
            this.flightAuditGridView.DataBindingComplete += this.flightAuditGridView_DataBindingComplete;
            this.flightAuditGridView.SelectionChanged += this.flightAuditGridView_SelectionChanged;

            this.onlineScoreCheckTimerLabel = NewLabel("onlineScoreCheckTimerLabel", "Check every (seconds):", 8, 24);
            this.OnlineScoreCheckTimerUpDown = new EditTrackingNumericUpDown { Name = "OnlineScoreCheckTimerUpDown", Location = new Point(160, 20), Width = 70, Minimum = 5, Maximum = 3600, Value = 30 };
            this.OnlineScoreCheckTimerUpDown.ValueChanged += this.OnlineScoreCheckTimerUpDown_ValueChanged;
            this.CheckNowButton = new Button { Name = "CheckNowButton", Text = "Check now", Location = new Point(8, 48), Width = 100 };
            this.CheckNowButton.Click += this.CheckNowButton_Click;
            this.onlineScoresGroupBox = new GroupBox { Name = "onlineScoresGroupBox", Text = "Online scores", Location = new Point(8, 8), Size = new Size(284, 80) };
            this.onlineScoresGroupBox.Controls.AddRange(new Control[] { this.onlineScoreCheckTimerLabel, this.OnlineScoreCheckTimerUpDown, this.CheckNowButton });
            this.flightAuditRoundLabel = NewLabel("flightAuditRoundLabel", "Round:", 8, 100);
            this.flightAuditPilotLabel = NewLabel("flightAuditPilotLabel", "", 8, 120);
            this.flightAuditOnlineValueLabel = NewLabel("flightAuditOnlineValueLabel", "Online value:", 8, 148);
            this.flightAuditOnlineValue = NewLabel("flightAuditOnlineValue", "", 150, 148);
            this.flightAuditOldValueOnlineLabel = NewLabel("flightAuditOldValueOnlineLabel", "Previous online value:", 8, 170);
            this.flightAuditOldValueOnline = NewLabel("flightAuditOldValueOnline", "", 150, 170);
            this.flightAuditCurrentValueLocalLabel = NewLabel("flightAuditCurrentValueLocalLabel", "Current local value:", 8, 192);
            this.flightAuditCurrentValueLocal = NewLabel("flightAuditCurrentValueLocal", "", 150, 192);
            this.flightAuditNoteLabel = NewLabel("flightAuditNoteLabel", "Entries are accepted or deleted oldest first.", 8, 220);
            this.flightAuditAcceptButton = new Button { Name = "flightAuditAcceptButton", Text = "Accept", Location = new Point(8, 244), Enabled = false };
            this.flightAuditAcceptButton.Click += this.flightAuditAcceptButton_Click;
            this.flightAuditDeleteButton = new Button { Name = "flightAuditDeleteButton", Text = "Delete", Location = new Point(100, 244), Enabled = false };
            this.flightAuditDeleteButton.Click += this.flightAuditDeleteButton_Click;
            this.flightAuditDetailPanel = new Panel { Name = "flightAuditDetailPanel", Dock = DockStyle.Right, Width = 300 };
            this.flightAuditDetailPanel.Controls.AddRange(new Control[] {
                this.onlineScoresGroupBox, this.flightAuditRoundLabel, this.flightAuditPilotLabel, this.flightAuditOnlineValueLabel, this.flightAuditOnlineValue,
                this.flightAuditOldValueOnlineLabel, this.flightAuditOldValueOnline, this.flightAuditCurrentValueLocalLabel, this.flightAuditCurrentValueLocal, this.flightAuditNoteLabel,
                this.flightAuditAcceptButton, this.flightAuditDeleteButton });

            this.filterStatusLabel = new ToolStripStatusLabel { Name = "filterStatusLabel" };
            this.showAllLabel = new ToolStripStatusLabel("Show all") { Name = "showAllLabel", IsLink = true, Visible = false };
            this.showAllLabel.Click += this.showAllLabel_Click;
            this.flightAuditStatusStrip = new StatusStrip { Name = "flightAuditStatusStrip", Dock = DockStyle.Bottom, SizingGrip = false };
            this.flightAuditStatusStrip.Items.AddRange(new ToolStripItem[] { this.filterStatusLabel, this.showAllLabel });
            this.OnlineScoresTab = new TabPage("Online Scores") { Name = "OnlineScoresTab" };
            this.OnlineScoresTab.Controls.AddRange(new Control[] { this.flightAuditGridView, this.flightAuditDetailPanel, this.flightAuditStatusStrip });
            this.OnlineScoresTab.Enter += this.OnlineScoresTab_Enter;

            this.tabControl1 = new TabControl { Name = "tabControl1", Dock = DockStyle.Fill };
            this.tabControl1.TabPages.AddRange(new TabPage[] { this.tabContest, this.tabPilots, this.tabTools, this.tabAdmin, this.OnlineScoresTab });
            this.tabControl1.Selected += this.tabControl1_Selected;

            // Form
            this.Name = "ESLScoreForm";
            this.Text = "ESLScore";
            this.ClientSize = new Size(1024, 720);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Load += this.MainForm_Load;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
