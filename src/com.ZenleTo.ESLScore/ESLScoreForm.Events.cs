/*
 * Connects the main form's controls and menus to the typed table adapters, so each user action
 * becomes database updates followed by a grid refresh. Edits to the master pilot list are saved,
 * and when a contest is open they are also copied into that contest's pilot rows, matched by the
 * AMA number the row had before the edit. In the flights-by-round grid, keyboard moves skip
 * read-only cells. Right-clicking a flight row builds a context menu whose items carry a
 * two-element Tag of current group and target group; the click handler chooses what to do by the
 * item's text. Group moves and score removals unscore the affected groups, set the round back to
 * "Ready", refill the grid and ask scoreRoundIfPossible to rescore. Most handlers rely on
 * currentContest and currentRoundNumber already being set.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Data;

namespace com.ZenleTo.ESLScore
{
    //
    // form events for ESLScoreForm.cs
    //
    public partial class ESLScoreForm : Form
    {

        #region Master Data tab events

        // added 7/16/2014
        private void masterPilotDataGridView_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Nothing happens unless dirtyMasterPilotDataRow holds a row. It is cleared at the end
            // of this block, so validating the same row again does not write it twice.
            if (dirtyMasterPilotDataRow != null)
            {
                // if we're editing data associated with a contest, change the actual pilot's channel as well
                if (currentContest != null)
                {
                    // if channel field is empty, set it to the default channel
                    if (dirtyMasterPilotDataRow["Channel"] == DBNull.Value)
                    {
                        // The default is written before the column is cast to string below. It is
                        // also saved to the master table by the Update call further down.
                        dirtyMasterPilotDataRow["Channel"] = "2.4G";
                    }

                    // Find dirtyRow's AMANumber before the update
                    int pilotID = (int)dirtyMasterPilotDataRow["PilotID"];
                    // The stored copy of the row is read again by PilotID to get its AMA number
                    // from before this edit. Contest pilot rows are matched on that old value, so
                    // changing a pilot's AMA number still finds and updates them.
                    ESLMasterDataSet.PilotDataTable existingData = ESLMasterTableAdapter.GetDataByPilotID(pilotID);
                    // A row with no stored copy, for example one added in the grid and not yet
                    // saved, finds nothing here. Only the master-table update below runs for it.
                    if (existingData.Rows.Count > 0)
                    {
                        string searchUsingAmaNumber = (string)existingData.Rows[0]["AMANumber"];

                        // following same logic as ESLMasterTableAdapter.Update method parameter list, but don't delete the _Original fields yet
                        string lastName = (string)dirtyMasterPilotDataRow["LastName"];
                        // These columns are cast directly from the row, so they must hold values.
                        // Only Channel gets a default above.
                        string firstName = (string)dirtyMasterPilotDataRow["FirstName"];
                        string amaNumber = (string)dirtyMasterPilotDataRow["AMANumber"];
                        int? flightClass = (int)dirtyMasterPilotDataRow["FlightClass"];
                        string channel = (string)dirtyMasterPilotDataRow["Channel"];
                        // Every contest pilot whose AMA number equals the old value receives the
                        // edited names, channel, class and the new AMA number.
                        pilotTableAdapter.UpdatePilotByAMANumber(firstName, lastName, channel, flightClass, amaNumber, searchUsingAmaNumber);

                        // update UI if necessary
                        refreshFlightsByRoundUI();
                        // Both views are refilled so renamed pilots and changed channels show at
                        // once in the open contest.
                        refreshPilotStandingsView(true);
                    }
                }
                // Update returns the number of rows written. The confirmation message and the ID
                // fix-up run only when at least one row changed.
                if (ESLMasterTableAdapter.Update(dirtyMasterPilotDataRow) > 0)
                {
                    Status.Show("Message", "Pilot data for " + dirtyMasterPilotDataRow["LastName"].ToString() + ", " + dirtyMasterPilotDataRow["FirstName"].ToString() + " has been updated");
                    // after Update, get the PilotID for the dirtyRow and assign into that field
                    if ((int)dirtyMasterPilotDataRow["PilotID"] < 0)
                    {
                        // A negative PilotID marks a row that has no database ID yet. After the
                        // insert, the ID the database assigned is looked up by the row's AMA
                        // number, which makes that number the key that must find exactly this
                        // pilot.
                        var thisPilotID = ESLMasterTableAdapter.GetPilotIDByAMANumber((string)dirtyMasterPilotDataRow["AMANumber"]);
                        dirtyMasterPilotDataRow["PilotID"] = (int)thisPilotID;
                        // AcceptChanges keeps the PilotID assignment from leaving the row marked
                        // Modified. Otherwise a later Update would try to write it again.
                        dirtyMasterPilotDataRow.AcceptChanges();
                    }
                }
                dirtyMasterPilotDataRow = null;
            }
        }
        #endregion

        #region flightsByRoundDataGridView events

        // added 12/27/2013
        private void flightsByRoundDataGridView_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // The entered cell is compared with the stored _lastRow/_lastCol position to work out
            // which way the user was moving.
            int newRow = e.RowIndex;
            int newCol = e.ColumnIndex;

            // Is the new cell read-only?
            if (flightsByRoundDataGridView.Rows[newRow].Cells[newCol].ReadOnly)
            {
                //
                // Find the next tabable in the row.
                //
                Direction direction = Direction.Right;
                // Same column with a different row is a vertical move. For example, going from row
                // 2 to row 3 in column 3 gives Down.
                if ((newRow != _lastRow) && (newCol == _lastCol))
                {
                    // UP - DOWN
                    if (newRow < _lastRow)
                    {
                        direction = Direction.Up;
                    }
                    else
                    {
                        direction = Direction.Down;
                    }
                }
                // added 11/10/2014
                else if ((newCol == 0) && (_lastCol == flightsByRoundDataGridView.Columns.Count - 1) && (newRow == _lastRow + 1))
                {
                    direction = Direction.Right;
                }
                else if ((newCol == flightsByRoundDataGridView.Columns.Count - 1) && (_lastCol == 0) && (newRow == _lastRow - 1))
                {
                    direction = Direction.Left;
                }
                else if (newCol < _lastCol)
                { // SHIFT-TAB
                    direction = Direction.Left;
                }

                // If we found the next tabable go to it.
                // Otherwise set the next control to be the last grid control so it will tab to the pre/next form control
                if (!SetNextTabableCell(flightsByRoundDataGridView, newCol, newRow, direction))
                {
                    // If no editable cell is found, focus leaves the grid: forward for Right or
                    // Down, backward for Left or Up.
                    bool bForward = (direction == Direction.Right || direction == Direction.Down);
                    SelectNextControl(flightsByRoundDataGridView, bForward, true, true, true);
                }
            }
        }

        /// <summary>
        /// Find the next tabable cell in the specified direction starting at the column and row index.
        /// </summary>
        private static bool SetNextTabableCell(DataGridView grid, int nextColumn, int nextRow, Direction direction)
        {
            // Any exception while walking the grid yields false, and the caller then moves focus
            // out of the grid instead.
            try
            {
                // Up and Down bounce at the grid edges and never end by themselves, so the step
                // count is capped. With 5 columns and 4 rows, the search gives up once the count
                // passes 20.
                int maxCount = grid.ColumnCount * grid.RowCount;
                int count = 0;

                do
                {
                    // GetNextCell moves before the first test, so the starting read-only cell is
                    // always left behind. The loop stops at the first cell that is both editable
                    // and visible.
                    if (!GetNextCell(grid, ref nextColumn, ref nextRow, ref direction))
                    {
                        return false;
                    }

                    // Get out if we've been through the entire grid looking
                    if (++count > maxCount)
                    {
                        return false;
                    }
                } while (grid.Rows[nextRow].Cells[nextColumn].ReadOnly || !grid.Rows[nextRow].Cells[nextColumn].Visible);

                // The move is queued with BeginInvoke instead of being made here. The current cell
                // therefore changes only after this CellEnter event has finished.
                grid.BeginInvoke(setCellMethod, new object[] { grid, nextColumn, nextRow });

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Advances one cell in the given direction and updates the position through its ref
        /// parameters. Right and Left wrap across rows and return false past the grid's last or
        /// first cell. Up and Down turn around at the edges by changing direction, so they never
        /// return false.
        /// </summary>
        private static bool GetNextCell(DataGridView grid, ref int nextColumn, ref int nextRow, ref Direction direction)
        {
            switch (direction)
            {
                // Move Right
                case Direction.Right:
                    if (nextColumn < grid.Columns.Count - 1)
                    {
                        nextColumn++;
                    }
                    else
                    {
                        // Right past the last column goes to column 0 of the next row. On the last
                        // row there is nowhere to go, so the search ends.
                        nextColumn = 0;
                        if (nextRow < grid.Rows.Count - 1)
                        {
                            nextRow++;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;

                // Move Left
                case Direction.Left:
                    if (nextColumn > 0)
                    {
                        nextColumn--;
                    }
                    else
                    { // At the beginning wrap back around
                        // Left past column 0 goes to the last column of the previous row. On row 0
                        // the search ends.
                        nextColumn = grid.Columns.Count - 1;
                        if (nextRow > 0)
                        {
                            nextRow--;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;

                // Move Down
                case Direction.Down:
                    if (nextRow < grid.Rows.Count - 1)
                    {
                        nextRow++;
                    }
                    else
                    {
                        // At the bottom the walk steps back up and flips direction. For example,
                        // with 4 rows, Down from row 3 goes to row 2 and direction becomes Up.
                        nextRow--;
                        direction = Direction.Up;
                    }
                    break;

                // Move Up
                case Direction.Up:
                    if (nextRow > 0)
                    {
                        nextRow--;
                    }
                    else
                    {
                        // At the top the walk steps down and flips direction to Down, mirroring
                        // the bottom edge.
                        nextRow++;
                        direction = Direction.Down;
                    }
                    break;
                default:
                    return false;
            }
            return true;
        }

        // CellFormatting - added 12/27/2013
        // change background color of Flight Status image cell depending on selection
        private void flightsByRoundDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // FlightStatus is read for every formatted cell, whatever its column, because the
            // image and blanking rules below both depend on it.
            string flightStatus = (string)flightsByRoundDataGridView["FlightStatus", e.RowIndex].Value;
            // True only for the row now being edited with uncommitted changes. That row's typed
            // values stay visible instead of being blanked.
            bool isCurrentRowDirty = (flightsByRoundDataGridView.CurrentRow != null
                            && flightsByRoundDataGridView.IsCurrentRowDirty
                            && flightsByRoundDataGridView.CurrentRow.Index == e.RowIndex);

            if (flightsByRoundDataGridView.Columns[e.ColumnIndex].Name.Equals("FlightStatusImage"))
            {
                DataGridViewCell cell = flightsByRoundDataGridView[e.ColumnIndex, e.RowIndex];
                // Each known status maps to an icon. "Ready" uses invisibleIcon so the cell looks
                // empty. Any other status leaves e.Value as it is.
                switch (flightStatus)
                {
                    case "Ready":
                        e.Value = invisibleIcon.ToBitmap();
                        break;
                    case "Flown":
                        e.Value = flightFlown.ToBitmap();
                        break;
                    case "Scored":
                        double normalizedScore = (double)flightsByRoundDataGridView["NormalizedScore", e.RowIndex].Value;
                        e.Value = flightScored.ToBitmap();
                        break;
                }
            }

            // moved 12/22/2014
            if (flightsByRoundDataGridView.Columns[e.ColumnIndex].Name.Equals("FlightChannel"))
            {
                // Channel cells get their styling from formatChannelCell each time they are
                // formatted.
                formatChannelCell(flightsByRoundDataGridView[e.ColumnIndex, e.RowIndex]);
            }

            //added 4/27/2016, blank out bullets on empty inputs in imported rounds otherwise with no flight status, and do not blank out any summary scores
            if (flightsByRoundDataGridView.Columns[e.ColumnIndex].Name.Equals("FlightMinutes") && flightStatus == "Ready" && !isCurrentRowDirty)
            {
                e.Value = "";
            }
            if (flightsByRoundDataGridView.Columns[e.ColumnIndex].Name.Equals("FlightSeconds") && flightStatus == "Ready" && !isCurrentRowDirty)
            {
                e.Value = "";
            }
            if (flightsByRoundDataGridView.Columns[e.ColumnIndex].Name.Equals("LandingScore") && flightStatus == "Ready" && !isCurrentRowDirty)
            {
                e.Value = "";
            }
            if (flightsByRoundDataGridView.Columns[e.ColumnIndex].Name.Equals("NormalizedScore") && flightStatus == "Ready" && !isCurrentRowDirty)
            {
                e.Value = "";
            }
        }

        #endregion

        #region flightsByRoundDataGridView context menu events

        // on right mouse button up, display flightsByRoundDataGridView context menu - added 1/15/2014
        private void flightsByRoundDataGridView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // While the current row has uncommitted edits, the menu is refused with a beep and
                // a status message.
                if (flightsByRoundDataGridView.IsCurrentRowDirty)
                {
                    MessageBeep(MB_ICONEXCLAMATION);
                    Status.Show("Message", "Can't display context menu during edit.");
                }
                else
                {
                    DataGridView.HitTestInfo hit = flightsByRoundDataGridView.HitTest(e.X, e.Y);
                    // Right-clicks on headers or empty grid space show no menu.
                    if (hit.Type == DataGridViewHitTestType.Cell)
                    {
                        ToolStripItem menuitem = null;

                        int thisRow = hit.RowIndex;
                        flightsByRoundDataGridView.Rows[thisRow].Selected = true;

                        // Making the clicked row's FlightMinutes cell current is what ties the
                        // menu to that row. The ItemClicked handler reads all its values through
                        // CurrentCell.RowIndex.
                        flightsByRoundDataGridView.CurrentCell = flightsByRoundDataGridView.Rows[thisRow].Cells["FlightMinutes"];// fix to avoid error on null cell when no cells are selected

                        // build the context menu suitable for this type of flight
                        string flightGroup = flightsByRoundDataGridView.Rows[thisRow].Cells["GroupCode"].Value.ToString();
                        string flightShortName = flightsByRoundDataGridView.Rows[thisRow].Cells["FlightShortName"].Value.ToString();

                        // clear out old items
                        flightsByRoundDataGridViewContextMenuStrip.Items.Clear();

                        //display different context menu depending on whether the flight entry is a placeholder or flight record
                        if (flightShortName.StartsWith("<Pilot"))
                        {
                            // offer ability to assign actual pilot info to placeholder entry

                            // commands (0=flight, 1=flight group) on CurrentCell
                            menuitem = flightsByRoundDataGridViewContextMenuStrip.Items.Add("Assign to actual pilot");
                            // Every item's Tag holds [current group, target group]. An empty
                            // target means the command has no destination group.
                            menuitem.Tag = new string[] { flightGroup, "" };
                        }
                        else
                        {
                            // regular flight options
                            string flightStatus = flightsByRoundDataGridView.Rows[thisRow].Cells["FlightStatus"].Value.ToString();
                            // Removing a score is offered only for flights that are "Flown" or
                            // "Scored".
                            if (flightStatus.Equals("Flown") || flightStatus.Equals("Scored"))
                            {
                                // offer ability to reset flight score and needs to be rescored, i.e. allow rescoring safety error (or just descore safety errors automatically)

                                // commands (0=flight, 1=flight group) on CurrentCell
                                menuitem = flightsByRoundDataGridViewContextMenuStrip.Items.Add("Remove flight score");
                                menuitem.Tag = new string[] { flightGroup, "" };
                            }

                            // offer to move pilot/drone to another group, or start a new group
                            var thisRoundGroupsList = getListOfGroupsInCurrentRound();

                            // all same-round groups (except its original group) can be specified
                            foreach (var moveToGroup in thisRoundGroupsList)
                            {
                                // One "Move to" item is added for each group in the round except
                                // the flight's own group.
                                if (!flightGroup.Equals(moveToGroup))
                                {
                                    menuitem = flightsByRoundDataGridViewContextMenuStrip.Items.Add("Move to " + moveToGroup);
                                    menuitem.Tag = new string[] { flightGroup, moveToGroup };
                                }
                            }

                            // get next available group name
                            string groupCodeList = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
                            // The next group name is the one just after the existing groups,
                            // counted from the contest's starting group. For example, with
                            // startingGroup "A" and groups A, B and C, the index is 0 + 3 and the
                            // new group is "D". With startingGroup "C" and two groups, it is 2 +
                            // 2, which gives "E".
                            int startingIndex = groupCodeList.IndexOf(currentContest.startingGroup);
                            string newFlightGroup = groupCodeList.Substring(thisRoundGroupsList.Count + startingIndex, 1);
                            menuitem = flightsByRoundDataGridViewContextMenuStrip.Items.Add("Create group " + newFlightGroup);
                            menuitem.Tag = new string[] { flightGroup, newFlightGroup };

                            // presumably the next available group might be available for reflights also, so let user specify that option
                            flightsByRoundDataGridViewContextMenuStrip.Items.Add("-");
                            // This item has the same Tag as "Create group". The click handler
                            // tells them apart only by the item's text.
                            menuitem = flightsByRoundDataGridViewContextMenuStrip.Items.Add("Create reflight group");
                            menuitem.Tag = new string[] { flightGroup, newFlightGroup };
                        }

                        // regardless of flight or placeholder, separate regularly listed options above "remove" option below
                        flightsByRoundDataGridViewContextMenuStrip.Items.Add("-");
                        menuitem = flightsByRoundDataGridViewContextMenuStrip.Items.Add("Remove from round");
                        // Every entry, placeholder or not, gets the remove command, with an empty
                        // target group.
                        menuitem.Tag = new string[] { flightGroup, "" };// move to empty group code = remove from round

                        // The menu opens at the mouse position, relative to the grid that raised
                        // the event.
                        flightsByRoundDataGridViewContextMenuStrip.Show((Control)sender, e.X, e.Y);
                    }
                }
            }
        }

        // 1/15/2014
        // process context command clicked (placeholder refers to shortName containing brackets AKA "<" ">", otherwise flight refers to an actual flown drone or pilot)
        // menu item tag holds the current group code and the new group code
        private void flightsByRoundDataGridViewContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The menu is closed before any confirmation dialog opens.
            flightsByRoundDataGridViewContextMenuStrip.Close();
            // CurrentCell was moved to the clicked row in the MouseUp handler, so these values all
            // come from that row.
            string shortName = flightsByRoundDataGridView.Rows[flightsByRoundDataGridView.CurrentCell.RowIndex].Cells["FlightShortName"].Value.ToString();

            string currentGroup = ((string[])e.ClickedItem.Tag)[0];
            string newGroup = ((string[])e.ClickedItem.Tag)[1];
            int flightID = (int)flightsByRoundDataGridView.Rows[flightsByRoundDataGridView.CurrentCell.RowIndex].Cells["FlightID"].Value;
            int pilotID = (int)flightsByRoundDataGridView.Rows[flightsByRoundDataGridView.CurrentCell.RowIndex].Cells["FlightPilotID"].Value;

            // Commands are chosen by the item's visible text. "Move to X" and "Create group X"
            // both fall through to the final branch, which uses the target group from the Tag.
            if (e.ClickedItem.Text.Equals("Assign to actual pilot"))
            {
                // launch drone flight to pilot form
                using DroneFlightAssignToPilotForm dptpForm = new DroneFlightAssignToPilotForm(this, flightID);
                dptpForm.ShowDialog(this);
            }
            else if (e.ClickedItem.Text.Equals("Remove flight score"))
            {
                // unscore flight and all flights in current group

                // 9/21/2014
                flightsByRoundTableAdapter.UpdateFlightRemoveScore(flightID);
                // Besides clearing this flight's score, the whole group is unscored for the
                // current round and the round goes back to "Ready" before rescoring is attempted.
                flightsByRoundTableAdapter.UnscoreFlightsInGroupForRound(currentGroup, currentRoundNumber);
                roundTableAdapter.UpdateRoundStatusByRoundNumber("Ready", currentRoundNumber);
                refreshFlightsByRoundUI();
                scoreRoundIfPossible(currentGroup);
                // The target group in this item's Tag is the empty string.
                scoreRoundIfPossible(newGroup);

                refreshPilotStandingsView(true);
            }
            else if (e.ClickedItem.Text.Equals("Create reflight group"))
            {
                // verify authorization to create reflight group
                var result = MessageBox.Show(this, "Allow reflight for " + shortName + "?", "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (result.Equals(DialogResult.Yes))
                {
                    // move flight to next available group and fill remaining spots in new group with Drones
                    moveFlightDronesOptional(flightID, currentGroup, newGroup, currentRoundNumber, true);
                }
            }
            else if (e.ClickedItem.Text.Equals("Remove from round"))
            {
                var result = MessageBox.Show(this, "Remove " + shortName + "?", "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (result.Equals(DialogResult.Yes))
                {
                    // remove from round 
                    flightTableAdapter.DeleteFlightByFlightId(flightID);

                    // The group is rescored for the explicit current round once the flight has
                    // been deleted.
                    scoreRoundIfPossible(currentGroup, currentRoundNumber);

                    // drop this pilot?
                    if (!shortName.Equals("<Pilot, Drone>"))
                    {
                        result = MessageBox.Show(this, "Drop " + shortName + "?", "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                        if (result.Equals(DialogResult.Yes))
                        {
                            pilotTableAdapter.UpdatePilotStatusDropped(true, pilotID);
                            refreshPilotStandingsView(true);
                        }
                    }
                }
            }
            else
            {
                // Moving is confirmed first, because both the source and target groups lose their
                // scores and are rescored.
                var result = MessageBox.Show(this, "Move " + shortName + " from group " + currentGroup + " to " + newGroup + "? Both groups will be re-scored.", "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (result.Equals(DialogResult.Yes))
                {
                    // move pilot/Drone to a different group and fill remaining spots in new group with drones
                    moveFlightDronesOptional(flightID, currentGroup, newGroup, currentRoundNumber, false);
                }
            }
        }

        // move a flight to another group, optionally filling the new group with drone placeholder flights
        public void moveFlightDronesOptional(int flightID, string currentGroup, string newGroup, int roundNumber, bool addDrones)
        {
            // Steps run in this order: change the group, unscore both groups, optionally add
            // drones, renumber winches, reset the round status, refill, rescore and refresh
            // standings. Renumbering must follow the drone inserts, because drones are inserted
            // with negative winch numbers.
            flightsByRoundTableAdapter.UpdateFlightGroupCodeByFlightID(newGroup, flightID);
            flightsByRoundTableAdapter.UnscoreFlightsInGroupForRound(newGroup, roundNumber);
            flightsByRoundTableAdapter.UnscoreFlightsInGroupForRound(currentGroup, roundNumber);

            if (addDrones)
            {
                // find the drone placeholder pilot, creating it if necessary
                int dronePilotID = 0;
                // The drone placeholder pilot is found by its fixed first and last names. If
                // several match, the first one in table order is used.
                var dronePilotIDs = pilotTableAdapter.GetData().AsEnumerable()
                    .Where(p => p.LastName == "<Pilot" && p.FirstName == "Drone>")
                    .Select(p => p.PilotID);
                if (dronePilotIDs.Count() > 0)
                {
                    dronePilotID = dronePilotIDs.First();
                }
                else
                {
                    // When no placeholder exists, one is inserted and the table is read again to
                    // get the ID the database assigned to it.
                    pilotTableAdapter.Insert("Drone>", "<Pilot", "2.4G", true, 0, 0d, "<DRONE>");
                    dronePilotID = pilotTableAdapter.GetData().AsEnumerable()
                        .Where(p => p.LastName == "<Pilot" && p.FirstName == "Drone>")
                        .Select(p => p.PilotID)
                        .First();
                }

                // fill the remaining spots in the new group with drones
                for (int winchNumber = -1; winchNumber > 0 - currentContest.maxGroupSize; winchNumber--)
                {
                    flightTableAdapter.InsertFlight(dronePilotID, roundNumber, newGroup, winchNumber, "Ready");
                }
                // The grid is sorted by group code, in descending order.
                flightsByRoundDataGridView.Sort(flightsByRoundDataGridView.Columns["GroupCode"], ListSortDirection.Descending);
            }

            // Both groups are renumbered. The source group has a gap where the moved flight was,
            // and the target group may hold negative drone numbers.
            validateWinchNumberAssignments(roundNumber, currentGroup);
            validateWinchNumberAssignments(roundNumber, newGroup);
            roundTableAdapter.UpdateRoundStatusByRoundNumber("Ready", roundNumber);
            refreshFlightsByRoundUI();
            scoreRoundIfPossible(currentGroup);
            scoreRoundIfPossible(newGroup);
            refreshPilotStandingsView(true);
        }

        // renumber winch assignments of a group consecutively starting at 1
        private void validateWinchNumberAssignments(int roundNumber, string groupCode)
        {
            // All flights are fetched and then filtered in memory to this round and group, sorted
            // by current winch number. Only rows whose number changes are written back. For
            // example, winches 1, 3 and 4 become 1, 2 and 3, and the first row is left alone.
            var groupFlights = flightTableAdapter.GetData()
                .Where(f => f.RoundNumber == roundNumber && f.GroupCode == groupCode)
                .OrderBy(f => f.WinchNumber);
            int winchNumber = 1;
            foreach (ESLScoreDB.FlightRow flight in groupFlights)
            {
                if (flight.WinchNumber != winchNumber)
                {
                    flight.WinchNumber = winchNumber;
                    flightTableAdapter.Update(flight);
                }
                winchNumber++;
            }
        }

        public void refreshFlightsByRoundUI()
        {
            // The grid's table is refilled for currentRoundNumber. Invalidate then repaints the
            // grid so CellFormatting runs again on the new data.
            flightsByRoundTableAdapter.Fill(this.ESLScoreDB.FlightsByRound, currentRoundNumber);
            flightsByRoundDataGridView.Invalidate();
        }
        #endregion

        #region printing and filing
        /// <summary>
        /// Each of the three preview options writes its own fixed PrintPreviewOption value and
        /// saves the settings at once, so the choice persists between runs. "Never" stores
        /// AUTO_PRINT.
        /// </summary>
        private void printPreviewOptionNever_CheckedChanged(object sender, EventArgs e)
        {
            com.ZenleTo.ESLScore.Properties.Settings.Default.PrintPreviewOption = (int)PrintPreviewOption.AUTO_PRINT;
            Properties.Settings.Default.Save();
        }

        private void printPreviewOptionAlways_CheckedChanged(object sender, EventArgs e)
        {
            com.ZenleTo.ESLScore.Properties.Settings.Default.PrintPreviewOption = (int)PrintPreviewOption.ALWAYS_PREVIEW;
            Properties.Settings.Default.Save();
        }

        private void printPreviewOptionPrompt_CheckedChanged(object sender, EventArgs e)
        {
            com.ZenleTo.ESLScore.Properties.Settings.Default.PrintPreviewOption = (int)PrintPreviewOption.PREVIEW;
            Properties.Settings.Default.Save();
        }

        private void selectedPrinterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The printer is stored by the combo box's displayed name.
            com.ZenleTo.ESLScore.Properties.Settings.Default.PrinterSelected = selectedPrinterComboBox.Text;
            Properties.Settings.Default.Save();
        }

        // 2/17/2014
        private void printerTestButton_Click(object sender, EventArgs e)
        {
            // Have to use a fixed width font for this to look right.
            String msg =
          "ESLScore - the scoring program of the\n" +
          "Northfield Glider Club.\n" +
          "Congratulations!\n" +
          "Your printer is working just fine.";

            // The test message is printed through ReportPrinter using a fixed-width font, as the
            // layout above requires.
            ReportPrinter reportPrinter = new ReportPrinter(this, "Lucida Console", 24, true, "Printer Test");
            reportPrinter.PrintReport(msg, 1); // first param is report file content

        }
        #endregion

        #region pilotStandingsDataGridView events
        private void pilotStandingsDataGridViewChangeChannel_Click(object sender, EventArgs e)
        {
            // All three values come from the standings row holding the current cell.
            int pilotID = (int)pilotStandingsDataGridView.Rows[pilotStandingsDataGridView.CurrentCell.RowIndex].Cells["PilotID"].Value;
            object channel = pilotStandingsDataGridView.Rows[pilotStandingsDataGridView.CurrentCell.RowIndex].Cells["Channel"].Value;
            string pilotShortName = (string)pilotStandingsDataGridView.Rows[pilotStandingsDataGridView.CurrentCell.RowIndex].Cells["ShortName"].Value;
            // A missing channel is passed on as an empty string, so the string cast below is
            // applied only to a real value.
            if (channel == null || channel == DBNull.Value)
            {
                channel = "";
            }
            ChangePilotChannel changePilotChannel = new ChangePilotChannel(this, pilotShortName, (string)channel, pilotID, pilotTableAdapter);
            // The channel form opens modeless and is given the pilot adapter.
            changePilotChannel.Show();
        }
        #endregion

        #region GridView data entry and validation events

        // added 9/3/2014
        private void flightsByRoundDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Ending an edit clears the row's error text and the status message, including any
            // range message left by CellValidating.
            flightsByRoundDataGridView.Rows[e.RowIndex].ErrorText = String.Empty;

            Status.Show("Message", "");
        }

        // cell must be committed in edit mode before the value is pushed to underyling table
        // also the cell must lose focus (Value != FormattedValue) for CellValidating to take effect
        //
        // 7/9/13 Translation and Validation
        private void flightsByRoundDataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Columns are identified by their header text, "Min", "Sec" or "Lnd", not by column
            // name.
            string columnName = flightsByRoundDataGridView.Columns[e.ColumnIndex].HeaderText;
            string[] intColumns = { "Min", "Sec", "Lnd" };

            int intValue = -1;
            string fieldString = "";
            if (intColumns.Contains(columnName))
            {
                // Mono passes the cell's parsed value here (an int), .NET the typed text.
                fieldString = Convert.ToString(e.FormattedValue);
                // An empty entry counts as 0. Text that does not parse becomes -1, which fails
                // every range check below. For example, "" is accepted as 0 minutes, while "7x" is
                // rejected.
                if (fieldString.Length == 0)
                {
                    fieldString = "0";
                }

                try
                {
                    intValue = int.Parse(fieldString);
                }
                catch
                {
                    intValue = -1;
                }
            }

            switch (columnName)
            {
                case "Min":
                    if (intValue >= 0 && intValue <= 59)
                    {
                    }
                    else
                    {
                        // Cancelling keeps the cell in edit mode until a value inside the range is
                        // entered.
                        e.Cancel = true;
                        MessageBeep(MB_ICONEXCLAMATION);
                        Status.Show("Message", "Flight minutes must be between 0 and 59");
                    }
                    break;
                case "Sec":
                    if (intValue >= 0 && intValue <= 59)
                    {
                    }
                    else
                    {
                        e.Cancel = true;
                        MessageBeep(MB_ICONEXCLAMATION);
                        Status.Show("Message", "Flight seconds must be between 0 and 59");
                    }
                    break;
                case "Lnd":
                    // The landing range comes from the current contest, and both limits are
                    // inclusive.
                    if (intValue >= currentContest.minLanding && intValue <= currentContest.maxLanding)
                    {
                    }
                    else
                    {
                        e.Cancel = true;
                        MessageBeep(MB_ICONEXCLAMATION);
                        Status.Show("Message", "Landing score must be between " + currentContest.minLanding + " and " + currentContest.maxLanding);
                    }
                    break;
            }
        }
        #endregion

        #region Reports Menu events
        private void contestStandingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using StandingsReportForm standingsReportForm = new StandingsReportForm(this);
            standingsReportForm.ShowDialog(this);
        }

        // checked
        private void groupAssignmentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using PrintGroupAssignmentsForm printGroupAssignmentsForm = new PrintGroupAssignmentsForm(currentContest, currentRoundNumber, ESLScoreDB.FlightsByRound, this);
            // The status message appears only when the print form closes with OK.
            if (printGroupAssignmentsForm.ShowDialog(this) == DialogResult.OK)
            {
                Status.Show("Message", "Group Assignments for Round " + currentRoundNumber + " have been printed");
            }
        }

        // checked
        private void scoringWorksheetsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using PrintScoringWorksheetsForm printScoringWorksheetsForm = new PrintScoringWorksheetsForm(this);
            printScoringWorksheetsForm.ShowDialog(this);
        }
        #endregion

        #region Configure Menu events

        private void changeContestInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Automatic pushing is paused while the settings form is open. Afterwards the old
            // status is restored and one push runs, manual or automatic, depending on that
            // restored status.
            var oldSyncStatus = currentContest.remoteContest.syncStatus;
            currentContest.remoteContest.syncStatus = RemoteContest.SyncStatus.Paused; // suspend automatic push for the duration of contest settings form
            using ContestSettingsForm contestSettingsForm = new ContestSettingsForm(this, currentContest);
            contestSettingsForm.ShowDialog(this);

            // restore syncStatus and push manually if configured to push manually
            currentContest.remoteContest.syncStatus = oldSyncStatus;
            if (currentContest.remoteContest.syncStatus == RemoteContest.SyncStatus.Manual)
            {
                currentContest.ManualPushToRemoteContest(this);
            }
            else
            {
                currentContest.AutomaticPushToRemoteContest(this);
            }
        }

        private void addRemovePilotsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using EditPilotListForm pilotListForm = new EditPilotListForm(this, currentContest);
            pilotListForm.ShowDialog(this);
        }
        #endregion

        #region Round Menu events

        /// <summary>
        /// Every round-and-group pair in the flight table is unscored and then passed to
        /// scoreRoundIfPossible. After that, standings are refreshed once and the contest is pushed
        /// automatically.
        /// </summary>
        public void updateAllScores()
        {
            Cursor.Current = Cursors.WaitCursor;
            // get list of rounds and groups
            DataTable roundGroupDT = flightTableAdapter.GetListOfRoundsAndGroups();
            foreach (DataRow r in roundGroupDT.Rows)
            {
                Status.Show("Message", "Resetting scores for round # " + (int)r["RoundNumber"] + " group " + (string)r["GroupCode"]);
                flightsByRoundTableAdapter.UnscoreFlightsInGroupForRound((string)r["GroupCode"], (int)r["RoundNumber"]);
                scoreRoundIfPossible((string)r["GroupCode"], (int)r["RoundNumber"]);
            }
            refreshPilotStandingsView(true);
            Cursor.Current = Cursors.Default;
            Status.Show("Message", "All flights in contest have been re-scored.");

            currentContest.AutomaticPushToRemoteContest(this);
        }

        private void startNewRoundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using ConfigureRoundForm configureRoundForm = new ConfigureRoundForm(this, currentContest, false, false);
            configureRoundForm.ShowDialog(this);
        }

        private void previewSeededRoundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using ConfigureRoundForm configureRoundForm = new ConfigureRoundForm(this, currentContest, true, false);
            configureRoundForm.ShowDialog(this);
        }

        /// <summary>
        /// Menu items are enabled and relabelled each time the Round menu opens, so they reflect
        /// the current rounds and the contest format.
        /// </summary>
        private void roundToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // prepare some Contest Format-specific Menu Item modifications before dropdown...
            switch (currentContest.contestFormat)
            {
                case Contest.Format.SeededMOM:
                    {
                        // disable things that don't relate to MOM
                        startOpenWinchRoundToolStripMenuItem.Enabled = false;

                        int maxRoundNumber = 0;
                        try
                        {
                            // A previewed next round does not count. If no rounds exist, 0 is
                            // left, and round 0 is then filled, which will usually be empty.
                            maxRoundNumber = roundTableAdapter.GetData().Where(r => r.RoundStatus != "Preview").Select(r => r.RoundNumber).DefaultIfEmpty(0).Max();
                        }
                        catch (Exception)
                        {
                        }
                        var flights = new ESLScoreDB.FlightsByRoundDataTable();
                        flightsByRoundTableAdapter.Fill(flights, maxRoundNumber);
                        // These are the flights not yet scored. Zero of them means the last round
                        // is complete, so a new seeded round may start.
                        var unscoredFlights = flights.Select("FlightStatus <> 'Scored'");

                        // The next seeded round follows the highest non-preview round. For
                        // example, with rounds 1 to 3 stored, the items read "Start Seeded Round #
                        // 4".
                        startNewRoundToolStripMenuItem.Text = "Start Seeded Round # " + (maxRoundNumber + 1);
                        previewSeededRoundToolStripMenuItem.Text = "Preview Seeded Round # " + (maxRoundNumber + 1);
                        // The two items are mutually exclusive. Start is enabled only when the
                        // highest round has no unscored flights; otherwise only preview is
                        // enabled.
                        if (unscoredFlights.Count() == 0)
                        {
                            startNewRoundToolStripMenuItem.Enabled = true;
                            previewSeededRoundToolStripMenuItem.Enabled = false;
                        }
                        else
                        {
                            startNewRoundToolStripMenuItem.Enabled = false;
                            previewSeededRoundToolStripMenuItem.Enabled = true;
                        }
                        break;
                    }
                case Contest.Format.MOM:
                    {
                        // disable things that don't relate to MOM
                        startOpenWinchRoundToolStripMenuItem.Enabled = false;
                        // In MOM format, random group generation is enabled and the seeded items
                        // are disabled by the statements after this block.
                        generateRandomMOMGroupsToolStripMenuItem.Enabled = true;
                    }
                    // disable things that don't relate to Seeded
                    startNewRoundToolStripMenuItem.Enabled = false;
                    previewSeededRoundToolStripMenuItem.Enabled = false;
                    break;

                case Contest.Format.Raw:
                    {
                        // disable things that don't relate to RAW
                        startOpenWinchRoundToolStripMenuItem.Enabled = true;
                        // In Raw format, only the open-winch round item is enabled among the
                        // format-specific items.
                        generateRandomMOMGroupsToolStripMenuItem.Enabled = false;
                    }
                    // disable things that don't relate to Seeded or MOM
                    startNewRoundToolStripMenuItem.Enabled = false;
                    previewSeededRoundToolStripMenuItem.Enabled = false;
                    break;
            }

            // generic delete round preparation
            deleteRoundToolStripMenuItem.Text = "Delete Round # " + roundUpDown.Maximum;
            // The delete item always names the highest round, roundUpDown.Maximum. It is disabled
            // only while round 0 is current.
            if (currentRoundNumber == 0)
            {
                deleteRoundToolStripMenuItem.Enabled = false;
            }
            else
            {
                deleteRoundToolStripMenuItem.Enabled = true;
            }
        }

        // checked
        private void deleteRoundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("This will delete all data for round # " + roundUpDown.Maximum, "Delete Round # " + roundUpDown.Maximum, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
            {
                // The highest round is deleted whichever round is displayed: its flights first,
                // then the round row. setCurrentContest then reloads the contest view.
                flightTableAdapter.DeleteFlightByRound((int)roundUpDown.Maximum);
                roundTableAdapter.DeleteRoundByRoundNumber((int)roundUpDown.Maximum);
                setCurrentContest(currentContest); // need to refresh roundUpDown which resets currentRound
            }
        }

        private void generateRandomMOMGroupsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int nextRoundNumber = 1;
            object nextRoundNumberObject = roundTableAdapter.GetMaxRoundNumber();
            // The next round is one more than the highest stored round, or 1 when no round number
            // comes back. For example, a maximum of 5 gives round 6.
            if (nextRoundNumberObject != null)
            {
                nextRoundNumber += (int)nextRoundNumberObject;
            }
            using GenerateMomGroupsForm generateMomGroupsForm = new GenerateMomGroupsForm(nextRoundNumber, currentContest.maxGroupSize, currentContest.startingGroup, pilotTableAdapter, roundTableAdapter, flightTableAdapter);
            if (generateMomGroupsForm.ShowDialog(this).Equals(DialogResult.OK))
            {
                // keep it simple
                setCurrentContest(currentContest);
                setCurrentRound(nextRoundNumber);
                currentContest.AutomaticPushToRemoteContest(this);
            }
        }

        private void groupAssignmentsByPilothandoutsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using PrintGroupAssignmentsByPilotForm printGroupAssignmentsByPilotForm = new PrintGroupAssignmentsByPilotForm(roundTableAdapter, flightsByRoundTableAdapter, this);
            if (printGroupAssignmentsByPilotForm.ShowDialog(this) == DialogResult.OK)
            {
                Status.Show("Message", "Group Assignments By Pilot have been printed");
            }
        }
        #endregion

        private void selectedPrinterComboBox_DropDown(object sender, EventArgs e)
        {
            // retrieve list of installed printer names
            PrintDocument pd = new PrintDocument();
            // The list is cleared and rebuilt from the installed printers each time it drops down,
            // so entries are never duplicated.
            selectedPrinterComboBox.Items.Clear();
            foreach (String fPrinterName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                selectedPrinterComboBox.Items.Add(fPrinterName);
            }
        }
    }
}
