/*
 * Handles the main form's menu commands, the Pilots and Tools tab refreshes, the web sync controls
 * and the online score review tab. Most menu handlers open a modal dialog built from the current
 * contest and post a status message when it returns OK. Web sync state lives in
 * currentContest.remoteContest.syncStatus, and SyncSplitButton's image, tooltip and default item
 * mirror it; unlinkWebSync resets all of it and removes the online scores tab. Online score audit
 * rows are copied into a display table for the grid. The detail panel's Tag and
 * flightAuditCurrentValueLocal.Tag carry the selected audit row and its local flight to the accept
 * and delete buttons.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;

namespace com.ZenleTo.ESLScore
{
    public partial class ESLScoreForm : Form
    {
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            // Only the Pilots and Tools tabs need work on selection. Matching is by the visible
            // tab caption, so a tab page whose Text changes no longer gets its refresh.
            switch (e.TabPage.Text)
            {
                case "Pilots":
                    // Reloads the master pilot table each time the tab is shown, so pilots added
                    // elsewhere, such as by a download, appear in the grid.
                    ESLMasterTableAdapter.Fill(ESLMasterDB.Pilot);
                    break;

                case "Tools":

                    // determine directory paths and display them
                    sizeFontToFit(programLocation, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                    // The master database path is the common application data folder plus
                    // ESLScore\ESLMaster.mdb, the same folder browseMaster_Click opens.
                    sizeFontToFit(masterLocation, Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\ESLScore\ESLMaster.mdb");
                    sizeFontToFit(contestLocation, Properties.Settings.Default.DefaultFileDirectory);
                    // Copies the saved setting into the control each time the tab is shown.
                    distributedGroupMaxIterationsUpDown.Value = Properties.Settings.Default.DistributedGroupMaxIterations;
                    break;

                default:
                    break;
            }
        }

        private void sizeFontToFit(Label label, string text)
        {
            // Measuring starts from programLabel's font rather than the target label's, so every
            // path label starts from the same size before any shrinking.
            Font useFont = programLabel.Font;
            Graphics g = CreateGraphics();
            SizeF textSize = g.MeasureString(text, useFont);
            // Shrinks a quarter point per pass until the text fits the label width less a 15 pixel
            // margin. For example, a 10 pt string measuring 600 px against a 544 px label steps
            // through 9.75 pt, 9.5 pt and so on until it measures at most 529 px. The label's font
            // is only replaced when at least one step is taken.
            while (textSize.Width > label.Width - 15)
            {
                useFont = new Font(useFont.Name, useFont.Size - .25F, useFont.Style, useFont.Unit, useFont.GdiCharSet, useFont.GdiVerticalFont);
                label.Font = useFont;
                textSize = g.MeasureString(text, useFont);
            }
            label.Text = text;
            // The width is set only after measuring, so the fit is computed against whatever width
            // the label had on entry.
            label.Width = 544;
            // The Graphics object from CreateGraphics has to be disposed once measuring is done.
            g.Dispose();
        }

        private void browseMaster_Click(object sender, EventArgs e)
        {
            // The folder is wrapped in double quotes so explorer.exe gets a path containing spaces
            // as one argument. On Unix, openOnDesktop strips these quotes again.
            string arg = @"""" + Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\ESLScore""";
            openOnDesktop(arg, "explorer.exe");
        }

        private void browseContest_Click(object sender, EventArgs e)
        {
            // Quoted for the same reason as in browseMaster_Click.
            string arg = @"""" + Properties.Settings.Default.DefaultFileDirectory + @"""";
            openOnDesktop(arg, "explorer.exe");
        }

        private void twoDayGrandChampionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using PrintTwoDayGrandChampionForm frmPrintTwoDayGrandChampion = new PrintTwoDayGrandChampionForm(currentContest.getFullyQualifiedName(), this);
            // The using declaration disposes the report form when the handler returns, whatever
            // the dialog result. Only OK produces a status message.
            if (frmPrintTwoDayGrandChampion.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                Status.Show("Message", "Two Day Grand Champion report printed");
            }
        }
        
        private void combinedExpertSportsmanRankingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using PrintCombinedRankingForm frmPrintCombinedRanking = new PrintCombinedRankingForm(currentContest.getFullyQualifiedName(), this);
            if (frmPrintCombinedRanking.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                Status.Show("Message", "Combined Expert/Sportman Rankings report printed");
            }
        }

        private void pilotReportCardsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using PrintPilotReportCardsForm frmPrintPilotReportCards = new PrintPilotReportCardsForm(currentContest, this);
            if (frmPrintPilotReportCards.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                Status.Show("Message", "Pilot Report Cards have been printed");
            }
        }

        private void startOpenWinchRoundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // New adapters are created and pointed at the current contest's database, so the round
            // is added to whichever contest is open when the item is clicked.
            roundDataTable = new ESLScoreDB.RoundDataTable();
            roundTableAdapter = new com.ZenleTo.ESLScore.ESLScoreDBTableAdapters.RoundTableAdapter();
            roundTableAdapter.Connection.ConnectionString = currentContest.getConnectionString();

            availablePilotsDataTable = new ESLScoreDB.AvailablePilotsDataTable();
            availablePilotsTableAdapter = new com.ZenleTo.ESLScore.ESLScoreDBTableAdapters.AvailablePilotsTableAdapter();
            availablePilotsTableAdapter.Connection.ConnectionString = currentContest.getConnectionString();

            flightTableAdapter = new com.ZenleTo.ESLScore.ESLScoreDBTableAdapters.FlightTableAdapter();
            flightTableAdapter.Connection.ConnectionString = currentContest.getConnectionString();

            int newMaxRound = 0;
            try
            {
                // GetMaxRoundNumber is cast straight to int. When the contest has no rounds the
                // cast fails and the catch leaves newMaxRound at 0, so the first round becomes 1.
                // With rounds 1 to 3 present, the new round is 4.
                newMaxRound = (int)roundTableAdapter.GetMaxRoundNumber();
            }
            catch (Exception)
            {
                // if the contest is empty, use 0
            }

            // currentRoundNumber is shared form state. It must already name the new round before
            // the inserts below and the setCurrentRound call use it.
            currentRoundNumber = newMaxRound + 1;

            // add the new round with a 10 minute task (default)
            roundTableAdapter.Insert(currentRoundNumber, 10, 0, "Ready");

            // Winch numbers count up from 0, so five available pilots get winch numbers 0 to 4.
            int winchNumber = 0; // there will be just one group

            // get the current lists of pilots
            availablePilotsTableAdapter.Fill(availablePilotsDataTable);
            // loop through them and add flights
            foreach (DataRow row in availablePilotsDataTable.Rows)
            {
                // Each pilot gets the next winch number from 0 upward in the one group, in the
                // order the available-pilots query returns them.
                int pilotID = (int)row["PilotID"];
                // next add the pilot to the flight schedule
                flightTableAdapter.InsertFlight(pilotID, currentRoundNumber, " ", winchNumber++, "Ready");
            }
            // setCurrentRound runs only after the round row and every flight row have been
            // inserted.
            setCurrentRound(currentRoundNumber);
        }

        // when the user deletes a row in the master pilot list, need to delete it
        // from the master DB also
        private int deletingPilotID = -1;

        /// <summary>
        /// The pilot ID has to be read here, while the grid row still exists. By the time
        /// UserDeletedRow fires the row is gone, so the ID is passed on through deletingPilotID.
        /// </summary>
        private void masterPilotDataGridView_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            deletingPilotID = (int)e.Row.Cells["masterPilotId"].Value;
        }

        private void masterPilotDataGridView_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            // Deletes from the master database by the captured ID. AcceptChanges then turns the
            // row the grid marked Deleted into a removed row, so the table no longer holds it as a
            // pending change.
            ESLMasterTableAdapter.DeleteByPilotID(deletingPilotID);
            ESLMasterDB.Pilot.AcceptChanges();
        }

        private void masterPilotDataGridView_MouseUp(object sender, MouseEventArgs e)
        {
            // A right click on a cell or row header selects that row and makes it current.
            // deletePilotToolStripMenuItem_Click relies on CurrentRow for this. The row's pilot ID
            // is also stored in the context menu's Tag before the menu is shown. Right clicks
            // anywhere else show no menu.
            if (e.Button == MouseButtons.Right)
            {
                var hti = masterPilotDataGridView.HitTest(e.X, e.Y);
                if (hti.Type == DataGridViewHitTestType.Cell || hti.Type == DataGridViewHitTestType.RowHeader)
                {
                    // RowIndex is at least 0 for the two hit types accepted above, so indexing
                    // Rows is valid here.
                    int rownum = hti.RowIndex;
                    masterPilotDataGridView.Rows[rownum].Selected = true;
                    masterPilotDataGridView.CurrentCell = masterPilotDataGridView.Rows[rownum].Cells["LastName"];
                    int pilotid = (int)(masterPilotDataGridView.Rows[rownum]).Cells["masterPilotID"].Value;
                    masterPilotContextMenuStrip.Tag = pilotid;
                    // The menu opens at the mouse position, relative to the grid that raised the
                    // event.
                    masterPilotContextMenuStrip.Show((Control)sender, e.X, e.Y);
                }
            }
        }

        private void deletePilotToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The clicked sub-item's Tag must hold the pilot ID as a boxed int, otherwise the cast
            // below throws.
            masterPilotContextMenuStrip.Close();
            int pilotid = (int)e.ClickedItem.Tag;
            // delete the pilot
            ESLMasterTableAdapter.DeleteByPilotID(pilotid);
            ESLMasterDB.Pilot.AcceptChanges();
        }

        private void deletePilotToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reads the pilot ID stored by masterPilotDataGridView_MouseUp, so this item depends
            // on a right click on a pilot row having set the Tag first.
            int pilotid = (int)masterPilotContextMenuStrip.Tag;
            // delete the pilot
            ESLMasterTableAdapter.DeleteByPilotID(pilotid);
            // The database delete does not touch the bound grid, so the current row is also
            // removed from the grid here.
            // (through its bound row: Mono's Rows.Remove leaves the bound row in the list)
            ((DataRowView)masterPilotDataGridView.CurrentRow.DataBoundItem).Row.Delete();
            // AcceptChanges finalizes the in-memory delete so the table does not keep it as a
            // pending change.
            ESLMasterDB.Pilot.AcceptChanges();
        }

        private void userGuideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // opens the user guide
            Help.ShowHelp(this, helpProvider1.HelpNamespace);
        }

        /// <summary>
        /// Any exception from starting the browser or xdg-open is shown in a message box instead of
        /// escaping the handler.
        /// </summary>
        private void supportWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                openOnDesktop("http://www.contest-scoring.example/forums/forum.asp?FORUM_ID=22");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message); 
            }
        }

        private void checkForNewVersionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Handled the same way as the support website item.
                openOnDesktop("http://www.contest-scoring.example/forums/topic.asp?TOPIC_ID=519");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Mono cannot shell-execute a web address or a document and Unix has no explorer.exe, so
        /// there the web address, folder or file goes to xdg-open.
        /// </summary>
        internal static void openOnDesktop(string target, string windowsProgram = null)
        {
            // On Unix, surrounding quotes are trimmed, backslashes become slashes and the result
            // is quoted again. For example, a target of "/data\ESLScore" reaches xdg-open as
            // "/data/ESLScore". On other platforms the given program, such as explorer.exe, gets
            // the target as its argument, and with no program the target is started directly.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", "\"" + target.Trim('"').Replace('\\', '/') + "\"");
            else if (windowsProgram != null)
                Process.Start(windowsProgram, target);
            else
                Process.Start(target);
        }

        private void loadContestFromInternetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // load current contests from the website
            using CreateContestFromInternetForm frmCreateContestFromInternet = new CreateContestFromInternetForm(this);
            // On OK the master pilot list is refilled first, because the download can add pilots.
            // The user is then offered the first downloaded contest.
            if (frmCreateContestFromInternet.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                // refresh pilot list with downloaded pilots
                ESLMasterTableAdapter.Fill(ESLMasterDB.Pilot);
                string contestCountMessage = frmCreateContestFromInternet.downloadedContests.Count.ToString() +
                    " contests downloaded successfully";
                Status.Show("Message", contestCountMessage);
                if (MessageBox.Show(contestCountMessage + ". Open first contest?", "Download successful",
                    System.Windows.Forms.MessageBoxButtons.YesNo)
                    == System.Windows.Forms.DialogResult.Yes)
                {
                    // Replaces the open contest with one built from the first downloaded entry,
                    // and showCurrentContest is then called for it.
                    currentContest = new Contest(frmCreateContestFromInternet.downloadedContests[0]);
                    showCurrentContest();
                    Status.Show("Message", "Contest '" + currentContest.getName() + "' opened successfully.");
                }
            }
            else
            {
                Status.Show("Message", "Contest download has been cancelled");
            }
        }

        private void AddRandomScores_Click(object sender, EventArgs e)
        {
            // Test helper that writes made-up results for every row currently in
            // flightsByRoundDataGridView, then refreshes and rescores the round.
            Cursor.Current = Cursors.WaitCursor;

            // Create a schedule of faux flown task and times which averages a Task to the time provided.
            int taskMinutes = roundTaskPicker.Value.Minute;
            // Only the minute and second parts of the picker are used, so a picker showing 10:00
            // gives a 10 minute task.
            int taskSeconds = roundTaskPicker.Value.Second;
            TimeSpan taskTime = new TimeSpan(0,taskMinutes,taskSeconds);

            // will be used to create a random set of times both over and under the Task.
            Random timeRandom = new Random();

            // used to create random landing scores.
            Random landingRandom = new Random();

            foreach (DataGridViewRow dataRow in flightsByRoundDataGridView.Rows)
            {
                // Pick a random landing score.
                int landingValue = landingRandom.Next(0,100);
                TimeSpan flownValue;
                // Next(0,100) returns 0 to 99, so landings of 80 or more, about a fifth, get a
                // time from 15 seconds under to 4 seconds over the task. On a 10 minute task that
                // is 9:45 to 10:04. The rest get 2 minutes to 1 second under, 8:00 to 9:59.
                if (landingValue >= 80)
                {
                    // Times very close to task
                    flownValue = taskTime.Add(new TimeSpan(0, 0, (timeRandom.Next(-15, 5))));
                }
                else
                {
                    // Times not close to task
                    flownValue = taskTime.Add(new TimeSpan(0, 0, (timeRandom.Next(-120, 0))));
                }
                // Only the Minutes and Seconds parts of the TimeSpan are stored. The flight is
                // identified by the grid row's FlightID cell, so the grid must carry that column.
                flightsByRoundTableAdapter.UpdateFlightStatusTimeAndLanding("Flown", flownValue.Minutes, flownValue.Seconds, landingValue, (int)dataRow.Cells["FlightID"].Value);
            }
            refreshFlightsByRoundUI();
            // The flight grid is refreshed from the database before the round is rescored with the
            // new values.
            rescoreCurrentRound();
            Cursor.Current = Cursors.Default;
        }

        private void standingsToSpreadsheetToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            using ExportStandingsToSpreadsheetForm frmExportStandingsToSpreadsheet = new ExportStandingsToSpreadsheetForm(currentContest, this);
            if (frmExportStandingsToSpreadsheet.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                Status.Show("Message", "Export standings to spreadsheet complete");
            }
        }

        private void masterPilotDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // report the pilot whose class or channel data could not be displayed
            try
            {
                // Looks up the LastName cell of the failing row. If the row index or the cell
                // value cannot be used, the catch shows a generic message instead.
                Status.Show("Message", "Data error for pilot: " + ((DataGridView)sender).Rows[e.RowIndex].Cells["LastName"].Value.ToString() + ", please update class and channel");
            }
            catch
            {
                Status.Show("Message", "Data error in pilot list!");
            }
        }

        private void scoringDetailByFlightGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The report object is only constructed here, and the status message follows without
            // checking any result.
            new ScoringDetailReport(this);
            Status.Show("Message", "Scoring detail report has been printed");
        }

        private void testToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Runs every time the menu opens. Random pilots need an open contest, and random
            // scores need currentRoundNumber above 0.
            addRandomPilotsToolStripMenuItem.Enabled = currentContest != null;
            addRandomScoresToolStripMenuItem.Enabled = currentRoundNumber > 0;
        }

        private void addRandomPilotsToolStripMenuItem_Click(object sender, EventArgs e)
        {
			using AddRandomPilotsForm frmAddRandomPilots = new AddRandomPilotsForm(this, currentContest);
            // The dialog result is not checked, so no status message follows.
            frmAddRandomPilots.ShowDialog(this);
        }

        /// <summary>
        /// Making the clicked item the default item and the caption means a plain click on the
        /// button repeats the last chosen action.
        /// </summary>
        private void SyncSplitButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ((ToolStripSplitButton)sender).DefaultItem = e.ClickedItem;
            ((ToolStripSplitButton)sender).Text = e.ClickedItem.Text;

            if (e.ClickedItem == AutomaticSyncToWebMenuItem)
            {
                // Choosing Automatic when already automatic just pushes again. Otherwise the
                // status switches first, the button turns green and a push starts.
                if (currentContest.remoteContest.syncStatus != RemoteContest.SyncStatus.Automatic)
                {
                    currentContest.remoteContest.syncStatus = RemoteContest.SyncStatus.Automatic;
                    SyncSplitButton.Image = greenLight;
                    SyncSplitButton.ToolTipText = "Click to push contest now";
                    currentContest.AutomaticPushToRemoteContest(this);
                }
                else
                {
                    currentContest.AutomaticPushToRemoteContest(this);
                }
            }
            else if (e.ClickedItem == ManualSyncToWebMenuItem)
            {
                // Choosing Manual while Automatic only switches the mode and turns the button
                // yellow, with no push. Choosing it while already Manual pushes now. In any other
                // state nothing happens.
                if (currentContest.remoteContest.syncStatus == RemoteContest.SyncStatus.Automatic)
                {
                    currentContest.remoteContest.syncStatus = RemoteContest.SyncStatus.Manual;
                    SyncSplitButton.ToolTipText = "Click to push contest now";
                    SyncSplitButton.Image = yellowLight;
                    Status.Show("Message", "Web sync set to manual");
                }
                else
                {
                    if (currentContest.remoteContest.syncStatus == RemoteContest.SyncStatus.Manual)
                    {
                        currentContest.ManualPushToRemoteContest(this);
                    }
                }
            }
            else if (e.ClickedItem == ConfigureSyncToWebMenuItem)
            {
                // Configure opens the link dialog only when sync is Off. In every other state the
                // same item removes the link through unlinkWebSync.
                if (currentContest.remoteContest.syncStatus == RemoteContest.SyncStatus.Off)
                {
                    using LinkToWebForm frmLinkToWeb = new LinkToWebForm(this);
                    if (frmLinkToWeb.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        // After a successful link, sync starts in Automatic mode. The item caption
                        // changes to removal, which matches the else branch taken on the next
                        // click.
                        AutomaticSyncToWebMenuItem.Enabled = true;
                        ManualSyncToWebMenuItem.Enabled = true;
                        Status.Show("Message", "Link to Web successful, data push in progress!");
                        SyncSplitButton.DefaultItem = AutomaticSyncToWebMenuItem;
                        currentContest.remoteContest.syncStatus = RemoteContest.SyncStatus.Automatic;
                        SyncSplitButton.ToolTipText = "Click to push contest now";
                        SyncSplitButton.Image = greenLight;
                        ConfigureSyncToWebMenuItem.Text = "Remove web sync";

                        OnlineScoresSplitButton.Enabled = true;

                        // Reconciles the stored OnlineScores setting with the contest. A contest
                        // that does not allow online entry forces Disabled, and an allowed contest
                        // whose setting was Disabled is raised to Manual. An existing Automatic or
                        // Manual setting is otherwise kept.
                        if (!currentContest.OnlineEntryAllowed)
                        {
                            Properties.Settings.Default.OnlineScores = "Disabled";
                            Properties.Settings.Default.Save();
                            OnlineScoresSplitButton.ToolTipText = "Online score entry is disabled.";
                        } 
                        else if(Properties.Settings.Default.OnlineScores == "Disabled")
                        {
                            Properties.Settings.Default.OnlineScores = "Manual";
                            Properties.Settings.Default.Save();
                            OnlineScoresSplitButton.ToolTipText = "Online score entry is enabled, click to check for scores now.";
                        }

                        // The check timer runs for any setting other than Disabled.
                        if (Properties.Settings.Default.OnlineScores != "Disabled")
                        {
                            onlineScoreCheckTimer.Enabled = true;
                            OnlineScoresSplitButton.ToolTipText = "Online score entry is disabled.";
                        }

                        // The tab is added only if it is absent. unlinkWebSync removes it, and
                        // adding it while present would put the page in twice.
                        if (!tabControl1.TabPages.Contains(OnlineScoresTab))
                        {
                            tabControl1.TabPages.Add(OnlineScoresTab);  
                        }

                        // A null message lets updateOnlineScoreStatus report the number of
                        // unprocessed audit rows, if any, and choose the stopwatch image.
                        updateOnlineScoreStatus(null);

                    }
                }
                else
                {
                    // remove the remote contest sync
                    unlinkWebSync("Web sync has been stopped", grayLight);
                }
            }
        }

        public void unlinkWebSync(String statusMessage, Image buttonImage)
        {
            // A Paused link is left untouched so it can be restarted. In every other case the sync
            // controls return to their unconfigured state.
            if (currentContest != null && currentContest.remoteContest != null && RemoteContest.SyncStatus.Paused == currentContest.remoteContest.syncStatus)
            {
                return; // keep it so you can restart later.
            }
            Status.Show("Message", statusMessage);
            SyncSplitButton.Image = buttonImage;
            AutomaticSyncToWebMenuItem.Enabled = false;
            ManualSyncToWebMenuItem.Enabled = false;
            SyncSplitButton.DefaultItem = ConfigureSyncToWebMenuItem;
            if (currentContest != null)
            {
                // A new RemoteContest replaces the open contest's previous link object.
                currentContest.remoteContest = new RemoteContest();
            }
            SyncSplitButton.ToolTipText = "Configure Web Sync";
            ConfigureSyncToWebMenuItem.Text = "Configure Web Sync";

            // Online score entry depends on the web link, so its button, timer and tab are all
            // switched off along with it.
            OnlineScoresSplitButton.Enabled = false;
            OnlineScoresSplitButton.Image = greyStopwatch;
            OnlineScoresSplitButton.ToolTipText = "Online score entry is disabled.";
            onlineScoreCheckTimer.Enabled = false;

            tabControl1.TabPages.Remove(OnlineScoresTab);
        }

        public void ShowSyncFailure(String exMessage)
        {
            // Failures go through the same teardown as a manual removal, but with the red light.
            // If the link is Paused, unlinkWebSync returns early and this message is not shown.
            unlinkWebSync("Exception updating remote contest: " + exMessage, redLight);
        }

        private void automaticToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each mode item saves the choice to user settings at once, so it persists across
            // restarts. It then updates the button and tells the contest whether online entry is
            // allowed.
            onlineScoreCheckTimer.Enabled = true;
            Properties.Settings.Default.OnlineScores = "Automatic";
            Properties.Settings.Default.Save();
            updateOnlineScoreStatus("Online scores will be automatically processed");
            setOnlineEntryAllowedFlag(true);
        }

        private void manualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            onlineScoreCheckTimer.Enabled = true;
            Properties.Settings.Default.OnlineScores = "Manual";
            Properties.Settings.Default.Save();
            updateOnlineScoreStatus("Online scores will be manually processed");
            setOnlineEntryAllowedFlag(true);
        }

        private void disabledToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Disabled stops the timer and clears the contest's online entry flag.
            onlineScoreCheckTimer.Enabled = false;
            Properties.Settings.Default.OnlineScores = "Disabled";
            Properties.Settings.Default.Save();
            updateOnlineScoreStatus("Online scores disabled");
            setOnlineEntryAllowedFlag(false);
        }

        private void setOnlineEntryAllowedFlag(Boolean newValue)
        {
            // The remote call is made only when the flag actually changes. For example, switching
            // from Automatic to Manual keeps it true and sends nothing.
            if (newValue != currentContest.OnlineEntryAllowed)
            {
                currentContest.SetRemoteContestOnlineEntryAllowedFlag(this, newValue);
            }
        }

        public void updateOnlineScoreStatus(String message)
        {
            // regardless of disposition, see how many unexamined audit records there are
            int unexaminedEventCount = flightAuditTableAdapter.GetData().Select("ProcessedFlag = 'False'").Count();
            // The count covers every fetched audit row whose ProcessedFlag is false. A non-empty
            // message takes priority over the count, and with no message and a zero count the
            // status line is left as it was.
            if (!String.IsNullOrEmpty(message))
            {
                Status.Show("Message", message);
            } 
            else if (unexaminedEventCount > 0)
            {
                Status.Show("Message", String.Format("{0} online scores available for processing", unexaminedEventCount));
            }

            // A running autopilot overrides the saved mode for the button. Otherwise the image is
            // green for Automatic, yellow for Manual and grey for anything else, with an attention
            // variant of green or yellow while unprocessed scores are waiting.
            if (autopilotForm != null)
            {
                OnlineScoresSplitButton.Image = flightScored.ToBitmap();
                OnlineScoresSplitButton.ToolTipText = "Autopilot is running, online scores will be automatically processed.";
            } else if (Properties.Settings.Default.OnlineScores == "Automatic")
            {
                if (unexaminedEventCount > 0)
                {
                    OnlineScoresSplitButton.Image = greenAttentionStopwatch;
                    OnlineScoresSplitButton.ToolTipText = "Online scores available - click to accept now.";
                }
                else
                {
                    OnlineScoresSplitButton.Image = greenStopwatch;
                    OnlineScoresSplitButton.ToolTipText = "Online score is enabled - click to check for new scores";
                }
            }
            else if (Properties.Settings.Default.OnlineScores == "Manual")
            {
                if (unexaminedEventCount > 0)
                {
                    OnlineScoresSplitButton.Image = yellowAttentionStopwatch;
                    OnlineScoresSplitButton.ToolTipText = "Online scores available - click to review them now";
                }
                else
                {
                    OnlineScoresSplitButton.Image = yellowStopwatch;
                    OnlineScoresSplitButton.ToolTipText = "Online scores enabled - click to check now";
                }
            }
            else
            {
                OnlineScoresSplitButton.Image = greyStopwatch;
                OnlineScoresSplitButton.ToolTipText = "Online score entry disabled.";
            }

        }

        private void onlineScoreCheckTimer_Tick(object sender, EventArgs e)
        {
            // send a signal to check for online scores
            Status.Show("Message", "Checking for online scores");

            // force examination in automatic mode if autopilot is running...
            if (autopilotForm != null)
            {
                // The two calls differ only in the third argument, which is true while autopilot
                // is running.
                FlightAuditController.GetFlightAuditEntries(this, false, true);
            }
            else
            {   
                FlightAuditController.GetFlightAuditEntries(this, false, false);
            }
        }

        private void OnlineScoreCheckTimerUpDown_ValueChanged(object sender, EventArgs e)
        {
            // The control is in seconds and the timer in milliseconds, so 30 gives an interval of
            // 30000. The value is also saved to settings.
            int value = (int)((NumericUpDown)sender).Value;
            Properties.Settings.Default.OnlineScoreCheckTimerInterval = value;
            Properties.Settings.Default.Save();
            onlineScoreCheckTimer.Interval = value * 1000;
        }

        // when user enters the tab, refresh to get any new online scores
        private void OnlineScoresTab_Enter(object sender, EventArgs e)
        {
            // The display table is rebuilt from the audit table on every entry, so scores fetched
            // since the last visit appear. With AutoGenerateColumns off, only the columns already
            // defined on the grid are shown.
            flightAuditGridView.AutoGenerateColumns = false;
            ESLScoreDB.FlightAuditUIViewDataTable viewTable = new ESLScoreDB.FlightAuditUIViewDataTable();
            addFlightAuditUIRows(viewTable, flightAuditTableAdapter.GetData());
            BindingSource bs = new BindingSource();
            bs.DataSource = viewTable;
            // Rows are ordered by FlightAuditId, and this is the order the accept handler relies
            // on when it selects Rows[0].
            bs.Sort = "FlightAuditId";
            flightAuditGridView.DataSource = bs;


            // Apply the Edit behavior for the first column only, 
            // filtered on the value False.
            DataGridViewColumn firstColumn =
                flightAuditGridView.Columns[0];
            
            // Change the HeaderCell type to the custom DataGridViewAutoFilterColumnHeaderCell class.
            firstColumn.HeaderCell = new DataGridViewAutoFilter.DataGridViewAutoFilterColumnHeaderCell(firstColumn.HeaderCell);

            // Apply the initial column filter.
            var filteringHeader = ((DataGridViewAutoFilter.DataGridViewAutoFilterColumnHeaderCell)firstColumn.HeaderCell);
            // The first column starts filtered to False, so only rows holding False there are
            // listed until the user changes or clears the filter.
            filteringHeader.UpdateFilter("False");

        }

        public void addFlightAuditUIRows(ESLScoreDB.FlightAuditUIViewDataTable table, IEnumerable<ESLScoreDB.FlightAuditRow> enumerable)
        {
           foreach(ESLScoreDB.FlightAuditRow auditRow in enumerable)
           {
               // add synthetic values
               ESLScoreDB.FlightAuditUIViewRow uiRow = (ESLScoreDB.FlightAuditUIViewRow)table.NewRow();
               // Copies the IDs, flag and round unchanged and turns the rest into display strings.
               // For example, 3 minutes 5 seconds becomes "3:05" through the D1 and D2 formats,
               // and a landing of 50 becomes "50".
               uiRow.FlightAuditId = auditRow.FlightAuditId;
               uiRow.PilotId = auditRow.PilotId;
               uiRow.ProcessedFlag = auditRow.ProcessedFlag;
               uiRow.RoundNumber = auditRow.RoundNumber;

               // pilot name
               uiRow.PilotName = auditRow.PilotLastName + ", " + auditRow.PilotFirstName;

               // new flight minutes
               uiRow.Time = String.Format("{0:D1}:{1:D2}", auditRow.FlightMinutes, auditRow.FlightSeconds);

               // new landing score
               uiRow.Landing = String.Format("{0:D1}", auditRow.LandingScore);

               // name of user (timer) which made the modification
               uiRow.TimerName = auditRow.UserLastName + ", " + auditRow.UserFirstName;

               // old time for flight
               uiRow.PrevTime = String.Format("{0:D1}:{1:D2}", auditRow.OrigFlightMinutes, auditRow.OrigFlightSeconds);

               // old landing score for flight
               uiRow.PrevLanding = String.Format("{0:D1}", auditRow.OrigLandingScore);

               // add the row to the dataset
               table.AddFlightAuditUIViewRow(uiRow);
           }
        }

        private void flightAuditGridView_BindingContextChanged(object sender, EventArgs e)
        {
            // With no data source there are no columns to wrap, so the handler waits for a later
            // binding change.
            if (flightAuditGridView.DataSource == null) return;

            // Set Filter behavior on the first three columns.
            for (int i = 0, n = 3; i < n; i++)
            {
                // Assumes the grid has at least three columns. Each header is replaced by an
                // auto-filter header cell that wraps the existing one.
                DataGridViewColumn column =
                    flightAuditGridView.Columns[i];

                // Change the HeaderCell type to the custom DataGridViewAutoFilterColumnHeaderCell class.
                column.HeaderCell = new DataGridViewAutoFilter.DataGridViewAutoFilterColumnHeaderCell(column.HeaderCell);
            }

            // Auto-size columns.
            flightAuditGridView.AutoResizeColumns();
        }

        // Update totals display.
        private void flightAuditGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // When the filter status is empty, the label shows the total row count of the
            // underlying view table instead, including rows a filter would hide.
            String filterStatus = DataGridViewAutoFilter.DataGridViewAutoFilterColumnHeaderCell.GetFilterStatus(flightAuditGridView);
            if (String.IsNullOrEmpty(filterStatus))
            {
                showAllLabel.Visible = false;
                filterStatusLabel.Text = "All " + ((ESLScoreDB.FlightAuditUIViewDataTable)((BindingSource)flightAuditGridView.DataSource).DataSource).Rows.Count + " records displayed";
            } 
            else
            {
                showAllLabel.Visible = true;
                filterStatusLabel.Visible = true;
                filterStatusLabel.Text = filterStatus;
            }
        }

        // Restore all columns unfiltered.
        private void showAllLabel_Click(System.Object sender, System.EventArgs e)
        {
            DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn.RemoveFilter(flightAuditGridView);
        }

        private void flightAuditGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Also called with null arguments from the accept handler, to blank the panel when no
            // rows remain.
            if (flightAuditGridView.CurrentRow != null && flightAuditGridView.CurrentRow.DataBoundItem != null) // on Mono an accepted row, filtered out, can stay current unbound
            {
                ESLScoreDB.FlightAuditUIViewRow row = (ESLScoreDB.FlightAuditUIViewRow)((System.Data.DataRowView)(flightAuditGridView.CurrentRow.DataBoundItem)).Row;
                ShowRowDetails(row);
            }
            else
            {
                // reset the detail panel
                flightAuditDetailPanel.Tag = null;
                // Both Tags are cleared and the buttons disabled, so accept and delete have no row
                // to act on until a bound row is selected again.
                flightAuditRoundLabel.Text = "Round:";
                flightAuditPilotLabel.Text = "";
                flightAuditOnlineValue.Text = "";
                flightAuditOldValueOnline.Text = "";
                flightAuditCurrentValueLocal.Tag = null;
                flightAuditCurrentValueLocal.Text = "";
                flightAuditAcceptButton.Enabled = false;
                flightAuditDeleteButton.Enabled = false;
            }
        }

        // when row enters, show details
        private void ShowRowDetails(ESLScoreDB.FlightAuditUIViewRow row)
        {
            // set the active row - hack, save in panel tag. 
            flightAuditDetailPanel.Tag = row;
            // The panel Tag holds the selected view row for the accept and delete buttons.
            flightAuditRoundLabel.Text = "Round: " + row.RoundNumber;
            flightAuditPilotLabel.Text = row.PilotName;
            flightAuditOnlineValue.Text = row.Time + " " + row.Landing;
            flightAuditOldValueOnline.Text = row.PrevTime + " " + row.PrevLanding;

            // get the flight, if it exists
            ESLScoreDB.FlightRow flightRow = flightTableAdapter.GetDataByPilotAndRound(row.PilotId, row.RoundNumber).FirstOrDefault();
            // The local flight for the same pilot and round is kept in
            // flightAuditCurrentValueLocal.Tag, and the accept handler reads its FlightID from
            // there.
            if (flightRow != null)
            {
                flightAuditCurrentValueLocal.Tag = flightRow;
                flightAuditCurrentValueLocal.Text = String.Format("{0:D1}:{1:D2} {2:D1}", flightRow.FlightMinutes, flightRow.FlightSeconds, flightRow.LandingScore);
            }
            else
            {
                flightAuditCurrentValueLocal.Tag = null;
                flightAuditCurrentValueLocal.Text = "Error: local flight not found!";
            }

            // if the row under examination is the most recent audit entry, enable 
            // make it the only one which can be deleted or accepted.
            int flightAuditId = -1; 
            // Only the first unprocessed audit row, in the order GetData returns them, can be
            // accepted or deleted. With no unprocessed rows the ID stays -1 and no row matches.
            DataRow latestFlightAudit = flightAuditTableAdapter.GetData().Select("ProcessedFlag = 'False'").FirstOrDefault();
            if (latestFlightAudit != null)
            {
                flightAuditId = (int)latestFlightAudit["FlightAuditId"];
            }
            if (row.FlightAuditId == flightAuditId) // ie. this is the mostRecentAudit
            {
                flightAuditAcceptButton.Enabled = true;
                flightAuditDeleteButton.Enabled = true;
            } 
            else
            {
                flightAuditAcceptButton.Enabled = false;
                flightAuditDeleteButton.Enabled = false;
            }
        }

        private void flightAuditAcceptButton_Click(object sender, EventArgs e)
        {
            // get the current row
            ESLScoreDB.FlightAuditUIViewRow row = (ESLScoreDB.FlightAuditUIViewRow)flightAuditDetailPanel.Tag;

            // get the audit row
            ESLScoreDB.FlightAuditRow auditRow = flightAuditTableAdapter.GetDataByFlightAuditId(row.FlightAuditId).First();

            // update the live (non-audit) Flight row with the audit data
            int flightID = ((ESLScoreDB.FlightRow)flightAuditCurrentValueLocal.Tag).FlightID;
            // The flight is fetched again by FlightID from the flight table, and the audit values
            // are copied into that fresh row instead of the one held in the Tag.
            ESLScoreDB.FlightRow f = (ESLScoreDB.FlightRow)flightTableAdapter.GetData().Select("FlightID = " + flightID).First();
            f.FlightMinutes = auditRow.FlightMinutes;
            f.FlightSeconds = auditRow.FlightSeconds;
            f.LandingScore = auditRow.LandingScore;
            // A Locked flight keeps its status and has FlightIsScored set to -1 instead. Any other
            // flight becomes Flown.
            if (f.FlightStatus != "Locked")
            {
                f.FlightStatus = "Flown";
            }
            else
            {
                f.FlightIsScored = -1;
            }
            flightTableAdapter.Update(f);

            // mark the audit row processed
            auditRow.ProcessedFlag = true;
            // The database audit row is marked processed here. The in-memory view row is marked
            // next, and that is the value the grid's filter sees.
            flightAuditTableAdapter.Update(auditRow);

            // mark current row processed too, and reset the screen
            row.ProcessedFlag = true;
            flightAuditGridView.Invalidate();
            // When rows remain, selecting the first one raises SelectionChanged, which reloads the
            // detail panel and the button states.
            if (flightAuditGridView.Rows.Count == 0) 
            {
                // there are no more rows
                flightAuditGridView_SelectionChanged(null, null); // show blank values
            } 
            else
            {
                flightAuditGridView.Rows[0].Selected = true; // select first row in grid; this will trigger SelectionChanged and update all rows.
            }

            // inform the user
            updateOnlineScoreStatus(null);

            // refresh the report card grid (on the scores tab)
            refreshFlightsByRoundUI();

            // score the round
            scoreRoundIfPossible(f.GroupCode, f.RoundNumber);

            // refresh the standings display
            refreshPilotStandingsView(true);
        }

        /// <summary>
        /// Only the audit entry is deleted, and the local flight keeps its current values.
        /// </summary>
        private void flightAuditDeleteButton_Click(object sender, EventArgs e)
        {
            // confirm the delete
            if (MessageBox.Show("Are you sure?", "Delete online flight?", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                // get the current row
                ESLScoreDB.FlightAuditUIViewRow row = (ESLScoreDB.FlightAuditUIViewRow)flightAuditDetailPanel.Tag;

                // delete from datasource and grid
                flightAuditTableAdapter.DeleteFlightAuditByFlightAuditId(row.FlightAuditId);
                ((ESLScoreDB.FlightAuditUIViewDataTable)((BindingSource)flightAuditGridView.DataSource).DataSource).Rows.Remove(row);
                // The row is removed from both the database and the bound view table, so the grid
                // drops it without rebuilding the table.
                flightAuditGridView.Invalidate();
            }
        }

        private void flightsByRoundDataGridView_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Records the row and column indexes of the cell being left in _lastRow and _lastCol.
            _lastRow = e.RowIndex;
            _lastCol = e.ColumnIndex;
        }
    }
}
