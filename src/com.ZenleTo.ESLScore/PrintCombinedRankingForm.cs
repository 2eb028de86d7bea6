/*
 * Opens the day-1 contest in the constructor and places it in the expert or sportsman slot by
 * counting its pilots per flight class, which also disables that slot's browse button. The user
 * browses for the other contest. A successful pick replaces that slot's contest and enables OK,
 * while cancelling the file dialog clears the slot and disables OK again. The copy count is read
 * from user settings on load and written back on each change. OK closes this dialog and opens a
 * combined ranking window for the two contests, owned by the parent form.
 */
using com.ZenleTo.ESLScore.ESLScoreDBTableAdapters;
using com.ZenleTo.ESLScore.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Picks one expert contest file and one sportsman contest file, then opens a combined ranking
    /// report for the pair.
    /// </summary>
    public class PrintCombinedRankingForm : Form
    {
        /// <summary>
        /// Each slot holds the contest shown in the label beside its button. The day-1 slot is
        /// filled once in the constructor and cannot be changed afterwards.
        /// </summary>
        private Contest expertContest = null;
        private Contest sportsmanContest = null;
        /// <summary>
        /// Read only in okButton_Click, where it becomes both an argument to and the owner of the
        /// report window.
        /// </summary>
        private ESLScoreForm parent;

        private System.ComponentModel.IContainer components = null;
        private NumericUpDown numCopies;
        private Button cancelButton;
        private Button okButton;
        private Label expertName;
        private Label sportsmanName;
        private Button expertButton;
        private Label copiesLabel;
        private Button sportsmanButton;

        /// <summary>
        /// Leaves both slots and parent null, and the labels keep their designer text.
        /// </summary>
        public PrintCombinedRankingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The day-1 file fills one of the two slots, and that slot's button is disabled, so only
        /// the other slot can be browsed. OK stays disabled until a browse succeeds.
        /// </summary>
        public PrintCombinedRankingForm(String day1FullyQualifiedName, ESLScoreForm parent)
        {
            InitializeComponent();
            // Clears the designer placeholder text so the slot that is not filled shows blank.
            expertName.Text = "";
            sportsmanName.Text = "";
            // If opening the file throws, the exception leaves the constructor and no dialog is
            // built.
            Contest day1Contest = new Contest(day1FullyQualifiedName);
            // A contest counts as expert only when every pilot is in one flight class. Anything
            // else, including no pilots at all, goes to the sportsman slot.
            if (ContestIsAllExpert(day1Contest)) 
            {
                setExpertContest(day1Contest);
            } else {
                setSportsmanContest(day1Contest);
            }
            // Assigned after the classification, which uses only the day-1 contest's own
            // connection.
            this.parent = parent;
        }

        private void PrintCombinedRankingForm_Load(object sender, EventArgs e)
        {
            // Assigning Value fires ValueChanged, which saves the same number again. A stored
            // count outside 1 to 100 (the control's default Maximum) makes this assignment throw.
            numCopies.Value = Settings.Default.CombinedExpertSportsmanCopies;
        }

        private void setExpertContest(Contest contest)
        {
            expertContest = contest;
            // The label shows the date, then " - ", then the name. Both browse handlers use the
            // same format.
            expertName.Text = contest.getDate() + " - " + contest.getName();
            expertButton.Enabled = false;
        }

        private void setSportsmanContest(Contest contest)
        {
            sportsmanContest = contest;
            sportsmanName.Text = contest.getDate() + " - " + contest.getName();
            sportsmanButton.Enabled = false;
        }

        private void expertBrowseButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog selectExpert = new OpenFileDialog();
            selectExpert.InitialDirectory = Settings.Default.DefaultFileDirectory;
            selectExpert.Filter = "ESLScore files (*.ESLScore)|*.ESLScore";
            selectExpert.FilterIndex = 2;
            // The process's current directory is put back after the dialog closes, so browsing
            // does not move it.
            selectExpert.RestoreDirectory = true;
            if (selectExpert.ShowDialog() == DialogResult.OK)
            {
                // If the Contest constructor throws, the field and label keep the earlier
                // selection.
                try
                {
                    // The new Contest replaces the earlier one without any further handling of the
                    // old object.
                    expertContest = new Contest(selectExpert.FileName);
                    expertName.Text = expertContest.getDate() + " - " + expertContest.getName();
                    okButton.Enabled = true;
                }
                catch (Exception ex)
                {
                    Status.Show("Message", ex.Message);
                }
            }
            else
            {
                // Cancelling clears this slot even when a file was picked before, so OK is
                // disabled until the next successful pick.
                expertContest = null;
                expertName.Text = "";
                okButton.Enabled = false;
            }
        }

        private void sportsmanBrowseButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog selectSportsman = new OpenFileDialog();
            selectSportsman.InitialDirectory = Settings.Default.DefaultFileDirectory;
            selectSportsman.Filter = "ESLScore files (*.ESLScore)|*.ESLScore";
            selectSportsman.FilterIndex = 2;
            selectSportsman.RestoreDirectory = true;
            if (selectSportsman.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    sportsmanContest = new Contest(selectSportsman.FileName);
                    sportsmanName.Text = sportsmanContest.getDate() + " - " + sportsmanContest.getName();
                    okButton.Enabled = true;
                }
                catch (Exception ex)
                {
                    Status.Show("Message", ex.Message);
                }
            }
            else
            {
                sportsmanContest = null;
                sportsmanName.Text = "";
                okButton.Enabled = false;
            }
        }

        private void numCopies_ValueChanged(object sender, EventArgs e)
        {
            // Every change is saved at once, so the count is kept even if the dialog is cancelled.
            Settings.Default.CombinedExpertSportsmanCopies = (int)numCopies.Value;
            Settings.Default.Save();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The report form is owned by parent, not by this dialog, so it stays open after this
            // dialog closes.
            DialogResult = DialogResult.OK;
            Close();
            // The contest fields are still readable after Close, because they live on this object
            // rather than on the closed window.
            new CombinedRankingForm(expertContest, sportsmanContest, parent).Show(parent);
        }

        private bool ContestIsAllExpert(Contest contest)
        {
            bool result = false;
            // The adapter is pointed at the contest's own connection before Fill, so the counts
            // come from that contest's file. Only the row count and the first row's FlightClass
            // are checked afterwards.
            ESLScoreDB.PilotCountByFlightClassDataTable table = new ESLScoreDB.PilotCountByFlightClassDataTable();
            var pilotCountByFlightClassTableAdapter = new PilotCountByFlightClassTableAdapter();
            pilotCountByFlightClassTableAdapter.Connection = contest.getConnection();
            pilotCountByFlightClassTableAdapter.Fill(table);
            // True only for exactly one row whose FlightClass is 2.
            if (table.Rows.Count == 1 && (int)FlightClass.Expert == (int)table.Rows[0]["FlightClass"])
            {
                result = true;
            }
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// numCopies gets Minimum 1 and Value 1 before ValueChanged is attached, so building the
        /// form saves nothing. OK starts disabled. Cancel closes the dialog through its
        /// DialogResult without any handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.numCopies = new EditTrackingNumericUpDown();
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.expertName = new Label();
            this.sportsmanName = new Label();
            this.expertButton = new Button();
            this.copiesLabel = new Label();
            this.sportsmanButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numCopies)).BeginInit();
            this.SuspendLayout();
            // 
            // numCopies
            // 
            this.numCopies.Location = new Point(242, 38);
            this.numCopies.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCopies.Name = "numCopies";
            this.numCopies.Size = new Size(120, 31);
            this.numCopies.TabIndex = 8;
            this.numCopies.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCopies.ValueChanged += new EventHandler(this.numCopies_ValueChanged);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(418, 54);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(104, 36);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Enabled = false;
            this.okButton.Location = new Point(418, 12);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(104, 36);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // expertName
            // 
            this.expertName.AutoSize = true;
            this.expertName.Location = new Point(165, 104);
            this.expertName.Name = "expertName";
            this.expertName.Size = new Size(128, 25);
            this.expertName.TabIndex = 7;
            this.expertName.Text = "expertName";
            // 
            // sportsmanName
            // 
            this.sportsmanName.AutoSize = true;
            this.sportsmanName.Location = new Point(165, 150);
            this.sportsmanName.Name = "sportsmanName";
            this.sportsmanName.Size = new Size(168, 25);
            this.sportsmanName.TabIndex = 7;
            this.sportsmanName.Text = "sportsmanName";
            // 
            // expertButton
            // 
            this.expertButton.Location = new Point(28, 98);
            this.expertButton.Name = "expertButton";
            this.expertButton.Size = new Size(131, 36);
            this.expertButton.TabIndex = 6;
            this.expertButton.Text = "Expert";
            this.expertButton.UseVisualStyleBackColor = true;
            this.expertButton.Click += new EventHandler(this.expertBrowseButton_Click);
            // 
            // copiesLabel
            // 
            this.copiesLabel.AutoSize = true;
            this.copiesLabel.Location = new Point(109, 40);
            this.copiesLabel.Name = "copiesLabel";
            this.copiesLabel.Size = new Size(127, 25);
            this.copiesLabel.TabIndex = 7;
            this.copiesLabel.Text = "# of Copies:";
            // 
            // sportsmanButton
            // 
            this.sportsmanButton.Location = new Point(28, 144);
            this.sportsmanButton.Name = "sportsmanButton";
            this.sportsmanButton.Size = new Size(131, 36);
            this.sportsmanButton.TabIndex = 6;
            this.sportsmanButton.Text = "Sportsman";
            this.sportsmanButton.UseVisualStyleBackColor = true;
            this.sportsmanButton.Click += new EventHandler(this.sportsmanBrowseButton_Click);
            // 
            // PrintCombinedRankingForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(771, 204);
            this.Controls.Add(this.numCopies);
            this.Controls.Add(this.sportsmanName);
            this.Controls.Add(this.expertName);
            this.Controls.Add(this.copiesLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.sportsmanButton);
            this.Controls.Add(this.expertButton);
            this.Controls.Add(this.okButton);
            this.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintCombinedRankingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Combined Expert / Sportsman Ranking Report";
            this.Load += new EventHandler(this.PrintCombinedRankingForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numCopies)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
