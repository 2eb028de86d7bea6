/*
 * Dialog for picking a starting round and any mix of six group-assignment report formats; it then
 * opens one report form per chosen format. Each control's change handler writes its value straight
 * into the user settings and saves them, and Load reads those settings back, so the dialog reopens
 * with the last choices. On OK the assignment data is built once from the starting round and the
 * later-rounds option. That same list goes to every chosen report, and the timer worksheets get a
 * list derived from it. The report forms are shown modeless and owned by the parent form, so they
 * stay open after this dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    public partial class PrintGroupAssignmentsForm : Form
    {
        private Contest currentContest;
        private Int32 currentRound;
        private ESLScoreDB.FlightsByRoundDataTable flightsByRound;
        /// <summary>
        /// Main form whose table adapters supply rounds and flights and which owns the report forms
        /// opened on OK.
        /// </summary>
        private ESLScoreForm parent;

        /// <summary>
        /// Leaves parent null, and Load reads the parent's table adapters, so a dialog that is
        /// shown must come from the four-argument constructor.
        /// </summary>
        public PrintGroupAssignmentsForm()
        {
            InitializeComponent();
        }

        public PrintGroupAssignmentsForm(Contest currentContest, Int32 currentRound, ESLScoreDB.FlightsByRoundDataTable flightsByRound, ESLScoreForm parent)
        {
            InitializeComponent();
            this.currentContest = currentContest;
            this.currentRound = currentRound;
            this.flightsByRound = flightsByRound;
            this.parent = parent;
        }

        /// <summary>
        /// Each change is saved at once; Load restoring the stored value also fires this handler,
        /// which writes the same number back.
        /// </summary>
        private void numCopies_ValueChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.GroupAssignmentCopies = (int)numCopies.Value;
            Properties.Settings.Default.Save();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // With no format checked, nothing is built and the dialog stays open for another try.
            if (!printAssignmentsByPilotCheckBox.Checked &&
                !printAssignmentsByPilotLabelsCheckbox.Checked &&
                !printAssignmentsByGroupCheckBox.Checked &&
                !printAssignmentsPerforatedScorecards.Checked &&
                !printAssignmentsByRoundCondensed.Checked &&
                !printTimerWorksheets.Checked)
            {
                MessageBox.Show("Please select at least one report format!", "Select a report",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Built once and shared by every chosen report form, so all of them show the same
            // assignments.
            List<GroupAssignmentReportData> groupAssignmentData = GroupAssignmentReportData.GetAssignmentData(parent, (int)startingRoundUpDown.Value, includeLaterRoundsCheckBox.Checked, false, -1);

            if (printAssignmentsByGroupCheckBox.Checked)
            {
                GroupAssignmentsByGroupForm groupForm = new GroupAssignmentsByGroupForm(parent, groupAssignmentData, false);
                groupForm.Show(parent);
            }

            if (printAssignmentsByPilotCheckBox.Checked)
            {
                GroupAssignmentsByPilotForm pilotForm = new GroupAssignmentsByPilotForm(parent, groupAssignmentData);
                pilotForm.Show(parent);
            }

            if (printAssignmentsByPilotLabelsCheckbox.Checked)
            {
                GroupAssignmentsByPilotLabelsForm pilotForm = new GroupAssignmentsByPilotLabelsForm(parent, groupAssignmentData);
                pilotForm.Show(parent);
            }

            if (printAssignmentsPerforatedScorecards.Checked)
            {
                GroupAssignmentsPerforatedScorecardsForm perforatedForm = new GroupAssignmentsPerforatedScorecardsForm(parent, groupAssignmentData);
                perforatedForm.Show(parent);
            }

            if (printAssignmentsByRoundCondensed.Checked)
            {
                GroupAssignmentsCondensedForm condensedForm = new GroupAssignmentsCondensedForm(parent, groupAssignmentData);
                condensedForm.Show(parent);
            }

            if (printTimerWorksheets.Checked)
            {
                // Timer worksheets need their own row shape, derived from the same assignment
                // list.
                List<TimerWorksheetsReportData> timerWorksheetData = TimerWorksheetsReportData.getTimerWorksheetReportData(groupAssignmentData);
                GroupAssignmentsTimerWorksheetsForm timerWorksheetsForm = new GroupAssignmentsTimerWorksheetsForm(parent, timerWorksheetData);
                timerWorksheetsForm.Show(parent);
            }

            // Setting DialogResult lets a caller using ShowDialog see OK; Cancel comes from the
            // cancel button's designer setting.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void PrintGroupAssignmentsForm_Load(object sender, EventArgs e)
        {
            // Rounds still in Preview status are excluded, so the spinner runs from the lowest to
            // the highest round number outside Preview; First and Last throw when no such round
            // exists.
            List<Int32> roundsList = parent.roundTableAdapter.GetData().Where(round => round.RoundStatus != "Preview").OrderBy(row => row.RoundNumber).Select(row => row.RoundNumber).ToList();
            // NumericUpDown pulls Value into the new range when Minimum or Maximum moves past it,
            // so the designer default of 1 never stays outside the range.
            startingRoundUpDown.Minimum = roundsList.First();
            startingRoundUpDown.Maximum = roundsList.Last();

            // Moves the start to the lowest round that has an unscored flight; unscored flights in
            // rounds 3 and 4, for example, give 3. Min throws when every flight is scored, and
            // Value throws when that round lies outside the spinner range; the empty catch keeps
            // the clamped default in both cases.
            try
            {
                Int32 firstUnflownRound = parent.flightTableAdapter.GetData().Where(f => f.FlightIsScored != 1).Select(f => f.RoundNumber).Min();
                startingRoundUpDown.Value = firstUnflownRound;
            }
            catch
            {
            }

            // Restoring each saved setting fires its change handler, which saves the same value
            // again; these lines run after the round setup, so they leave the starting round
            // alone.
            numCopies.Value = Properties.Settings.Default.GroupAssignmentCopies;
            includeLaterRoundsCheckBox.Checked = Properties.Settings.Default.GroupAssignmentIncludeAllUnflown;
            printAssignmentsByGroupCheckBox.Checked = Properties.Settings.Default.GroupAssignmentPrintByGroup;
            printAssignmentsByPilotCheckBox.Checked = Properties.Settings.Default.GroupAssignmentPrintByPilot;
            printAssignmentsByPilotLabelsCheckbox.Checked = Properties.Settings.Default.GroupAssignmentPrintByPilotLabels;
            printAssignmentsPerforatedScorecards.Checked = Properties.Settings.Default.PrintAssignmentsPerforatedScorecards;
            printAssignmentsByRoundCondensed.Checked = Properties.Settings.Default.GroupAssignmentPrintCondensed;
            printTimerWorksheets.Checked = Properties.Settings.Default.GroupAssignmentsPrintTimerWorksheets;
        }

        /// <summary>
        /// This and the handlers below each mirror one checkbox into its own setting and save
        /// immediately, so a choice persists even when the dialog is then cancelled.
        /// </summary>
        private void includeLaterRoundsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.GroupAssignmentIncludeAllUnflown = includeLaterRoundsCheckBox.Checked;
            Properties.Settings.Default.Save();
        }

        private void printAssignmentsByGroupCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.GroupAssignmentPrintByGroup = printAssignmentsByGroupCheckBox.Checked;
            Properties.Settings.Default.Save();
        }

        private void printAssignmentsByPilotCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.GroupAssignmentPrintByPilot = printAssignmentsByPilotCheckBox.Checked;
            Properties.Settings.Default.Save();
        }

        private void printAssignmentsPerforatedScorecards_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.PrintAssignmentsPerforatedScorecards = printAssignmentsPerforatedScorecards.Checked;
            Properties.Settings.Default.Save();
        }

        private void printAssignmentsByRoundCondensed_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.GroupAssignmentPrintCondensed = printAssignmentsByRoundCondensed.Checked;
            Properties.Settings.Default.Save();
        }

        private void printTimerWorksheets_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.GroupAssignmentsPrintTimerWorksheets = printTimerWorksheets.Checked;
            Properties.Settings.Default.Save();
        }

        private void printAssignmentsByPilotLabelsCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.GroupAssignmentPrintByPilotLabels = printAssignmentsByPilotLabelsCheckbox.Checked;
            Properties.Settings.Default.Save();
        }


    }
}
