/*
 * Applies online score entries from the flight audit table to the matching flights and handles
 * several menu, button and grid events of the main scoring form. ApplyFlightAuditTableScores walks
 * the unprocessed audit rows. For each it copies the time and landing score onto the pilot's
 * flight, marks the audit row processed, logs to the autopilot window if one is set, and rescores
 * that group's round; the views are refreshed once after the loop. The online-score buttons pass
 * this form to FlightAuditController. Several handlers read the pilot standings grid's current
 * cell, so a row must be selected there.
 */
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Web.Services;
using System.Web.Services.Description;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.ComponentModel;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml;
using System.Data.SqlTypes;
using System.Net.Http;
using System.Net.Http.Headers;
using com.ZenleTo.ESLScore.ESLScoreDBTableAdapters;

namespace com.ZenleTo.ESLScore
{
	public partial class ESLScoreForm : Form
	{
        /// <summary>
        /// Returns how many audit entries were applied, including zero, and the shared UI is
        /// refreshed even then.
        /// </summary>
        public int ApplyFlightAuditTableScores()
        {
            int autoProcessedCount = 0;
            // Counts every unprocessed entry taken from the audit table and applied to its
            // flight; the caller gets this count back.
            foreach (ESLScoreDB.FlightAuditRow faRow in flightAuditTableAdapter.GetData().Select("ProcessedFlag = 'False'"))
            {
                // The pilot is matched as quoted text and the round as a number; for PilotId 12 in
                // round 3 the filter is "PilotId = '12' and RoundNumber = 3". The whole flight
                // table is fetched again for each audit entry.
                string filterExpression = string.Format("PilotId = '{0}' and RoundNumber = {1}", faRow.PilotId, faRow.RoundNumber);
				ESLScoreDB.FlightRow fRow = (ESLScoreDB.FlightRow)(flightTableAdapter.GetData().Select(filterExpression).FirstOrDefault());
				// An entry for a flight no longer in the round stays unprocessed; the others are applied.
				if (fRow == null)
					continue;
				autoProcessedCount++;
				// A Locked flight keeps its status and gets FlightIsScored set to -1; any other
				// flight is marked Flown.
				if (fRow.FlightStatus == "Locked")
				{
					fRow.FlightIsScored = -1;
				} else
				{
					fRow.FlightStatus = "Flown";
				}
				fRow.FlightMinutes = faRow.FlightMinutes;
                fRow.FlightSeconds = faRow.FlightSeconds;
                fRow.LandingScore = faRow.LandingScore;
                // The flight is saved before the audit row is marked, so if this update throws,
                // the entry stays unprocessed.
                flightTableAdapter.Update(fRow);
                faRow.ProcessedFlag = true;
                flightAuditTableAdapter.Update(faRow);
				// The grid shows its own bound DataTable rather than the one just updated through
				// the adapter. The matching row there is ticked so the display agrees without a
				// reload.
				if (flightAuditGridView.Visible)
				{
					DataTable flightAuditTable = (DataTable)((BindingSource)flightAuditGridView.DataSource).DataSource;
					string auditFindRowFilter = "FlightAuditId = " + faRow.FlightAuditId;
					DataRow auditFindRow = flightAuditTable.Select(auditFindRowFilter).FirstOrDefault();
					if (auditFindRow != null)
					{
						auditFindRow["ProcessedFlag"] = true;
					}
				}
                if (autopilotForm != null)
                {
                    // Minutes print as-is while seconds and landing are padded to two digits. For
                    // example, 5 min 7 s landing 45 logs as "5:07 45".
                    autopilotForm.logAutoPilotMessage(string.Format("Round {0} Group {1} {2}, {3} => {4}:{5:D2} {6:D2}",
                        faRow.RoundNumber, fRow.GroupCode, faRow.PilotLastName, faRow.PilotFirstName,
                        faRow.FlightMinutes, faRow.FlightSeconds, faRow.LandingScore));
                }
                // Called per entry, so a round with several new entries is attempted once for
                // each.
                scoreRoundIfPossible(fRow.GroupCode, faRow.RoundNumber);
            }
            updateOnlineScoreStatus(null);
            flightAuditGridView.Invalidate();
            refreshFlightsByRoundUI();
            refreshPilotStandingsView(true);
            return autoProcessedCount;
        }

