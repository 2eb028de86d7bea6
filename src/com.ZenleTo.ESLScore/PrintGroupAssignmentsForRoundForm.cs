/*
 * Shows the current round's number and lets the user pick a layout. The boxed option goes to
 * FlightGroupAssignmentsPrettyReport and the list option to FlightGroupAssignmentsReport, both fed
 * the contest, round number and flight table passed in. The chosen copy count is saved to settings
 * on every change and restored when the dialog loads.
 */
using com.ZenleTo.ESLScore.Properties;
using System;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Prints the group assignments of the current round, either as boxed groups by winch or as a
    /// text list with each pilot's class and channel.
    /// </summary>
    public partial class PrintGroupAssignmentsForRoundForm : Form
    {
        private Contest currentContest;
        private int currentRound;
        private ESLScoreDB.FlightsByRoundDataTable flightsByRound;
        private ESLScoreForm parent;

        public PrintGroupAssignmentsForRoundForm(Contest currentContest, int currentRound, ESLScoreDB.FlightsByRoundDataTable flightsByRound, ESLScoreForm parent)
        {
            InitializeComponent();
            this.currentContest = currentContest;
            this.currentRound = currentRound;
            this.flightsByRound = flightsByRound;
            this.parent = parent;
            roundLabel.Text = "Round " + currentRound;
        }

        private void PrintGroupAssignmentsForRoundForm_Load(object sender, EventArgs e)
        {
            // The stored count must lie within numCopies' range (minimum 1), or the Value setter
            // throws; the assignment also raises ValueChanged, which saves the same value back.
            numCopies.Value = Settings.Default.GroupAssignmentsForRoundCopies;
        }

        private void numCopies_ValueChanged(object sender, EventArgs e)
        {
            Settings.Default.GroupAssignmentsForRoundCopies = (int)numCopies.Value;
            Settings.Default.Save();
        }

        private void boxedRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The text list always prints one copy.
            numCopies.Enabled = boxedRadioButton.Checked;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Only the report constructors are called; neither object is kept.
            if (boxedRadioButton.Checked)
            {
                new FlightGroupAssignmentsPrettyReport(currentContest, currentRound, flightsByRound, parent, false);
            }
            else
            {
                new FlightGroupAssignmentsReport(currentContest, currentRound, flightsByRound, parent);
            }
            // Setting DialogResult closes the modal dialog and returns OK.
            DialogResult = DialogResult.OK;
        }
    }
}
