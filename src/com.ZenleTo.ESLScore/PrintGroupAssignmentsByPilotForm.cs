/*
 * Lets the user choose a starting round among the non-preview rounds, then hands that round
 * number, the flights adapter and the parent form to FlightGroupAssignmentsByPilotReport. The copy
 * count is kept in application settings: Load restores it and every change of numCopies saves it,
 * so the dialog reopens with the last choice.
 */
using com.ZenleTo.ESLScore.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Picks the starting round and the number of copies, then prints each pilot's group in every
    /// round from that one on (handouts).
    /// </summary>
    public partial class PrintGroupAssignmentsByPilotForm : Form
    {
        /// <summary>
        /// The caller supplies the adapters and the parent; the dialog reads rounds from the first
        /// and only passes the second on.
        /// </summary>
        private ESLScoreDBTableAdapters.RoundTableAdapter roundTableAdapter;
        private ESLScoreDBTableAdapters.FlightsByRoundTableAdapter flightsByRoundTableAdapter;
        private ESLScoreForm parent;

        public PrintGroupAssignmentsByPilotForm(ESLScoreDBTableAdapters.RoundTableAdapter roundTableAdapter, ESLScoreDBTableAdapters.FlightsByRoundTableAdapter flightsByRoundTableAdapter, ESLScoreForm parent)
        {
            InitializeComponent();
            this.roundTableAdapter = roundTableAdapter;
            this.flightsByRoundTableAdapter = flightsByRoundTableAdapter;
            this.parent = parent;
        }

        private void PrintGroupAssignmentsByPilotForm_Load(object sender, EventArgs e)
        {
            // As in PrintGroupAssignmentsForm, rounds in Preview status are left out; the default is
            // the first round not yet scored.
            List<ESLScoreDB.RoundRow> rounds = roundTableAdapter.GetData().Where(r => r.RoundStatus != "Preview").OrderBy(r => r.RoundNumber).ToList();
            // With no eligible rounds, the spinner keeps its designer range and value. Both bounds
            // are set before Value so the assignment stays in range. For example, rounds 1–5 with
            // 1 and 2 Scored and 3 Open give a range of 1..5 and a value of 3, while all rounds
            // scored falls back to 1.
            if (rounds.Count > 0)
            {
                startingRoundUpDown.Maximum = rounds.Last().RoundNumber;
                startingRoundUpDown.Minimum = rounds.First().RoundNumber;
                ESLScoreDB.RoundRow firstUnscored = rounds.FirstOrDefault(r => r.RoundStatus != "Scored");
                startingRoundUpDown.Value = firstUnscored != null ? firstUnscored.RoundNumber : startingRoundUpDown.Minimum;
            }
            numCopies.Value = Settings.Default.GroupAssignmentsByPilotCopies;
        }

        private void numCopies_ValueChanged(object sender, EventArgs e)
        {
            Settings.Default.GroupAssignmentsByPilotCopies = (int)numCopies.Value;
            Settings.Default.Save();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Only the constructor is called; the report object is not kept.
            new FlightGroupAssignmentsByPilotReport((int)startingRoundUpDown.Value, flightsByRoundTableAdapter, parent);
            DialogResult = DialogResult.OK;
        }
    }
}
