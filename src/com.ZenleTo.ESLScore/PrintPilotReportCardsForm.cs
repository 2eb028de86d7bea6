/*
 * Fills a checked list with the contest's pilots, read over the contest's own connection, sorted
 * by last name then first name and all checked. It keeps their PilotIDs in a parallel list. OK
 * maps the checked positions back to IDs and opens a PilotReportCardForm for that selection, shown
 * modeless and owned by the parent.
 */
using com.ZenleTo.ESLScore.ESLScoreDBTableAdapters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Lets the user pick the contest's pilots, then opens the pilot report cards for them.
    /// </summary>
    public partial class PrintPilotReportCardsForm : Form
    {
        private Contest contest;
        private ESLScoreForm parent;
        // PilotID of each pilotsListBox item, in the same order
        private List<int> pilotIds = new List<int>();

        public PrintPilotReportCardsForm(Contest contest, ESLScoreForm parent)
        {
            InitializeComponent();
            this.contest = contest;
            this.parent = parent;
        }

        private void PrintPilotReportCardsForm_Load(object sender, EventArgs e)
        {
            PilotTableAdapter pilotTableAdapter = new PilotTableAdapter();
            pilotTableAdapter.Connection = contest.getConnection();
            // The drone placeholder pilot has no report card.
            var pilots = pilotTableAdapter.GetData().AsEnumerable().Where(p => p.FirstName != "Drone>").OrderBy(p => p.LastName).ThenBy(p => p.FirstName);
            foreach (var pilot in pilots)
            {
                // Adding to pilotIds and to the list box in the same step keeps index i of both on
                // the same pilot, which okButton_Click relies on.
                pilotIds.Add(pilot.PilotID);
                pilotsListBox.Items.Add(pilot.LastName + ", " + pilot.FirstName, true);
            }
        }

        /// <summary>
        /// Overrides any individual ticks: unchecking clears every item, and checking sets them
        /// all.
        /// </summary>
        private void allPilotsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < pilotsListBox.Items.Count; i++)
            {
                pilotsListBox.SetItemChecked(i, allPilotsCheckBox.Checked);
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            List<int> selectedPilotIds = pilotsListBox.CheckedIndices.Cast<int>().Select(i => pilotIds[i]).ToList();
            // An empty selection keeps the dialog open instead of opening an empty report card
            // window.
            if (selectedPilotIds.Count == 0)
            {
                MessageBox.Show("Please select at least one pilot!", "Select a pilot", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            new PilotReportCardForm(contest, selectedPilotIds, parent).Show(parent);
            DialogResult = DialogResult.OK;
        }
    }
}
