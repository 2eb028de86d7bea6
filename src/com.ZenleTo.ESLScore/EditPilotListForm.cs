/*
 * Runs a dialog for editing a contest's pilot list. The user double-clicks pilots to move them
 * between the master list and the contest list, adds new pilots through a separate dialog, and
 * deletes pilots from the master database. Load fills both in-memory Pilot tables: ESLMasterDB
 * from the master database and ESLScoreDB from the contest's database. It then passes both to
 * DataUtils before any moves happen. Adding a pilot to the contest can also place that pilot into
 * a group in every round that already has flights. The pilot lists and the flight tables are
 * reached through the main form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using com.ZenleTo.ESLScore.ESLScoreDBTableAdapters;
using System.Collections.Generic;

namespace com.ZenleTo.ESLScore
{
    public partial class EditPilotListForm : Form
    {
        /// <summary>
        /// Supplies the flight and pilot table adapters and the refresh methods used by
        /// assignToExistingRounds and doneButton_Click. The parameterless constructor leaves it
        /// null, so those paths need the two-argument constructor.
        /// </summary>
        private ESLScoreForm mainForm;
        private Contest currentContest;

        public EditPilotListForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both fields are set here, before Load runs, because Load reads currentContest to find
        /// the contest database.
        /// </summary>
        public EditPilotListForm(ESLScoreForm mainForm, Contest contest)
        {
            this.mainForm = mainForm;
            this.currentContest = contest;
            InitializeComponent();
        }

        private void EditPilotListForm_Load(object sender, EventArgs e)
        {
            DataUtils.fillMasterPilotTableAdapter(ref this.pilotTableAdapter, this.ESLMasterDB);
            // The contest adapter must point at this contest's database before Fill, or it reads
            // from whatever connection the designer set.
            this.contestPilotTableAdapter.Connection.ConnectionString = this.currentContest.getConnectionString();
            this.contestPilotTableAdapter.Fill(this.ESLScoreDB.Pilot);

            // This is called only after both tables are filled, so it sees every master pilot and
            // every contest pilot.
            DataUtils.MakeContestPilotsUnavailable(this.ESLMasterDB.Pilot, this.ESLScoreDB.Pilot);

            this.pilotDataGridView.Sort(this.pilotDataGridView.Columns["ShortName"], ListSortDirection.Ascending);
            this.contestPilotDataGridView.Sort(contestPilotDataGridView.Columns["ContestShortName"], ListSortDirection.Ascending);

            // The labels show the row counts of the two in-memory tables, so they change as rows
            // move between them.
            updatePilotCounts();
        }

        private void updatePilotCounts()
        {
            pilotsAvailableLabel.Text = "Pilots still available: " + this.ESLMasterDB.Pilot.Count;
            pilotsInContestLabel.Text = "Pilots in contest: " + this.ESLScoreDB.Pilot.Count;
        }

        private void pilotDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double click on a column header (row -1) moves no pilot.
            if (e.RowIndex < 0) return;
            // The hidden AMANumber column identifies the pilot. Only the contest dataset is
            // written back to the database here, so the move adds a contest row and leaves the
            // master database untouched.
            string AMANumber = (string)this.pilotDataGridView.CurrentRow.Cells["AMANumber"].Value;
            this.movePilotByAMANumber(AMANumber, this.ESLMasterDB, this.ESLScoreDB);
            this.contestPilotTableAdapter.Update(this.ESLScoreDB);
            assignToExistingRounds(AMANumber);
        }

        private void contestPilotDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            string AMANumber = (string)this.contestPilotDataGridView.CurrentRow.Cells["ContestAMANumber"].Value;
            try
            {
                // The database delete runs before the in-memory move. If DeleteQuery throws, the
                // move is skipped and both lists stay as they were. The message shown assumes the
                // failure came from existing flights.
                this.contestPilotTableAdapter.DeleteQuery(AMANumber);
                this.movePilotByAMANumber(AMANumber, this.ESLScoreDB, this.ESLMasterDB);
            }
            catch
            {
                MessageBox.Show(this, (string)this.contestPilotDataGridView.CurrentRow.Cells["ContestShortName"].Value + " has flights and can not be removed", "Unable to remove pilot", MessageBoxButtons.OK);
            }

        }
        /// <summary>
        /// This is public so that NewPilotForm, which receives this form, can call it. PilotID is
        /// set to -1 before Update writes the row. ShortName is built as last name, comma, first
        /// name, so Smith and Ann give "Smith, Ann".
        /// </summary>
        public void addNewPilotToContest(string AMANumber, 
                                         string firstName, 
                                         string lastName, 
                                         int flightClass, 
                                         string channel, 
                                         double avgScore)
        {
            DataRow newPilot = this.ESLScoreDB.Tables["Pilot"].NewRow();
            newPilot["PilotID"] = -1;
            newPilot["LastName"] = lastName;
            newPilot["FirstName"] = firstName;
            newPilot["FlightClass"] = flightClass;
            newPilot["Channel"] = channel;
            newPilot["ShortName"] = lastName + ", " + firstName; 
            newPilot["AMANumber"] = AMANumber;
            newPilot["AvgContestScore"] = avgScore;
            this.ESLScoreDB.Tables["Pilot"].Rows.Add(newPilot);
            
            this.contestPilotTableAdapter.Update(this.ESLScoreDB);
            contestPilotDataGridView.ClearSelection();
            pilotDataGridView.ClearSelection();
            updatePilotCounts();

            assignToExistingRounds(AMANumber);
        }


        private void movePilotByAMANumber(string AMANumber, DataSet fromDataSet, DataSet toDataSet)
        {
            // Rows.Find looks up the row by the table's primary key, so AMANumber must be that
            // key. Every column except PilotID is copied, and PilotID is reset to -1 in the target
            // table.
            DataRow from = fromDataSet.Tables["Pilot"].Rows.Find(AMANumber);
            DataRow to = toDataSet.Tables["Pilot"].NewRow();
            to["PilotID"] = -1;
            to["AMANumber"] = from["AMANumber"];
            to["LastName"] = from["LastName"];
            to["FirstName"] = from["FirstName"];
            to["FlightClass"] = from["FlightClass"];
            to["Channel"] = from["Channel"];
            to["ShortName"] = from["ShortName"];
            to["AvgContestScore"] = from["AvgContestScore"];
            // DataRowCollection.Remove deletes the row and accepts the change, so a later Update
            // on the source dataset leaves no pending delete behind.
            fromDataSet.Tables["Pilot"].Rows.Remove(from);
            toDataSet.Tables["Pilot"].Rows.Add(to);

            contestPilotDataGridView.ClearSelection();
            pilotDataGridView.ClearSelection();
            updatePilotCounts();
        }

        private void assignToExistingRounds(string AMANumber)
        {
            // Flights are read fresh from the contest database. With no flights there are no
            // rounds to fill, so the method returns without asking the user.
            List<ESLScoreDB.FlightRow> list = this.mainForm.flightTableAdapter.GetData().ToList<ESLScoreDB.FlightRow>();
            if (list.Count == 0) return;
            string confirmText = "Assign groups for existing rounds?\nNote: Zero scores must be manually entered for missed rounds.";
            DialogResult dialogResult = MessageBox.Show(confirmText, "Assign groups?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            if (dialogResult == DialogResult.Yes)
            {
                // The pilot is read back from the database so that PilotID is the stored value,
                // not the -1 placeholder. First throws if no row has this AMANumber.
                ESLScoreDB.PilotRow pilot = this.mainForm.pilotTableAdapter.GetData().Where(p => p.AMANumber == AMANumber).First();
                Random rand = new Random();
                foreach (int round in list.Select(f => f.RoundNumber).Distinct())
                {
                    // Within a round, flights are counted per group and the smallest count is
                    // kept. For example, groups A=4, B=3 and C=3 give a minimum of 3.
                    int smallestGroupPilotCount = list.Where(f => round == f.RoundNumber)
                                                      .GroupBy(f => f.GroupCode)
                                                      .Select(g => new { GroupCode = g.Key, PilotCount = g.Count() })
                                                      .Select(g => g.PilotCount)
                                                      .Min();
                    // Every group at that minimum becomes a candidate, B and C in the example
                    // above. One is then picked at random.
                    List<string> groupCodes =   list.Where(f => round == f.RoundNumber)
                                                    .GroupBy(f => f.GroupCode)
                                                    .Select(g => new { GroupCode = g.Key, PilotCount = g.Count() })
                                                    .Where(g => g.PilotCount == smallestGroupPilotCount)
                                                    .Select(g => g.GroupCode).ToList<string>();
                    string targetGroupCode = groupCodes[rand.Next(0, groupCodes.Count())];

                    IEnumerable<ESLScoreDB.FlightRow> flightsInTargetGroup =  list.Where(f => ((round == f.RoundNumber) && (targetGroupCode == f.GroupCode)))
                                                                                  .OrderBy(f => f.WinchNumber)
                                                                                  .Select(f => f);
                    // The smallest winch number not already used is found by walking the sorted
                    // winch numbers. Winches 1, 2, 4 give 3, and winches 1, 2, 3 give 4.
                    int smallestAvailableWinchNumber = 1;
                    foreach (var f in flightsInTargetGroup)
                    {
                        if (f.WinchNumber > smallestAvailableWinchNumber) break;
                        smallestAvailableWinchNumber++;
                    }
                    
                    // Each round gets one new flight in status "Ready". Missed rounds still need
                    // zero scores entered by hand.
                    this.mainForm.flightTableAdapter.InsertFlight(pilot.PilotID, round, targetGroupCode, smallestAvailableWinchNumber, "Ready");

                }
                // The main form recalculates and redraws only once, after flights have been
                // inserted for every round.
                this.mainForm.updateAllScores();
                this.mainForm.refreshFlightsByRoundUI();
                this.mainForm.refreshPilotStandingsView(true);
            }
        }

        private void doneButton_Click(object sender, EventArgs e)
        {
            // After the dialog closes, the main form's standings are refreshed without the flag
            // that the insert path passes.
            this.Close();
            this.mainForm.refreshPilotStandingsView(false);
            Status.Show("Message", "Pilot list has been updated.");
        }

        private void newPilotButton_Click(object sender, EventArgs e)
        {
            using NewPilotForm dlg = new NewPilotForm(this);
            dlg.ShowDialog(this);
        }

        private void pilotDataGridView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Only a right-click on a data cell selects that row, makes it current and opens
                // the menu. Clicks on headers or empty space do nothing.
                DataGridView.HitTestInfo hit = pilotDataGridView.HitTest(e.X, e.Y);
                if (hit.Type == DataGridViewHitTestType.Cell)
                {
                    int rowIndex = hit.RowIndex;
                    pilotDataGridView.Rows[rowIndex].Selected = true;
                    pilotDataGridView.CurrentCell = this.pilotDataGridView.Rows[rowIndex].Cells["ShortName"];
                    deletePilotContextMenuStrip.Show((Control)sender, e.X, e.Y);
                }
            }
        }

        private void deletePilotFromMaster_Click(object sender, EventArgs e)
        {
            // The delete acts on CurrentRow, which the right-click handler set. The pilot is
            // removed from the master database by PilotID and then dropped from the grid before
            // the counts are refreshed.
            int pilotID = (int)this.pilotDataGridView.CurrentRow.Cells["PilotID"].Value;
            if (MessageBox.Show("Delete " + this.pilotDataGridView.CurrentRow.Cells["ShortName"].Value, "Delete from Master DB", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation).Equals(DialogResult.Yes))
            {
                this.pilotTableAdapter.DeleteByPilotID(pilotID);
                this.pilotDataGridView.Rows.Remove(pilotDataGridView.CurrentRow);
                updatePilotCounts();
            }
        }
    }
}