        /// <summary>
        /// Automatic and Manual differ in the third argument, and Manual also switches to the
        /// online scores tab. Any other setting value does nothing.
        /// </summary>
        private void OnlineScoresSplitButton_ButtonClick(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.OnlineScores == "Automatic")
            {
                FlightAuditController.GetFlightAuditEntries(this, true, true);
            }
            else if (Properties.Settings.Default.OnlineScores == "Manual")
            {
                FlightAuditController.GetFlightAuditEntries(this, true, false);
                tabControl1.SelectedTab = OnlineScoresTab;
            }
        }

        private void CheckNowButton_Click(object sender, EventArgs e)
        {
            Status.Show("Message", "Checking for online scores");
            FlightAuditController.GetFlightAuditEntries(this, true, false);
        }

        /// <summary>
        /// The dialog is modal, and the field lets ApplyFlightAuditTableScores log to it while it
        /// is open.
        /// </summary>
        private void autopilotToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (autopilotForm = new AutopilotForm(this))
            autopilotForm.ShowDialog(this);
        }

        private void OnlineScoresSplitButton_DropDownOpening(object sender, EventArgs e)
        {
            // Counts flights from all rounds whose status is anything but Scored.
            int flightsThatCanBeProcessed = flightsByRoundTableAdapter.GetAllFlights().Select("FlightStatus <> 'Scored'").Count();
			if (Properties.Settings.Default.OnlineScores == "Automatic" && flightsThatCanBeProcessed > 0)
            {
                autopilotToolStripMenuItem.Enabled = true;
            }
            else
            {
                autopilotToolStripMenuItem.Enabled = false;
            }
        }

		private void distributedGroupMaxIterationsUpDown_ValueChanged(object sender, EventArgs e)
		{
			// Saved on every change, so the value persists without any separate save step.
			Properties.Settings.Default.DistributedGroupMaxIterations = Convert.ToInt32(distributedGroupMaxIterationsUpDown.Value);
			Properties.Settings.Default.Save();
		}

        private void deleteAllRoundsToolStripMenuItem_Click(object sender, EventArgs e)
        {
			deleteAllFlightsForAllRounds();
            showCurrentContest();
        }

        private void deleteAllFlightsForAllRounds()
        {
			// For each round its flights are deleted before the round row itself.
			foreach (ESLScoreDB.RoundRow roundRow in this.roundTableAdapter.GetData().Rows)
			{
				flightTableAdapter.DeleteFlightByRound(roundRow.RoundNumber);
				roundTableAdapter.DeleteRoundByRoundNumber(roundRow.RoundNumber);
			}
        }

		private void groupAssignmentsByRoundoldToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using PrintGroupAssignmentsForRoundForm grpPrntFrm = new PrintGroupAssignmentsForRoundForm(
				currentContest, currentRoundNumber, this.ESLScoreDB.FlightsByRound, this);

			// The status message appears only when the dialog returns OK.
			if (grpPrntFrm.ShowDialog(this) == DialogResult.OK)
			{
				Status.Show("Message", "Group Assignments for Round " + currentRoundNumber +
					" have been printed");
			}
		}
        private void removePilotFromContestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Both pilot id and short name come from the row holding the grid's current cell.
            int pilotID = (int) this.pilotStandingsDataGridView.Rows[this.pilotStandingsDataGridView.CurrentCell.RowIndex].Cells["PilotID"].Value;
			string pilotShortName = (string)this.pilotStandingsDataGridView.Rows[this.pilotStandingsDataGridView.CurrentCell.RowIndex].Cells["ShortName"].Value;
            DialogResult dialogResult = MessageBox.Show("Remove " + pilotShortName + " from contest. Are you sure?", "Remove " + pilotShortName + "?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dialogResult == DialogResult.Yes)
            {
                Cursor.Current = Cursors.WaitCursor;
                // pilotFlights is a deferred query over the single table returned by this GetData
                // call. Both the sum and the loop below enumerate that same table.
                var pilotFlights = flightTableAdapter.GetData().Where(f => f.PilotID == pilotID);
                var totalScore = pilotFlights.Sum(s => s.RawCombinedScore);
                // Only a pilot whose raw combined scores total zero or less is removed; otherwise
                // nothing is deleted.
                if (totalScore > 0)
                {
                    MessageBox.Show("Pilot " + pilotShortName + " has non-zero flights and cannot be removed", "Can't remove " + pilotShortName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                foreach (ESLScoreDB.FlightRow flight in pilotFlights)
                {
                    // Each flight is deleted on its own, and its round and the contest view are
                    // refreshed after each deletion, before the pilot row is deleted.
                    flightTableAdapter.DeleteFlightByFlightId(flight.FlightID);
                    scoreRoundIfPossible(flight.GroupCode, flight.RoundNumber);
                    showCurrentContest();
                }
                pilotTableAdapter.DeletePilotByPilotId(pilotID);
                refreshPilotStandingsView(true);
                Cursor.Current = Cursors.Default;
            }
        }

		private void dgProvider_RowValidated(object sender, DataGridViewCellEventArgs e)
		{
			// Pending grid edits are committed to the table first, then written to the database
			// and accepted so the rows are no longer marked changed.
			this.webProviderBindingSource.EndEdit();
			webProviderTableAdapter.Update(this.ESLMasterDB.WebProvider);
			this.ESLMasterDB.WebProvider.AcceptChanges();
		}

		private void createContestFromSpreadsheetToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();

			openFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
			openFileDialog.Filter = "Spreadsheet files (*.xlsx, *.xlsm)|*.xlsx;*.xlsm";
			openFileDialog.FilterIndex = 2;
			openFileDialog.RestoreDirectory = true;

			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// The open contest is closed before importing, and closed again on failure, so
					// a failed import leaves no contest open.
					closeContest();
					// The import uses the master database connection and returns the contest that
					// becomes current.
					currentContest = SpreadsheetImport.ProcessSpreadsheet(openFileDialog.FileName, ESLMasterTableAdapter.Connection);
					showCurrentContest();
					Status.Show("Message", "Spreadsheet '" + openFileDialog.FileName + "' opened successfully.");

				}
				catch (Exception exception)
				{
					closeContest();
					// Any import error is shown only as its message in the status area.
					Status.Show("Message", exception.Message);
				}
			}
		}

		private void reprintPerforatedScorecardsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			int pilotID = (int)this.pilotStandingsDataGridView.Rows[this.pilotStandingsDataGridView.CurrentCell.RowIndex].Cells["PilotID"].Value;
			// Scorecards are built for the one pilot taken from the standings grid's current row.
			List<GroupAssignmentReportData> grpAssignData = GroupAssignmentReportData.GetAssignmentData(this,
				1, true, false, pilotID);
			// The form is shown modeless, so the main form stays usable while it is open.
			GroupAssignmentsPerforatedScorecardsForm grpPerfForm = new GroupAssignmentsPerforatedScorecardsForm(this, grpAssignData);
			grpPerfForm.Show(this);
		}

        private void renamePilotToolStripMenuItem_Click(object sender, EventArgs e)
        {
			int pilotID = (int)this.pilotStandingsDataGridView.Rows[this.pilotStandingsDataGridView.CurrentCell.RowIndex].Cells["PilotID"].Value;
			string pilotShortName = (string)this.pilotStandingsDataGridView.Rows[this.pilotStandingsDataGridView.CurrentCell.RowIndex].Cells["ShortName"].Value;
            using RenamePilotForm renamePilotForm = new RenamePilotForm(pilotID, pilotShortName, this);
            renamePilotForm.ShowDialog(this);
        }

		private void importMasterPilotsFromSpreadsheetToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();

			openFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
			openFileDialog.Filter = "Spreadsheet files (*.xlsx, *.xlsm)|*.xlsx;*.xlsm";
			openFileDialog.FilterIndex = 2;
			openFileDialog.RestoreDirectory = true;

			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// Unlike the contest import, this import leaves the current contest open.
					SpreadsheetImport.ProcessMasterPilotSpreadsheet(openFileDialog.FileName, ESLMasterTableAdapter.Connection);
					Status.Show("Message", "Spreadsheet '" + openFileDialog.FileName + "' processed successfully.");
				}
				catch (Exception exception)
				{
					Status.Show("Message", exception.Message);
				}
			}
		}
        private void pilotStandingsDataGridViewContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double pilotScore = 0;
            try
            {
                // A value that cannot be converted throws and is swallowed, leaving the score at
                // 0.
                pilotScore = Convert.ToDouble(this.pilotStandingsDataGridView.Rows[this.pilotStandingsDataGridView.CurrentCell.RowIndex].Cells["SumOfNormalizedScore"].Value);
            }
            catch { };
            // Removal is offered only when the pilot's normalized score sum is not positive; the
            // removal handler checks raw scores again.
            if (pilotScore > 0)
            {
                removePilotFromContestToolStripMenuItem.Enabled = false;
            } else
            {
                removePilotFromContestToolStripMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// Disposes the designer's component container when called from Dispose, then the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
