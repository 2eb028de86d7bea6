/*
 * Loads an opened contest into the main form and runs its rounds, standings and scoring. The
 * contest's table adapters are bound to its database first, then the round selector, the pilot
 * standings grid and the flights-by-round grid. Entering flight times or changing a round's task
 * time calls scoreRoundIfPossible, which rescores a group once none of its flights is waiting.
 * With automatic sync, it pushes group or contest scores to the remote contest. The methods share
 * currentContest, currentRoundNumber, the FlightsByRound table in ESLScoreDB, channelUseCount and
 * the dirty-row fields, so showCurrentContest must run after currentContest is set and before any
 * round or scoring call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Web;
using com.ZenleTo.ESLScore.ESLScoreDBTableAdapters;

using ZenleTo.Modules.ESLScoreInstance;
using System.Drawing;
using com.ZenleTo.ESLScore;

namespace com.ZenleTo.ESLScore
{
    public partial class ESLScoreForm : Form
    {

        // Current contest UI functions

        public void showCurrentContest()
        {
            // The window title and the header label both show the contest name; sizeFontToFit then
            // shrinks the label's font so a long name stays visible.
            this.Text = currentContest.getName();
            contestName.Text = currentContest.getName();
            sizeFontToFit(contestName, contestName.Text);
            contestDate.Text = currentContest.getDate();
            contestFormat.Text = currentContest.getContestFormat();
            contestDescription.Text = currentContest.getDescription();

            // Each adapter is created anew and pointed at the open contest's database.
            // setCurrentRound, the scoring code and the context menu actions use these fields, so
            // they must exist before any of those run.
            flightsByRoundTableAdapter = new FlightsByRoundTableAdapter();
            flightsByRoundTableAdapter.Connection.ConnectionString = currentContest.getConnectionString();

            pilotTableAdapter = new PilotTableAdapter();
            pilotTableAdapter.Connection.ConnectionString = currentContest.getConnectionString();

            roundTableAdapter = new RoundTableAdapter();
            roundTableAdapter.Connection.ConnectionString = currentContest.getConnectionString();

            flightTableAdapter = new FlightTableAdapter();
            flightTableAdapter.Connection.ConnectionString = currentContest.getConnectionString();

            flightAuditTableAdapter = new FlightAuditTableAdapter();
            // Unlike the other adapters, the audit adapter is given the contest's connection
            // object rather than just its connection string.
            flightAuditTableAdapter.Connection = currentContest.getConnection();

            standingsPanel.Visible = true;
            // The standings are built for the selector's current value. On the open-file path,
            // closeContest has just reset that value to 0.
            refreshPilotStandingsView(false);

            roundPanel.Visible = true;
            roundDataTable = new ESLScoreDB.RoundDataTable();
            roundTableAdapter.Fill(roundDataTable);

            roundUpDown.Enabled = true;
            // A contest with no rounds pins the selector at 0, and setCurrentRound(0) hides the
            // flights panel and disables round editing.
            if (roundDataTable.Rows.Count == 0)
            {
                roundUpDown.Minimum = 0;
                roundUpDown.Maximum = 0;
                roundUpDown.Value = 0;
                setCurrentRound(0);
            }
            else
            {
                // Otherwise the selector spans the lowest to the highest round number and jumps to
                // the latest round. With rounds 1 to 4, that gives Minimum 1, Maximum 4 and Value
                // 4. Because the selector was enabled above, setting Value can raise
                // roundUpDown_ValueChanged, which loads that round before setCurrentRound is
                // called again here.
                roundUpDown.Minimum = (decimal) (int) roundTableAdapter.GetMinRoundNumber();
                object maxRound = roundTableAdapter.GetMaxRoundNumber();
                if (maxRound == null)
                    maxRound = 0;
                roundUpDown.Maximum = (decimal) (int) maxRound;
                roundUpDown.Value = (decimal)(int)maxRound;
                setCurrentRound((int) roundUpDown.Value);
            }

            // The contest, round, print, export and sync commands are usable only while a contest
            // is open; closeContest turns them off again.
            contestToolStripMenuItem.Enabled = true;
            roundToolStripMenuItem.Enabled = true;
            printToolStripMenuItem.Enabled = true;
            exportStandingsToSpreadsheetToolStripMenuItem.Enabled = true;
            SyncSplitButton.Enabled = true;

            // Seeded MOM contests start rounds and preview seeded rounds; MOM contests only
            // generate random groups. Any other format leaves these menu items as they were.
            switch (currentContest.contestFormat)
            {
                case Contest.Format.SeededMOM:
                    startNewRoundToolStripMenuItem.Enabled = true;
                    previewSeededRoundToolStripMenuItem.Enabled = true;
                    generateRandomMOMGroupsToolStripMenuItem.Enabled = false;
                    break;
                case Contest.Format.MOM:
                    generateRandomMOMGroupsToolStripMenuItem.Enabled = true;
                    startNewRoundToolStripMenuItem.Enabled = false;
                    previewSeededRoundToolStripMenuItem.Enabled = false;
                    break;
            }

            // GroupCode ascending is only a starting order; a sort the user already chose on the
            // flights grid is kept.
            if (flightsByRoundDataGridView.SortedColumn == null)
            {
                flightsByRoundDataGridView.Sort(flightsByRoundDataGridView.Columns["GroupCode"], ListSortDirection.Ascending);
            }
        }

        // Channel conflict support

        private void determineChannelConflicts()
        {
            // The counts are rebuilt from scratch on every standings refresh, so they always match
            // the rows now bound to the grid.
            channelUseCount.Clear();

            string channel = "";
            object channelObj = null;

            foreach (DataGridViewRow dgvr in pilotStandingsDataGridView.Rows)
           {
                // A database null channel is counted under the empty-string key, the same mapping
                // channelHasConflict uses when it looks a channel up. Any other value must be a
                // string for the cast below.
                channelObj = dgvr.Cells["Channel"].Value;
                if (channelObj == System.DBNull.Value)
                {
                    channel = "";
                }
                else
                {
                    channel = (string)channelObj;
                }                    

                // Each distinct channel text ends with the number of pilots using it; for example,
                // two pilots on "Ch5" give channelUseCount["Ch5"] == 2.
                if (channelUseCount.ContainsKey(channel))
                {
                    channelUseCount[channel]++;
                }
                else
                {
                    channelUseCount.Add(channel, 1);
                }
            }
        }

        // Pilot Standings Summary DataGridView 

        public void refreshPilotStandingsView(bool invalidate)
        {
            // DataMember is cleared before a new list is bound, so the grid binds to the list
            // itself and not to a member of it.
            pilotStandingsDataGridView.DataMember = null;
            // Standings are computed for the round shown in the selector and wrapped in a
            // SortableBindingList so the grid's column sort works on a plain list.
            SortableBindingList<ESLScore.StandingsSummary> bsummary =
                new SortableBindingList<ESLScore.StandingsSummary>(new BindingList<ESLScore.StandingsSummary>(Standings.getStandingsSummary(currentContest, (int)roundUpDown.Value)));
            pilotStandingsDataGridView.DataSource = bsummary;
            // The highest total normalized score comes first.
            pilotStandingsDataGridView.Sort(pilotStandingsDataGridView.Columns["SumOfNormalizedScore"], ListSortDirection.Descending);
            // Channel counts are recomputed after the rebind because the CellFormatting handler
            // colors Channel cells from channelUseCount.
            determineChannelConflicts();
            // showCurrentContest passes false; the other callers pass true so the grid repaints
            // with the new scores.
            if (invalidate)
            {
                pilotStandingsDataGridView.Invalidate();
            }
        }

        /// <summary>
        /// Returns the form to its no-contest state; openContestToolStripMenuItem_Click calls it
        /// both before opening a file and after a failed open.
        /// </summary>
        public void closeContest()
        {
            // Web sync is stopped while currentContest is still set, before the contest is
            // dropped.
            unlinkWebSync("Web sync has been stopped", grayLight);
            currentContest = null;
            contestName.Text = "";
            contestDate.Text = "";
            contestFormat.Text = "";
            contestDescription.Text = "";

            roundPanel.Visible = false;
            standingsPanel.Visible = false;
            flightsByRoundPanel.Visible = false;

            // The selector is disabled before its value is reset, so roundUpDown_ValueChanged
            // ignores the change to 0 and loads nothing.
            roundUpDown.Enabled = false;
            roundUpDown.Minimum = 0;
            roundUpDown.Maximum = 0;
            roundUpDown.Value = 0;
            contestToolStripMenuItem.Enabled = false;
            roundToolStripMenuItem.Enabled = false;
            printToolStripMenuItem.Enabled = false;
            exportStandingsToSpreadsheetToolStripMenuItem.Enabled = false;
            SyncSplitButton.Enabled = false;

            Status.Show("Message", "Use the File menu to create or open a contest");
        }

        /// <summary>
        /// Opens a contest file chosen by the user and replaces any contest already open.
        /// </summary>
        private void openContestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // The dialog starts in the folder last used to open a contest.
            openFileDialog.InitialDirectory = com.ZenleTo.ESLScore.Properties.Settings.Default.DefaultFileDirectory;
            openFileDialog.Filter = "ESLScore files (*.ESLScore)|*.ESLScore";
            openFileDialog.FilterIndex = 2;
            openFileDialog.RestoreDirectory = true;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The folder is saved before the contest is opened, so it is remembered even
                    // if opening then fails.
                    com.ZenleTo.ESLScore.Properties.Settings.Default.DefaultFileDirectory = System.IO.Path.GetDirectoryName(openFileDialog.FileName); 
                    com.ZenleTo.ESLScore.Properties.Settings.Default.Save();

                    // Any open contest, including its web sync, is closed before the new one is
                    // created.
                    closeContest();
                    // If the Contest constructor or showCurrentContest throws, the catch closes
                    // the contest again so no half-loaded contest stays visible, and it shows the
                    // exception text in the status bar.
                    currentContest = new Contest(openFileDialog.FileName);
                    showCurrentContest();
                    Status.Show("Message", "Contest '" + currentContest.getName() + "' opened successfully.");
                }
                catch (Exception ee)
                {
                    closeContest();
                    Status.Show("Message", ee.Message);
                }
            }
        }

        /// <summary>
        /// Toggles the dropped flag of the pilot in the standings grid's current row, which
        /// pilotStandingsDataGridView_MouseUp sets to the right-clicked row. The flag is saved to
        /// the Pilot table through a fresh adapter.
        /// </summary>
        private void pilotStandingsDataGridViewStatusToggle_Click(object sender, EventArgs e)
        {
            Boolean status = (Boolean)pilotStandingsDataGridView.CurrentRow.Cells["StatusDropped"].Value;
            int pilotID = (int) pilotStandingsDataGridView.CurrentRow.Cells["PilotID"].Value;;
            DataGridViewCell statusCell = pilotStandingsDataGridView.CurrentRow.Cells["StatusDropped"];
            statusCell.Value = !(Boolean)statusCell.Value;

            PilotTableAdapter pta = new PilotTableAdapter();
            pta.Connection.ConnectionString = currentContest.getConnectionString();
            pta.UpdatePilotStatusDropped((Boolean) statusCell.Value, pilotID);

            // Only dropping a pilot, not un-dropping, changes flights. The update has no round
            // condition, so every one of the pilot's Ready flights in every round becomes Flown
            // and FlightIsScored = 1 with whatever time it holds. A group that was waiting on that
            // pilot can then be scored.
            if ((Boolean)statusCell.Value)
            {
                using (OleDbConnection conn = new OleDbConnection())
                {
                    try
                    {
                        string sqlUpdate = "Update Flight set FlightStatus = 'Flown', FlightIsScored = 1 " +
                         "where FlightStatus = 'Ready' and PilotID = ?";
                        conn.ConnectionString = currentContest.getConnectionString();
                        conn.Open();
                        // OleDb binds parameters by position, so the value added here fills the
                        // single ? in the statement; the parameter name itself is not matched.
                        OleDbCommand cmd = new OleDbCommand(sqlUpdate, conn);
                        cmd.Parameters.AddWithValue("@PilotID", pilotID);
                        cmd.ExecuteNonQuery();
                        conn.Close();
                        // Only the groups of the displayed round are rescored here.
                        rescoreCurrentRound();
                    }
                    catch (Exception ee)
                    {
                        // On failure, the dropped flag has already been saved; only the flight
                        // update and the rescore are missing.
                        Status.Show("Message", "Exception updating unflown flights: " + ee.Message);
                    }
                }
            }

            // Repainting the row makes CellFormatting show the new dropped or not-dropped icon.
            pilotStandingsDataGridView.InvalidateRow(pilotStandingsDataGridView.CurrentRow.Index);
        }


        /// <summary>
        /// Makes roundNumber the displayed round: sets the selector's bounds, the task-time picker
        /// and the status label, and fills the shared FlightsByRound table that the flights grid
        /// and the round-status counts read.
        /// </summary>
        public void setCurrentRound(int currentRoundNumber)
        {
            // A null maximum means the contest has no rounds, and then round 0 is forced whatever
            // was asked for.
            object maxRound = roundTableAdapter.GetMaxRoundNumber();
            if (maxRound == null)
            {
                maxRound = 0;
                currentRoundNumber = 0;
            }

            // The parameter shadows the field, so this.currentRoundNumber is the field that the
            // rest of the form reads.
            this.currentRoundNumber = currentRoundNumber;
            roundUpDown.Maximum = (decimal)(int) maxRound;
            // Setting Value while the selector is enabled raises roundUpDown_ValueChanged, which
            // calls back into this method with the same number. On that pass the Value is
            // unchanged, so no further event follows.
            roundUpDown.Value = this.currentRoundNumber;

            // Round 0 means no round is active. The selector and picker are disabled and the
            // flights panel is hidden, but FlightsByRound is still refilled for round 0 so it no
            // longer holds another round's rows.
            if (currentRoundNumber == 0)
            {
                roundUpDown.Enabled = false;
                roundTaskPicker.Enabled = false;
                // The picker value is stored in currentRoundTaskPickerValue first, so
                // roundTaskPicker_ValueChanged sees an unchanged value and does not offer a
                // rescore.
                currentRoundTaskPickerValue = new DateTime(9998, 1, 1, 1, 0, 0);
                roundTaskPicker.Value = currentRoundTaskPickerValue;
                roundStatus.Text = "";
                flightsByRoundPanel.Visible = false;
                flightsByRoundTableAdapter.Fill(this.ESLScoreDB.FlightsByRound, this.currentRoundNumber);
                return;
            }

            roundUpDown.Enabled = true;
            roundUpDown.Minimum = (decimal) (int) roundTableAdapter.GetMinRoundNumber();

            // The task time is read from the round's row. TaskMinutes and TaskSeconds must each be
            // 0 to 59, the ranges the DateTime constructor accepts.
            ESLScoreDB.RoundDataTable rdt = roundTableAdapter.GetDataByRoundNumber(this.currentRoundNumber);
            if (rdt.Rows.Count > 0) 
            {
                int currentRoundMinutes = (int) rdt.Rows[0]["TaskMinutes"];
                int currentRoundSeconds = (int) rdt.Rows[0]["TaskSeconds"];
                // Only the minute and second of this value carry meaning; a 7:30 task becomes
                // 01:07:30, and roundTaskPicker_ValueChanged reads back just Minute and Second.
                currentRoundTaskPickerValue = new DateTime(9998, 1, 1, 1, currentRoundMinutes, currentRoundSeconds);
                roundTaskPicker.Enabled = true;
                roundTaskPicker.Value = currentRoundTaskPickerValue;
            }
            else
            {
                roundTaskPicker.Enabled = false;
                roundTaskPicker.Value = new DateTime(9998, 1, 1, 1, 0, 0);
            }

            // The flights grid and the round status label are refreshed for the newly selected
            // round.
            flightsByRoundPanel.Visible = true;
            flightsByRoundTableAdapter.Fill(this.ESLScoreDB.FlightsByRound, this.currentRoundNumber);
            UpdateRoundStatus(this.currentRoundNumber);
        }

        /// <summary>
        /// Counts the groups whose flights in FlightsByRound are not all "Scored". If group A has 4
        /// flights and 3 are scored, A is counted. A group code with no rows counts 0 of 0 and is
        /// not counted.
        /// </summary>
        private int CountGroupsNeedingScores(List<string> groupList)
        {
            int count = 0;
            foreach (string groupId in groupList)
            {
                int totalFlightsInGroup = 0;
                int totalScoredFlightsInGroup = 0;
                foreach (DataRow row in ESLScoreDB.FlightsByRound)
                {
                    if (row["GroupCode"].Equals(groupId))
                    {
                        totalFlightsInGroup++;
                        if (row["FlightStatus"].Equals("Scored"))
                        {
                            totalScoredFlightsInGroup++;
                        }
                    }
                }
                if (totalFlightsInGroup != totalScoredFlightsInGroup) count++;
            }
            return count;
        }

        /// <summary>
        /// Rewrites the round status label from the FlightsByRound table.
        /// </summary>
        private void UpdateRoundStatus(int roundNumber)
        {
            // The label describes only the displayed round, so a call made while scoring a
            // different round changes nothing.
            if (roundNumber != currentRoundNumber) return;

            int totalFlights = 0;
            int totalFlightsReady = 0;
            List<string> groupList  = getListOfGroupsInCurrentRound();
            int groupsNeedingScore = CountGroupsNeedingScores(groupList);

            // Every row is one pilot's flight in the round, and a row still "Ready" has no time
            // entered yet.
            foreach (ESLScoreDB.FlightsByRoundRow row in ESLScoreDB.FlightsByRound)
            {
                totalFlights++;
                if (row["FlightStatus"].Equals("Ready"))
                {
                    totalFlightsReady++;
                }

            }
            // {0,4} right-aligns each count in four characters so the three lines line up, for
            // example "  12 pilots in 3 groups".
            roundStatus.Text = string.Format("{0,4}",totalFlights) + " pilots in " + groupList.Count + " groups\r\n" +
                string.Format("{0,4}",totalFlightsReady) + " pilots needing times\r\n" +
                string.Format("{0,4}",groupsNeedingScore) + " groups needing scores\r\n";

            // Repaints the label so the new counts show at once.
            roundStatus.Invalidate();
        }

        /// <summary>
        /// Loads the round the user picked and recomputes the standings for it.
        /// </summary>
        private void roundUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Changes made while the selector is disabled, such as the resets in closeContest and
            // setCurrentRound, are ignored here.
            if (roundUpDown.Enabled)
            {
                int currentRoundNumberRequested = (int)roundUpDown.Value;
                roundTableAdapter.GetMaxRoundNumber();
                setCurrentRound(currentRoundNumberRequested);
                refreshPilotStandingsView(true);

                Status.Show("Message", "Flights for round " + currentRoundNumberRequested + " are displayed");
            }
        }

        /// <summary>
        /// Saves a new task time for the displayed round after the user confirms it, then rescores
        /// every group of that round.
        /// </summary>
        private void roundTaskPicker_ValueChanged(object sender, EventArgs e)
        {
            // A value equal to the stored one came from code, either from setCurrentRound or from
            // the revert at the end of this method, so nothing is asked.
            if (roundTaskPicker.Value == currentRoundTaskPickerValue)
            {
                return;
            }
            if (!roundTaskPicker.Enabled)
            {
                return;
            }
            // Yes stores the new time as the accepted value, writes its minutes and seconds to the
            // round row and rescores all of the round's groups.
            if (MessageBox.Show("Changing the task time will rescore all flights, are your sure?",
                "Change task time?",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                this.currentRoundTaskPickerValue = roundTaskPicker.Value;
                int minutes = roundTaskPicker.Value.Minute;
                int seconds = roundTaskPicker.Value.Second;
                roundTableAdapter.UpdateTaskMinutesSecondsByRoundNumber(minutes, seconds, currentRoundNumber);
                rescoreCurrentRound();
                return;
            }
            // No puts the old time back. That assignment raises this handler again, which returns
            // at the first check.
            roundTaskPicker.Value = currentRoundTaskPickerValue;
        }

        /// <summary>
        /// Returns the distinct group codes in the shared FlightsByRound table, which holds the
        /// displayed round's flights. GroupCode must be a non-null string for the cast.
        /// </summary>
        private List<string> getListOfGroupsInCurrentRound()
        {
            List<string> list = new List<string>();
            foreach (DataRow row in ESLScoreDB.FlightsByRound.Rows)
            {
                if (!list.Contains((string)row["GroupCode"]))
                {
                    list.Add((string)row["GroupCode"]);
                }
            }
            // The list is sorted with the default string comparison, so groups come out in order
            // such as A, B, C.
            list.Sort();
            return list;
        }

        /// <summary>
        /// Runs scoreRoundIfPossible for each group of the displayed round. Groups that still have
        /// Ready flights are recounted but not scored.
        /// </summary>
        private void rescoreCurrentRound()
        {
            List<string> list = getListOfGroupsInCurrentRound();
            foreach (string groupCode in list)
            {
                scoreRoundIfPossible(groupCode);
            }
        }

        // Channel conflict support

        public bool channelHasConflict(object channelObj)
        {
            // Maps a database null to "", the same key determineChannelConflicts uses for a blank
            // channel.
            int useCount = 0;
            string channel = "";

            if (channelObj == System.DBNull.Value)
            {
                channel = "";
            }
            else
            {
                channel = (string)channelObj;
            }

            // TryGetValue sets useCount to 0 when the channel was not counted.
            channelUseCount.TryGetValue(channel, out useCount);

            // Ignore 2.4G channel conflict, flag blank channels
            if ((useCount > 1 && !channel.Equals("2.4G")) || channel.Equals(""))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A conflicting channel cell is drawn white on black; any other channel cell is drawn
        /// black on white, which also clears an earlier highlight.
        /// </summary>
        public void formatChannelCell(DataGridViewCell channelCell)
        {
            if (channelHasConflict(channelCell.Value))
            {
                channelCell.Style.BackColor = Color.Black;
                channelCell.Style.ForeColor = Color.White;
            }
            else
            {
                channelCell.Style.BackColor = Color.White;
                channelCell.Style.ForeColor = Color.Black;
            }
        }

        // Special handling for status dropped icon display
        // Also do channel conflict highlighting...
        private void pilotStandingsDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The image column shows an icon for the row's StatusDropped flag on a background
            // color that FlightClassTranslator gives for StandingsFlightClass. Setting e.Value
            // changes only what is displayed.
            if (pilotStandingsDataGridView.Columns[e.ColumnIndex].Name.Equals("StatusDroppedImage"))
            {
                Boolean dropped = (Boolean)pilotStandingsDataGridView[pilotStandingsDataGridView.Columns["StatusDropped"].Index, e.RowIndex].Value;
                int standingsFlightClass = (int)pilotStandingsDataGridView[pilotStandingsDataGridView.Columns["StandingsFlightClass"].Index, e.RowIndex].Value;
                DataGridViewCell imageCell = pilotStandingsDataGridView[e.ColumnIndex, e.RowIndex];
                imageCell.Style.BackColor = FlightClassTranslator.toColor(standingsFlightClass);

                if (dropped)
                {
                    imageCell.ToolTipText = "Dropped";
                    e.Value = notOKIcon.ToBitmap();
                }
                else
                {
                    imageCell.ToolTipText = "";
                    e.Value = invisibleIcon.ToBitmap();
                }
            }

            // Channel highlighting relies on channelUseCount having been rebuilt for the rows now
            // bound to the grid.
            if (pilotStandingsDataGridView.Columns[e.ColumnIndex].Name.Equals("Channel"))
            {
                formatChannelCell(pilotStandingsDataGridView[e.ColumnIndex, e.RowIndex]);
            }
        }

        // Pilot Standings context menu items

        private void pilotStandingsDataGridView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The check is on the flights grid: no menu appears while one of its cells is
                // being edited.
                if (flightsByRoundDataGridView.IsCurrentCellInEditMode)
                {
                    MessageBeep(MB_ICONEXCLAMATION);
                    Status.Show("Message", "Can't display context menu during edit.");
                    return;
                }

                DataGridView.HitTestInfo info = pilotStandingsDataGridView.HitTest(e.X, e.Y);
                // Clicks on headers or empty space show no menu.
                if (info.Type == DataGridViewHitTestType.Cell)
                {
                    // remove items added on right click (keep first 5 items)
                    for (int i = 5; i < pilotStandingsDataGridViewContextMenuStrip.Items.Count;i++ )
                    {
                        pilotStandingsDataGridViewContextMenuStrip.Items.RemoveAt(i);
                    }

                    // The clicked row becomes the current row, because the status toggle,
                    // checkPilotInRoundStatus and addPilotToRound_Click all read the pilot from
                    // CurrentRow.
                    int rowIndex = info.RowIndex;
                    pilotStandingsDataGridView.Rows[rowIndex].Selected = true;
                    pilotStandingsDataGridView.CurrentCell = pilotStandingsDataGridView.Rows[rowIndex].Cells["StatusDroppedImage"];
                    // The menu label follows the pilot's current state, and only a pilot who is
                    // not dropped can be offered a place in the round.
                    if ((Boolean)pilotStandingsDataGridView.CurrentRow.Cells["StatusDropped"].Value)
                    {
                        ((ToolStripMenuItem)pilotStandingsDataGridViewContextMenuStrip.Items["pilotStandingsDataGridViewStatusToggle"]).Text = "Un-drop pilot";
                    }
                    else
                    {
                        ((ToolStripMenuItem)pilotStandingsDataGridViewContextMenuStrip.Items["pilotStandingsDataGridViewStatusToggle"]).Text = "Drop pilot";
                        checkPilotInRoundStatus();
                    }
                    // The menu opens at the mouse position on the grid that raised the event.
                    pilotStandingsDataGridViewContextMenuStrip.Show((Control)sender, e.X, e.Y);
                }
            }
        }

        /// <summary>
        /// Appends an "Add pilot to Round" item when the current row's pilot has no flight in the
        /// displayed round.
        /// </summary>
        private void checkPilotInRoundStatus()
        {
            // Round 0 has no active round to add a pilot to.
            if (currentRoundNumber == 0) return;

            int pilotID = (int)pilotStandingsDataGridView.CurrentRow.Cells["PilotID"].Value;

            // Items appended here sit after the menu's first five items, which MouseUp removes
            // before the next menu is built.
            ESLScoreDB.FlightDataTable pilotFlightsInRound = flightTableAdapter.GetDataByPilotAndRound(pilotID, currentRoundNumber);
            if (pilotFlightsInRound.Rows.Count == 0)
            {
                // add pilot to current round
                pilotStandingsDataGridViewContextMenuStrip.Items.Add("Add pilot to Round # " + currentRoundNumber,
                    null, addPilotToRound_Click);
            }
        }

        private void addPilotToRound_Click(object sender, EventArgs e)
        {
            // The pilot joins the group whose code is highest in the round, at winch 0 (the group's
            // winches are then numbered again from 1) and with a Ready status.
            string groupCode = flightTableAdapter.GetMaxGroupCodeForRound(currentRoundNumber);
            // The pilot comes from the standings row selected by the right click that opened the
            // menu.
            int pilotID = (int)pilotStandingsDataGridView.CurrentRow.Cells["PilotID"].Value;
            flightTableAdapter.InsertFlight(pilotID, currentRoundNumber, groupCode, 0, "Ready");
            // The new flight enters at winch 0, and this call numbers the group's winches again
            // from 1.
            validateWinchNumberAssignments(currentRoundNumber, groupCode);
            // The group's flights are unscored because adding a Ready flight changes the group,
            // and its old normalized scores no longer apply.
            flightsByRoundTableAdapter.UnscoreFlightsInGroupForRound(groupCode, currentRoundNumber);
            refreshFlightsByRoundUI();
            // The new flight is still Ready, so this call does not fully rescore the group. It
            // refills the table with the stored scores and updates the round status counts.
            scoreRoundIfPossible(groupCode);
            refreshPilotStandingsView(true);
            Status.Show("Message", "Pilot has been added to round # " + currentRoundNumber);
        }

        // Flights by round DataGrid functions

        private void flightsByRoundDataGridView_RowValidating(object sender, System.Windows.Forms.DataGridViewCellCancelEventArgs e)
        {
            // Only an edited row is captured. The underlying DataRow is kept in a field so
            // RowValidated, which runs next, can save it.
            if (flightsByRoundDataGridView.IsCurrentRowDirty)
            {
                dirtyFlightsByRoundDataRow = ((DataRowView)flightsByRoundDataGridView.Rows[flightsByRoundDataGridView.CurrentRow.Index].DataBoundItem).Row;
                // Set this so users can also enter times only - useful on the field...
                flightsByRoundDataGridView.CurrentRow.Cells["FlightStatus"].Value = "Flown";
                // Repaints the row so the forced "Flown" status shows at once.
                flightsByRoundDataGridView.InvalidateRow(flightsByRoundDataGridView.CurrentRow.Index);
            }
        }

        private void flightsByRoundDataGridView_RowValidated(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // If row edit completed and dirty, update the flight, refresh the views, and rescore the group if possible

            if (dirtyFlightsByRoundDataRow != null &&
                dirtyFlightsByRoundDataRow.RowState == System.Data.DataRowState.Modified)
            {
                // Saves the edited time and landing with status Flown. FlightMinutes,
                // FlightSeconds and LandingScore must hold integers for these casts.
                flightsByRoundTableAdapter.UpdateFlightStatusTimeAndLanding("Flown",
                    (int)dirtyFlightsByRoundDataRow["FlightMinutes"],
                    (int)dirtyFlightsByRoundDataRow["FlightSeconds"],
                    (int)dirtyFlightsByRoundDataRow["LandingScore"],
                    (int)dirtyFlightsByRoundDataRow["FlightID"]);

                Status.Show("Message", "Flight score has been entered for " +
                    dirtyFlightsByRoundDataRow["ShortName"]);

                // The edited row's group is scored in the displayed round if none of its flights
                // is still waiting.
                scoreRoundIfPossible((string)dirtyFlightsByRoundDataRow["GroupCode"]);
                // Clearing the field keeps the next validation from saving this row again.
                dirtyFlightsByRoundDataRow = null;

                // Locate cell at next row...
                if (_lastRow + 1 < flightsByRoundDataGridView.Rows.Count)
                {
                    // Moves the cursor to column index 2 of the row after _lastRow, so times can
                    // be entered row after row; on the last row it stays on that row.
                    flightsByRoundDataGridView.CurrentCell = flightsByRoundDataGridView.Rows[_lastRow + 1].Cells[2];
                } else
                {
                    flightsByRoundDataGridView.CurrentCell = flightsByRoundDataGridView.Rows[_lastRow].Cells[2];
                }
            }
        }

        // Scoring algorithm

        public void scoreRoundIfPossible(string groupCode, int roundNumber)
        {
            bool allScored = false;
            int flightsInGroup = 0;
            int flightsScoredInGroup = 0;
            int flightsFlownInGroup = 0;
            int maxLanding = 0;
            int maxFlight = 0;
            int maxCombined = 0;
            double flightPointsPerSec = 0;
            double maxCombinedCDelta = 0;
            double cDeltaRatioForLanding = 0;
            double cDeltaRatioForAirtime = 0;


            // Get task time for the round
            ESLScoreDB.RoundDataTable rdt = roundTableAdapter.GetDataByRoundNumber(roundNumber);
            // The task length is in seconds: 7 minutes 30 seconds gives 450. The round row must
            // exist.
            int taskSeconds = (int)rdt.Rows[0]["TaskMinutes"] * 60 + (int)rdt.Rows[0]["TaskSeconds"];
            // A fresh copy of the round's flights is read from the database. Computed scores go
            // into this copy and are saved row by row; the UI's FlightsByRound table is refilled
            // only at the end.
            ESLScoreDB.FlightsByRoundDataTable flightsByRoundForStandingsDataTable = flightsByRoundTableAdapter.GetData(roundNumber);
            if (currentContest.landingFormat.Equals(Contest.LandingFormat.CDelta))
            {
                if (currentContest.maxLanding > 0)
                {
                    // The landing ratio scales the best possible landing up to cDeltaMax: a
                    // cDeltaMax of 200 and a maxLanding of 100 give 2.0. With maxLanding 0, the
                    // ratio stays 0 and C-Delta landings add nothing.
                    cDeltaRatioForLanding = (double)currentContest.cDeltaMax / currentContest.maxLanding;
                }

                // Traced with cDeltaMax 200 and a 600-second task: maxScore 800, 1.333 points per
                // second, 1000 / 1.333 = 750 seconds, so 150 seconds beyond the task. The airtime
                // ratio is 150 / 600 / 200 = 0.00125.
                double maxScore = 1000 - currentContest.cDeltaMax;
                double maxScorePerSecond = maxScore / taskSeconds;
                double secondsBeyondTimeFinished = (1000d / maxScorePerSecond - taskSeconds);

                cDeltaRatioForAirtime = secondsBeyondTimeFinished / taskSeconds / currentContest.cDeltaMax;
            }

            foreach (DataRow row in flightsByRoundForStandingsDataTable.Rows)
            {
                if (row["GroupCode"].ToString().Equals(groupCode))
                {
                    flightsInGroup++;
                    if (row["FlightStatus"].ToString().Equals("Flown"))
                    {
                        flightsFlownInGroup++;
                    }
                    if (row["FlightStatus"].ToString().Equals("Scored"))
                    {
                        flightsScoredInGroup++;
                    }
                    // The time score is the task length minus the distance from it. With a
                    // 600-second task, 590 or 610 seconds flown both score 590, and 1300 seconds
                    // scores -100.
                    int flownSeconds = (int)row["FlightMinutes"] * 60 + (int)row["FlightSeconds"];
                    int timeScore = taskSeconds - Math.Abs(taskSeconds - flownSeconds);


                    row["RawFlightScore"] = timeScore;
                    // maxFlight and maxCombined start at 0, so they stay 0 when no flight has a
                    // positive score.
                    if (timeScore > maxFlight)
                    {
                        maxFlight = timeScore;
                    }
                    row["RawCombinedScore"] = (int)row["RawFlightScore"] + (int)row["LandingScore"];
                    if ((int)row["RawCombinedScore"] > maxCombined)
                    {
                        maxCombined = (int)row["RawCombinedScore"];
                    }
                    if ((int)row["LandingScore"] > maxLanding)
                    {
                        maxLanding = (int)row["LandingScore"];
                    }

                    if (currentContest.landingFormat.Equals(Contest.LandingFormat.CDelta))
                    {
                        // Compute C-Delta Landing and combined score and save if it is max combined (flight + landing) in group...

                        row["CDeltaLandingScore"] = (int) row["LandingScore"] * cDeltaRatioForLanding * (int) row["RawFlightScore"] * cDeltaRatioForAirtime;
                        double combinedScore = (int)row["RawFlightScore"] + (double)row["CDeltaLandingScore"];
                        if (combinedScore > maxCombinedCDelta)
                        {
                            maxCombinedCDelta = combinedScore;
                        }
                    }

                }
            }

            // If all flights are either scored or flown, re-score everything in the group
            // and update each flight's status to scored.
            if (flightsInGroup == flightsFlownInGroup + flightsScoredInGroup)
            {
                allScored = true;

                double normalizationFactor = 0.0f;
                // When both maxima are 0, the factor stays 0 and every normalized score in the
                // group becomes 0.
                if (maxCombined + maxFlight == 0)
                {
                    normalizationFactor = 0.0f;
                }
                else
                {
                    // The factor scales the group's best result to 1000. Bonus scales the best
                    // flight time: 1000 / 590 ≈ 1.695, so that flight with a 50 landing totals
                    // 1050. CDelta scales the best combined C-Delta score and Normalized the best
                    // raw combined score.
                    switch(currentContest.landingFormat)
                    {
                       case Contest.LandingFormat.Bonus: 
                           normalizationFactor = (double) 1000 / maxFlight;
                           break;
                       case Contest.LandingFormat.CDelta:
                           normalizationFactor = (double) 1000 / maxCombinedCDelta;
                          break;
                       case Contest.LandingFormat.Normalized:
                          normalizationFactor = (double) 1000 / maxCombined;
                          break;
                    }
                }

                foreach (DataRow dr in flightsByRoundForStandingsDataTable.Rows)
                {
                    if (dr["GroupCode"].ToString().Equals(groupCode))
                    {
                        // Apply normalization factor...
                        if (currentContest.contestFormat.Equals(Contest.Format.Raw))
                        {
                            dr["NormalizedScore"] = (int)dr["RawFlightScore"] + (double)(int)dr["LandingScore"];
                            dr["NormalizedLandingScore"] = (double)(int)dr["LandingScore"];
                        }
                        else
                        {
                            switch (currentContest.landingFormat)
                            {
                                case Contest.LandingFormat.Bonus:
                                    dr["NormalizedScore"] = ((int)dr["RawFlightScore"] * normalizationFactor) + (int)dr["LandingScore"];
                                    dr["NormalizedLandingScore"] = (double) (int)dr["LandingScore"];
                                    break;
                                case Contest.LandingFormat.CDelta:
                                    dr["NormalizedScore"] = (((int)dr["RawFlightScore"] + (double)dr["CDeltaLandingScore"]) * normalizationFactor);
                                    dr["NormalizedLandingScore"] = ((double)dr["CDeltaLandingScore"]) * normalizationFactor;
                                    break;
                                case Contest.LandingFormat.Normalized:
                                    dr["NormalizedScore"] = (int)dr["RawCombinedScore"] * normalizationFactor;
                                    dr["NormalizedLandingScore"] = (int)dr["LandingScore"] * normalizationFactor;
                                    break;
                            }
                        }
                        // The flight part is the total minus the landing part, whichever landing
                        // format produced them.
                        dr["NormalizedFlightScore"] = (double)dr["NormalizedScore"] - (double)dr["NormalizedLandingScore"];

                        // Every flight in the group is saved with its raw, combined and normalized
                        // scores, FlightIsScored 1 and status "Scored". The cast requires
                        // CDeltaLandingScore to hold a double.
                        dr["FlightIsScored"] = 1;
                        flightsByRoundTableAdapter.UpdateFlightScores((int)dr["RawFlightScore"],
                            (int)dr["RawCombinedScore"],
                            (decimal)(double)dr["NormalizedScore"],
                            1,
                            "Scored",
                            (decimal)(double)dr["CDeltaLandingScore"],
                            (decimal)(double)dr["NormalizedFlightScore"],
                            (decimal)(double)dr["NormalizedLandingScore"],
                            (int)dr["FlightID"]);
                    }
                }
                // Standings are refreshed after the group's scores are saved.
                refreshPilotStandingsView(true);
            }

            if (allScored)
            {
                // The round is read again from the database, and it is marked Scored only when no
                // flight in any of its groups has FlightIsScored other than 1.
                int unscoredFlightCount = (flightsByRoundTableAdapter.GetData(roundNumber)).Select("FlightIsScored <> 1").Count();
                if (unscoredFlightCount == 0)
                {
                    roundTableAdapter.UpdateRoundStatusByRoundNumber("Scored", roundNumber);
                }
                // With automatic sync, a round that still has unscored flights pushes just this
                // group's flight scores and tells the autopilot the group is scored. A fully
                // scored round instead pushes the cumulative contest scores and tells the
                // autopilot the round is scored.
                if (currentContest.remoteContest.syncStatus == RemoteContest.SyncStatus.Automatic)
                {
                    if (unscoredFlightCount > 0)
                    {
                        // push group scores
                        ESLScoreGroupScores push = new ESLScoreGroupScores();
                        push.ESLScoreInstanceID = currentContest.remoteContest.ESLScoreInstanceId;
                        push.FlightScoreList = new List<FlightScore>();
                        foreach (DataRow dr in flightsByRoundForStandingsDataTable.Rows)
                        {
                            if (dr["GroupCode"].ToString().Equals(groupCode))
                            {
                                FlightScore fs = new FlightScore();
                                push.FlightScoreList.Add(fs);
                                fs.PilotId = (int)dr["PilotId"];
                                fs.RoundNumber = roundNumber;
                                fs.FlightMinutes = (int)dr["FlightMinutes"];
                                fs.FlightSeconds = (int)dr["FlightSeconds"];;
                                fs.LandingScore = (int)dr["LandingScore"];
                                fs.NormalizedScore = (double)dr["NormalizedScore"];
                            }
                        }
                        Status.Show("Message", string.Format("Pushing scores for round:{0}, group:{1}", roundNumber, groupCode));
                        currentContest.remoteContest.pushGroupScores(this, push);

                        // Notify autopilot that the group has been scored
                        if (autopilotForm != null)
                        {
                            autopilotForm.notifyGroupScored(roundNumber, groupCode);
                        }
                    }
                    else
                    {
                        // push cumulative contest scores
                        currentContest.AutomaticPushToRemoteContest(this);

                        // Notify autopilot that the round has been scored
                        if (autopilotForm != null)
                        {
                            autopilotForm.notifyRoundScored(roundNumber);
                        }
                    }
                }
            }

            // refresh flights in UI
            flightsByRoundTableAdapter.Fill(ESLScoreDB.FlightsByRound, roundNumber);
            flightsByRoundDataGridView.Invalidate();

            // Update round flight/time/score group status...
            UpdateRoundStatus(roundNumber);

        }
        /// <summary>
        /// Scores the group in the round shown in the selector.
        /// </summary>
        private void scoreRoundIfPossible(string groupCode)
        {
            scoreRoundIfPossible(groupCode, currentRoundNumber);
        }

        private void masterPilotDataGridView_RowValidating(object sender, System.Windows.Forms.DataGridViewCellCancelEventArgs e)
        {
            // Pilot edit validation (e.g. AMA Numbers must be unique)

            if (masterPilotDataGridView.IsCurrentRowDirty)
            {
                // The edited row is captured so it can be checked field by field and its missing
                // values filled in.
                dirtyMasterPilotDataRow = ((System.Data.DataRowView)masterPilotDataGridView.Rows[masterPilotDataGridView.CurrentRow.Index].DataBoundItem).Row;

                // All problems are collected and shown together in one message instead of stopping
                // at the first.
                string errorMessages = "";
                if (dirtyMasterPilotDataRow["LastName"].ToString().Length < 1)
                {
                    errorMessages += "Last name must not be blank. ";
                }
                if (dirtyMasterPilotDataRow["FirstName"].ToString().Length < 1)
                {
                    errorMessages += "First name must not be blank. ";
                }
                if (dirtyMasterPilotDataRow["AMANumber"].ToString().Length < 1)
                {
                    errorMessages += "AMA number must not be blank. ";
                }
                else
                {
                    string amaNumber = dirtyMasterPilotDataRow["AMANumber"].ToString();
                    // The number conflicts only when the master table gives it to a different
                    // PilotID, so a pilot's row may keep its own number.
                    object result = ESLMasterTableAdapter.GetPilotIDByAMANumber(amaNumber);
                    if (result != null && (int)result != (int)dirtyMasterPilotDataRow["PilotID"])
                    {
                        errorMessages += "AMA Number " + amaNumber + " is already in use.";
                    }
                }
                if (dirtyMasterPilotDataRow["FlightClass"].ToString().Length < 1)
                {
                    errorMessages += "Flight Class is required. ";
                }
                // A blank average contest score is quietly set to "0" rather than reported as an
                // error.
                if (dirtyMasterPilotDataRow["AvgContestScore"].ToString().Length < 1)
                {
                    dirtyMasterPilotDataRow["AvgContestScore"] = "0";
                }
                // Any error cancels validation, so the grid keeps the user on the row to correct
                // it, and the captured row is released.
                if (errorMessages.Length > 0)
                {
                    MessageBox.Show(errorMessages, "Correct and retry", MessageBoxButtons.OK);
                    e.Cancel = true;
                    dirtyMasterPilotDataRow = null;
                }
            }
        }
    }
}
