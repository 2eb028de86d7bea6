/*
 * Runs the main scoring window for a contest. The window builds its controls and table adapters,
 * then points the master pilot and web provider adapters at one shared Jet database under the
 * common application data folder, upgrading that file before anything reads it. On load it
 * restores the saved print preview choice and printer and fills in a default file folder. It reads
 * the /test and /admin switches and hides the admin and online scores tabs, then opens the contest
 * file named by the first argument or starts with no contest. Contest changes go through
 * closeContest and showCurrentContest, and currentContest holds the open contest.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using com.ZenleTo.ESLScore.Properties;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using System.Threading;
using com.ZenleTo.ESLScore.ESLMasterDataSetTableAdapters;
using com.ZenleTo.ESLScore.ESLScoreDBTableAdapters;
namespace com.ZenleTo.ESLScore
{
        public partial class ESLScoreForm : System.Windows.Forms.Form
        {
                private System.ComponentModel.IContainer components;
                private System.Windows.Forms.MenuStrip menuStrip1;
                private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
                private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
                private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
                private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
                private System.Windows.Forms.TabControl tabControl1;
                private System.Windows.Forms.TabPage tabContest;
                private System.Windows.Forms.TabPage tabTools;
                private System.Windows.Forms.TabPage tabPilots;
                private System.Windows.Forms.StatusStrip statusStrip1;
                private System.Windows.Forms.ToolStripStatusLabel Message;
                private System.Windows.Forms.ToolStripMenuItem newContestToolStripMenuItem;
                private System.Windows.Forms.ToolStripMenuItem openContestToolStripMenuItem;
                private Label contestFormatLabel;
                private Label contestDateLabel;
                private Label contestDescriptionLabel;
                private Label contestDescription;
                private Label contestFormat;
                private Label contestDate;
                private Label contestName;
                private OpenFileDialog openFileDialog1;
                private Panel contestHeaderPanel;
                private Panel standingsPanel;
                private DataGridView masterPilotsDataGridView;
                private ContextMenuStrip pilotStandingsDataGridViewContextMenuStrip;
                private ToolStripMenuItem pilotStandingsDataGridViewStatusToggle;
                private Panel roundPanel;
                private Label roundLabel;
                private NumericUpDown roundUpDown;
                private Label roundTaskLabel;
                private DateTimePicker roundTaskPicker;
                private Label roundStatus;
                private DataGridView pilotStandingsDataGridView;
                private ESLScoreDB ESLScoreDB;
                private DataGridView masterPilotDataGridView;
                private BindingSource ESLMasterPilotBindingSource;
                private Panel flightsByRoundPanel;
                private DataGridView flightsByRoundDataGridView;
                private BindingSource flightsByRoundBindingSource;
                private ContextMenuStrip flightsByRoundDataGridViewContextMenuStrip;
                private ToolStripMenuItem movePilotToolStripMenuItem;
                private ToolStripMenuItem pilotStandingsDataGridViewChangeChannel;
                /// <summary>
                /// Public, like the other adapters and currentContest below, so code outside this
                /// form can reach them through the form.
                /// </summary>
                public FlightsByRoundTableAdapter flightsByRoundTableAdapter;
                private Panel toolsPanel;
                private GroupBox printerGroupBox;
                private GroupBox printPreviewOptionsGroupBox;
                private RadioButton printPreviewOptionPrompt;
                private RadioButton printPreviewOptionAlways;
                private RadioButton printPreviewOptionNever;
                private ComboBox selectedPrinterComboBox;
                private Label selectedPrinterLabel;
                private Button printerTestButton;
                private ToolStripMenuItem printToolStripMenuItem;
                private ToolStripMenuItem groupAssignmentsToolStripMenuItem;
                private ToolStripMenuItem scoringWorksheetsToolStripMenuItem;
                private ToolStripMenuItem contestToolStripMenuItem;
                private ToolStripMenuItem changeContestInfoToolStripMenuItem;
                private ToolStripMenuItem roundToolStripMenuItem;
                private ToolStripMenuItem startNewRoundToolStripMenuItem;
                private ToolStripMenuItem standingsToolStripMenuItem;
                private ToolStripMenuItem deleteRoundToolStripMenuItem;
                private ToolStripMenuItem addRemovePilotsToolStripMenuItem;
                private ToolStripSeparator toolStripSeparator2;
                private ToolStripMenuItem generateRandomMOMGroupsToolStripMenuItem;
                private GroupBox locationsGroupBox;
                private Label contestLocationLabel;
                private Label masterLocationLabel;
                private Label contestLocation;
                private Label masterLocation;
                private Label programLocation;
                private Label programLabel;
                private Button browseMaster;
                private Button browseContest;
                private ToolStripMenuItem previewSeededRoundToolStripMenuItem;
                private ToolStripMenuItem startOpenWinchRoundToolStripMenuItem;
                private ContextMenuStrip masterPilotContextMenuStrip;
                private ToolStripMenuItem deletePilotToolStripMenuItem;
                private ToolStripMenuItem userGuideToolStripMenuItem;
                private HelpProvider helpProvider1;
                private ToolStripMenuItem supportWebsiteToolStripMenuItem;
                private ToolStripMenuItem checkForNewVersionToolStripMenuItem;
                /// <summary>
                /// Assigned by setCurrentContest and by the load handler when a contest file is
                /// given on the command line; its name is read back for the status bar message.
                /// </summary>
                public Contest currentContest;
                private ToolStripMenuItem loadContestFromInternetToolStripMenuItem;
                private ToolStripMenuItem exportStandingsToSpreadsheetToolStripMenuItem;
                /// <summary>
                /// These four icons are loaded from embedded resources in MainForm_Load, so they
                /// are null until that handler has run.
                /// </summary>
                private System.Drawing.Icon notOKIcon;
                private System.Drawing.Icon invisibleIcon;
                private System.Drawing.Icon flightFlown;
                public System.Drawing.Icon flightScored;
                private System.Data.DataRow dirtyMasterPilotDataRow;
                private System.Data.DataRow dirtyFlightsByRoundDataRow;
                public ESLScoreDBTableAdapters.RoundTableAdapter roundTableAdapter;
                private ESLScoreDB.RoundDataTable roundDataTable;
                private ESLScoreDBTableAdapters.AvailablePilotsTableAdapter availablePilotsTableAdapter;
                private ESLScoreDB.AvailablePilotsDataTable availablePilotsDataTable;
                public ESLScoreDBTableAdapters.PilotTableAdapter pilotTableAdapter;
                public ESLScoreDBTableAdapters.FlightTableAdapter flightTableAdapter;
                public ESLScoreDBTableAdapters.FlightAuditTableAdapter flightAuditTableAdapter;
                private DateTime currentRoundTaskPickerValue;
                public int currentRoundNumber;
                public String remoteLinkUserId;
                public String remoteLinkPassword;
                public String remoteLinkUrlRoot;
                public AutopilotForm autopilotForm;
                private DataGridViewTextBoxColumn FlightShortName;
                private DataGridViewTextBoxColumn FlightMinutes;
                private DataGridViewTextBoxColumn FlightSeconds;
                private DataGridViewTextBoxColumn LandingScore;
                private DataGridViewTextBoxColumn GroupCode;
                private DataGridViewTextBoxColumn NormalizedScore;
                private DataGridViewTextBoxColumn FlightChannel;
                private DataGridViewTextBoxColumn roundNumberDataGridViewTextBoxColumn;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
                private DataGridViewTextBoxColumn FlightStatus;
                private DataGridViewTextBoxColumn FlightID;
                private DataGridViewTextBoxColumn FlightPilotID;
                private DataGridViewImageColumn FlightStatusImage;
                private DataGridViewTextBoxColumn RoundFlightClass;
                private ToolStripMenuItem testToolStripMenuItem;
                private ToolStripMenuItem addRandomPilotsToolStripMenuItem;
                private ToolStripMenuItem addRandomScoresToolStripMenuItem;
                private ToolStripSplitButton SyncSplitButton;
                private ToolStripMenuItem AutomaticSyncToWebMenuItem;
                private ToolStripMenuItem ManualWebPushMenuItem;
                private ToolStripMenuItem ManualSyncToWebMenuItem;
                private ToolStripMenuItem ConfigureSyncToWebMenuItem;
                private ToolStripSeparator toolStripSeparator1;
                private ToolStripMenuItem automaticToolStripMenuItem;
                private ToolStripMenuItem manualToolStripMenuItem;
                private System.Windows.Forms.Timer onlineScoreCheckTimer;
                private TabPage OnlineScoresTab;
                private Panel flightAuditDetailPanel;
                private GroupBox onlineScoresGroupBox;
                private Label onlineScoreCheckTimerLabel;
                private NumericUpDown OnlineScoreCheckTimerUpDown;
                private BindingSource flightAuditBindingSource;
                private ESLScoreDB eSLScoreDB1;
                private BindingSource flightAuditBindingSource1;
                private FlightAuditTableAdapter flightAuditTableAdapter1;
                private DataGridViewTextBoxColumn MasterChannel;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn13;
                private DataGridViewImageColumn dataGridViewImageColumn1;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn14;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn15;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn16;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn17;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn18;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn19;
                private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
                private DataGridViewImageColumn dataGridViewImageColumn2;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn20;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn21;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn22;
                private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn23;
                private DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn24;
                private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn25;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn26;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn27;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn28;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn29;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn30;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn31;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn32;
                private System.Windows.Forms.Label flightAuditCurrentValueLocal;
                private System.Windows.Forms.Label flightAuditOldValueOnline;
                private System.Windows.Forms.Label flightAuditOnlineValue;
                private System.Windows.Forms.Label flightAuditPilotLabel;
                private System.Windows.Forms.Label flightAuditNoteLabel;
                private System.Windows.Forms.Label flightAuditCurrentValueLocalLabel;
                private System.Windows.Forms.Label flightAuditOldValueOnlineLabel;
                private System.Windows.Forms.Label flightAuditRoundLabel;
                private System.Windows.Forms.Label flightAuditOnlineValueLabel;
                private System.Windows.Forms.Button flightAuditDeleteButton;
                private System.Windows.Forms.Button flightAuditAcceptButton;
                private System.Windows.Forms.StatusStrip flightAuditStatusStrip;
                private System.Windows.Forms.ToolStripStatusLabel filterStatusLabel;
                private System.Windows.Forms.ToolStripStatusLabel showAllLabel;
                private DataGridViewCheckBoxColumn ProcessedFlag;
                private DataGridViewTextBoxColumn RoundNumber;
                private DataGridViewTextBoxColumn PilotName;
                private DataGridViewTextBoxColumn Time;
                private DataGridViewTextBoxColumn Landing;
                private DataGridViewTextBoxColumn TimerName;
                private DataGridViewTextBoxColumn PrevTime;
                private DataGridViewTextBoxColumn PrevLanding;
                public System.Windows.Forms.DataGridView flightAuditGridView;
                private System.Windows.Forms.Button CheckNowButton;
                private System.Windows.Forms.ToolStripMenuItem disabledToolStripMenuItem;
                private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
                private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
                private System.Windows.Forms.ToolStripMenuItem autopilotToolStripMenuItem;
                private GroupBox groupGenerationGroupBox;
                private NumericUpDown distributedGroupMaxIterationsUpDown;
                private Label distributedGroupMaxIterationsLabel;
                public ToolStripSplitButton OnlineScoresSplitButton;
                private ToolStripMenuItem deleteAllRoundsToolStripMenuItem;
                private ToolStripMenuItem afterContestReportsToolStripMenuItem;
                private ToolStripMenuItem pilotReportCardsToolStripMenuItem;
                private ToolStripMenuItem twoDayGrandChampionToolStripMenuItem;
                private ToolStripMenuItem combinedExpertSportsmanRankingsToolStripMenuItem;
                private ToolStripMenuItem removePilotFromContestToolStripMenuItem;
                private TabPage tabAdmin;
                private Panel adminPanel;
                private DataGridView dgProvider;
                private ESLMasterDataSet eslMasterDataSet1;
                private BindingSource eSLMasterDBBindingSource;
                private BindingSource webProviderBindingSource;
                private DataGridViewTextBoxColumn providerIdDataGridViewTextBoxColumn;
                private DataGridViewTextBoxColumn providerTypeDataGridViewTextBoxColumn;
                private DataGridViewTextBoxColumn implNameDataGridViewTextBoxColumn;
                private DataGridViewTextBoxColumn displayNameDataGridViewTextBoxColumn;
                private DataGridViewTextBoxColumn hostDataGridViewTextBoxColumn;
                private DataGridViewTextBoxColumn path1DataGridViewTextBoxColumn;
                private DataGridViewTextBoxColumn path2DataGridViewTextBoxColumn;
                private DataGridViewTextBoxColumn loginDataGridViewTextBoxColumn;
                private DataGridViewTextBoxColumn encryptedPasswordDataGridViewTextBoxColumn;
                public ESLMasterDataSet ESLMasterDB;
                public WebProviderTableAdapter webProviderTableAdapter;
                private DataGridViewTextBoxColumn FirstName;
                private DataGridViewTextBoxColumn AMANumber;
                private DataGridViewTextBoxColumn LastName;
                private DataGridViewComboBoxColumn FlightClass;
                private DataGridViewTextBoxColumn AvgContestScore;
                private DataGridViewTextBoxColumn masterPilotID;
                private DataGridViewTextBoxColumn ShortName;
                private DataGridViewTextBoxColumn Channel;
                private DataGridViewTextBoxColumn SumOfNormalizedScore;
                private DataGridViewTextBoxColumn StandingsFlightClass;
                private DataGridViewImageColumn StatusDroppedImage;
                private DataGridViewTextBoxColumn PilotID;
                private DataGridViewTextBoxColumn ShortFlightClass;
                private DataGridViewCheckBoxColumn StatusDropped;
                private DataGridViewTextBoxColumn StandingsAvgContestScore;
                private ToolStripMenuItem createContestFromSpreadsheetToolStripMenuItem;
                private ToolStripMenuItem renamePilotToolStripMenuItem;
                /// <summary>
                /// MainForm_Load overwrites this adapter's connection string with the master
                /// database path before the master file is upgraded or read.
                /// </summary>
                public ESLMasterDataSetTableAdapters.PilotTableAdapter ESLMasterTableAdapter;
                private ToolStripMenuItem reprintPerforatedScorecardsToolStripMenuItem;
                private ToolStripMenuItem adminToolStripMenuItem;
                private ToolStripMenuItem importMasterPilotsFromSpreadsheetToolStripMenuItem;
                /// <summary>
                /// Binds the Win32 MessageBeep function; it is private and reached only through the
                /// MessageBeep wrapper below.
                /// </summary>
                [DllImport("user32.dll", EntryPoint = "MessageBeep")]
                private static extern bool user32MessageBeep(uint Sound);
                // Without user32 (Mono on Linux) there is no beep, and the caller goes on.
                public static bool MessageBeep(uint Sound)
                {
                    // DllNotFoundException and EntryPointNotFoundException both derive from
                    // TypeLoadException, so this one catch covers a missing library and a missing
                    // entry point, and the caller gets false.
                    try { return user32MessageBeep(Sound); } catch (TypeLoadException) { return false; }
                }
                /// <summary>
                /// Standard Win32 sound types for MessageBeep: the default beep and the hand,
                /// question, exclamation and asterisk system sounds.
                /// </summary>
                private const uint MB_OK = 0x00000000;
                private const uint MB_ICONHAND = 0x00000010;
                private const uint MB_ICONQUESTION = 0x00000020;
                private const uint MB_ICONEXCLAMATION = 0x00000030;
                private const uint MB_ICONASTERISK = 0x00000040;
                /// <summary>
                /// Moves the grid's current cell to the given column and row and focuses the grid,
                /// swallowing any exception so the caller goes on with the current cell unchanged.
                /// </summary>
                private static void setGridCell(DataGridView grid, int columnIndex, int rowIndex)
                {
                        try
                        {
                                // Rows[rowIndex] throws for an index outside the grid, and setting
                                // CurrentCell can throw for a cell the grid cannot select; either
                                // way the catch leaves the grid as it was. For example, rowIndex 5
                                // on a three-row grid changes nothing.
                                grid.CurrentCell = grid.Rows[rowIndex].Cells[columnIndex];
                                grid.Focus();
                        }
                        catch { }
                }
                private Dictionary<String, int> channelUseCount = new Dictionary<string, int>();
                /// <summary>
                /// Each image is a new Bitmap copy of its resource, made once when the form is
                /// constructed and shared by every later use on this form.
                /// </summary>
                public Image greenStopwatch = new Bitmap(Resources.greenStopwatch);
        private System.Drawing.Image greenAttentionStopwatch = new Bitmap(Resources.greenAttentionStopwatch);
        private System.Drawing.Image yellowStopwatch = new Bitmap(Resources.yellowStopwatch);
        private System.Drawing.Image yellowAttentionStopwatch = new Bitmap(Resources.yellowAttentionStopwatch);
        private System.Drawing.Image greyStopwatch = new Bitmap(Resources.greyStopwatch);
        private System.Drawing.Image grayLight = new Bitmap(Resources.GrayLight);
        private System.Drawing.Image redLight = new Bitmap(Resources.RedLight);
        private System.Drawing.Image greenLight = new Bitmap(Resources.GreenLight);
        private System.Drawing.Image yellowLight = new Bitmap(Resources.YellowLight);

                public ESLScoreForm()
                {
                        InitializeComponent();
                        // Set after InitializeComponent and before the form is shown, so the first
                        // display is centred on the screen.
                        this.StartPosition = FormStartPosition.CenterScreen;
                }

                private void exitToolStripMenuItem_Click(object sender, EventArgs e)
                {
                        // Close raises this form's closing events first; Application.Exit then
                        // closes any other open forms and stops the message loops.
                        Close();
                        Application.Exit();
                }

                private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
                {
                        MessageBox.Show(this, "Version 2.08\nJ. Smith\n7/16/2016", "ESLScore");
                }

                private void MainForm_Load(object sender, EventArgs e)
                {
                        // The DefaultItem is the item run when the body of a split button is
                        // clicked, so a click on the sync button opens the web sync configuration.
                        SyncSplitButton.DefaultItem = ConfigureSyncToWebMenuItem;
                        SyncSplitButton.ToolTipText = "Configure Web Sync";
                        OnlineScoresSplitButton.ToolTipText = "Online score entry is disabled";

                        // Only the three PrintPreviewOption values are recognised. Any other
                        // stored value leaves all three preview radio buttons unchecked.
                        switch (Settings.Default.PrintPreviewOption)
                        {
                                case (int)PrintPreviewOption.AUTO_PRINT: printPreviewOptionNever.Checked = true; break;
                                case (int)PrintPreviewOption.ALWAYS_PREVIEW: printPreviewOptionAlways.Checked = true; break;
                                case (int)PrintPreviewOption.PREVIEW: printPreviewOptionPrompt.Checked = true; break;
                        }

                        // A new PrintDocument's PrinterSettings names the system default printer,
                        // which becomes the stored choice the first time the setting is empty.
                        PrintDocument pd = new PrintDocument();
                        if (Settings.Default.PrinterSelected.Length == 0)
                        {
                                Settings.Default.PrinterSelected = pd.PrinterSettings.PrinterName;
                                // Save writes the setting to disk now, so the default printer is
                                // remembered even if the load fails later.
                                Settings.Default.Save();
                        }

                        // The stored printer is selected only when its name exactly matches an
                        // installed printer; if it has been removed, the combo box is left with no
                        // selection. IndexOf finds the item just added, which is the last one.
                        foreach (String printer in PrinterSettings.InstalledPrinters)
                        {
                                selectedPrinterComboBox.Items.Add(printer);
                                if (printer == Settings.Default.PrinterSelected)
                                {
                                        selectedPrinterComboBox.SelectedIndex = selectedPrinterComboBox.Items.IndexOf(printer);
                                }
                        }
                        if (string.IsNullOrEmpty(Settings.Default.DefaultFileDirectory))
                        {
                                // Path.Combine with a single element returns it unchanged, so the
                                // folder is the common application data path with \ESLScore
                                // appended.
                                Settings.Default.DefaultFileDirectory = Path.Combine(new String[] { Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)+"\\ESLScore" });
                                Settings.Default.Save();
                        }

                        // The master database path is always built from the common application
                        // data folder, whatever DefaultFileDirectory holds. The Jet 4.0 OLE DB
                        // provider can only be loaded by a 32-bit process.
                        OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
                        builder["Provider"] = "Microsoft.Jet.OLEDB.4.0";
                        builder["Data Source"] = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\ESLScore\\ESLMaster.mdb";
                        ESLMasterTableAdapter.Connection.ConnectionString = builder.ConnectionString;
                        try
                        {
                                // This runs before the web provider table is filled below, so any
                                // change it makes to the master file is in place when that table
                                // is read.
                                MasterTableVersionUpdater.UpdateToCurrentVersion(new OleDbConnection(builder.ConnectionString));
                        }
                        catch (Exception ex)
                        {
                                // Shows which master file failed and why, then rethrows, so the
                                // rest of the load handler never runs.
                                MessageBox.Show("Master database: " + builder["Data Source"] + "\n\n" + ex.Message, "Unable to upgrade Master Database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                throw ex;
                        }
                        // The FlightClass column shows each choice's Name and stores its Value, so
                        // the items from GetChoices must expose properties with those exact names.
                        DataGridViewComboBoxColumn flightClassColumn = (DataGridViewComboBoxColumn)masterPilotDataGridView.Columns["FlightClass"];
                        flightClassColumn.DataSource = FlightClassTranslator.GetChoices();
                        flightClassColumn.DisplayMember = "Name";
                        flightClassColumn.ValueMember = "Value";
                        // The master pilot grid starts sorted by last name, A to Z.
                        masterPilotDataGridView.Sort(masterPilotDataGridView.Columns["LastName"], System.ComponentModel.ListSortDirection.Ascending);

                        // Must come before the first Status.Show call further down, which reports
                        // that a contest is opening.
                        Status.Initialize(statusStrip1);

                        // Icon(Type, string) finds the resource in the form's assembly, with the
                        // name scoped by the form type's namespace; a missing resource throws and
                        // stops the load.
                        notOKIcon = new System.Drawing.Icon(this.GetType(),"NotOK.ico");
                        invisibleIcon = new System.Drawing.Icon(this.GetType(), "Invisible.ico");
                        flightFlown = new System.Drawing.Icon(this.GetType(), "FlightFlown.ico");
                        flightScored = new Icon(this.GetType(), "FlightScored.ico");

                        bool showAdmin = false;
                        // GetCommandLineArgs puts the program path at index 0. The switches are
                        // matched exactly and case-sensitively at any position, so "/Test" is
                        // ignored.
                        String[] args = System.Environment.GetCommandLineArgs();
                        foreach (String arg in args)
                        {
                                if (arg.Equals("/test"))
                                {
                                        testToolStripMenuItem.Visible = true;
                                }
                                if (arg.Equals("/admin"))
                                {
                                        showAdmin = true;
                                        adminToolStripMenuItem.Visible = true;
                                }

                        }
                        if (!showAdmin)
                        {
                                // Without /admin the admin tab is taken out of the tab control, so
                                // its provider grid is not shown.
                                tabControl1.TabPages.Remove(tabAdmin);
                        }
                        // The web provider adapter uses the same master file as the pilot adapter;
                        // Fill loads every provider row into ESLMasterDB.WebProvider.
                        webProviderTableAdapter.Connection.ConnectionString = builder.ConnectionString;
                        webProviderTableAdapter.Fill(ESLMasterDB.WebProvider);

                        // The setting is in seconds and the timer interval in milliseconds; for
                        // example, 30 becomes 30000. Setting Value throws if the stored number is
                        // outside the control's Minimum and Maximum.
                        OnlineScoreCheckTimerUpDown.Value = Settings.Default.OnlineScoreCheckTimerInterval;
                        onlineScoreCheckTimer.Interval = Settings.Default.OnlineScoreCheckTimerInterval * 1000;

                        // The online scores tab is always removed at startup.
                        tabControl1.TabPages.Remove(OnlineScoresTab);

                        // Only the first argument after the program path is tried as a contest
                        // file. With "/test file" as arguments, args[1] is "/test", File.Exists is
                        // false, and the form starts with no contest.
                        if (args.Length > 1 && File.Exists(args[1]))
                        {
                                Status.Show("Message", "Opening contest: " + args[1]);
                                try
                                {
                                        currentContest = new Contest(args[1]);
                                        showCurrentContest();
                                        Status.Show("Message", "Contest '" + currentContest.getName() + "' opened successfully.");
                                }
                                catch (Exception except)
                                {
                                        // A contest file that fails to open leaves the form with
                                        // no contest, and the exception text goes to the status
                                        // bar instead of a dialog.
                                        closeContest();
                                        Status.Show("Message", except.Message);
                                }
                        }
                        else
                        {
                                // With no contest file, closeContest sets up the no-contest state
                                // the rest of the form starts from.
                                closeContest();
                        }
                }

                private void newContestToolStripMenuItem_Click(object sender, EventArgs e)
                {
                        // The web sync link is dropped, with an empty label and the gray light,
                        // before the settings dialog opens.
                        unlinkWebSync("",grayLight);
                        using ContestSettingsForm f = new ContestSettingsForm(this,null);
                        // Modal and owned by this form; the using declaration disposes the dialog
                        // once ShowDialog returns.
                        f.ShowDialog(this);
                }

                /// <summary>
                /// Replaces the open contest. Another one is closed first (which drops its web link);
                /// the open one is shown again and keeps its link. A null argument leaves the form
                /// with no contest open rather than keeping the old one.
                /// </summary>
                public void setCurrentContest(Contest c)
                {
                        // Passing the contest that is already open skips closeContest, so its
                        // state stays and showCurrentContest only refreshes the display.
                        if (c != currentContest)
                                closeContest();
                        if (c != null)
                        {
                                currentContest = c;
                                showCurrentContest();
                        }
                }
        }
}
