/*
 * Prints each pilot's flight group for every round from a starting round on, as monospaced text.
 * The constructor does all the work. It loads every flight, keeps the rows whose RoundNumber is at
 * or above the start, and sorts them by ShortName and then RoundNumber. It then gives buildDetail
 * to Report.GenerateReport together with the row count. buildDetail takes the row index by
 * reference and moves it past one pilot's rows on each call, so the sort order is what keeps each
 * pilot's rows together. The header and footer are empty sections of zero lines.
 */
using System;
using System.Data;
using System.Linq;
using System.Drawing.Printing;
using System.Windows.Forms;
using com.ZenleTo.ESLScore.Properties;

namespace com.ZenleTo.ESLScore
{
    class FlightGroupAssignmentsByPilotReport
    {
        int startingRoundNumber;
        ESLScoreDBTableAdapters.FlightsByRoundTableAdapter flightsByRoundTableAdapter;
        ESLScoreForm parentForm;
        /// <summary>
        /// These are the filtered and sorted rows. The constructor fills them before GenerateReport
        /// runs, and buildDetail reads them.
        /// </summary>
        DataRow[] drarray;
        ReportPrinter rp;

        public FlightGroupAssignmentsByPilotReport(int startingRoundNumber, ESLScoreDBTableAdapters.FlightsByRoundTableAdapter flightsByRoundTableAdapter, ESLScoreForm parentForm)
        {
            this.startingRoundNumber = startingRoundNumber;
            this.flightsByRoundTableAdapter = flightsByRoundTableAdapter;
            this.parentForm = parentForm;

            rp = new ReportPrinter(parentForm, "Lucida Console", 12, false, "Group Assignments By Pilot");
            int linesPerPage = rp.getLinesPerPage();

            ReportSection header = buildHeader();
            ReportSection footer = buildFooter();
            GetDetail detailMethod = buildDetail;

            ESLScoreDB.FlightsByRoundDataTable currentFlights = flightsByRoundTableAdapter.GetAllFlights();
            // The integer round number is concatenated straight into the DataTable filter text,
            // for example "RoundNumber >= 3".
            string filterExpression = "RoundNumber >= " + startingRoundNumber;
            string sortExpression = "ShortName, RoundNumber";
            drarray = currentFlights.Select(filterExpression, sortExpression, DataViewRowState.CurrentRows);

            Report report = new Report();
            string ReportString = report.GenerateReport(header, footer, detailMethod, drarray.Count(), linesPerPage);
            // The number of copies comes from the application settings.
            rp.PrintReport(ReportString, Properties.Settings.Default.GroupAssignmentsByPilotCopies);
        }

        ReportSection buildHeader()
        {
            ReportSection rs = new ReportSection(false);
            rs.linesInSection = 0;
            return rs;
        }

        ReportSection buildFooter()
        {
            ReportSection rs = new ReportSection(false);
            rs.linesInSection = 0;
            return rs;
        }

        /// <summary>
        /// Builds one pilot's block. It starts with a blank line and "Contestant - name" (2 lines).
        /// The rounds follow in groups of at most eight, and each group takes 4 lines: a blank
        /// line, the round numbers, the dashes and the group codes. A separator of 2 lines ends the
        /// block. For example, a pilot with 10 rounds gives 2 + 4 + 4 + 2 = 12 lines.
        /// </summary>
        public ReportSection buildDetail(ref int currentRowIndex)
        {
            ReportSection rs = new ReportSection(false);
            string shortName = "";
            // If the call begins at or past the end of the rows, the name stays empty, the loop is
            // skipped, and only the closing separator at the end is emitted.
            if( currentRowIndex < drarray.Count())
            {
                shortName = (string)drarray[currentRowIndex]["ShortName"];
                rs.content.AppendLine();
                rs.content.AppendLine("Contestant - " + shortName);
                rs.linesInSection += 2;
            }
            int entryIndex = 0;
            string round = "";
            string underlines = "";
            string groupCode = "";
            while (currentRowIndex < drarray.Count())
            {
                DataRow nextRow = drarray[currentRowIndex];
                if (shortName.Equals((string)nextRow["ShortName"]))
                {
                    if (entryIndex == 0)
                    {
                        // Each label is 13 characters wide and each entry adds 7 ({0,6} plus a
                        // space, or "---" right-aligned in 7). Eight entries therefore reach 13 +
                        // 56 = 69 characters, inside the 72-dash separator.
                        round =      "       Round ";
                        underlines = "             ";
                        groupCode =  "Flight Group ";
                    }

                    round +=      string.Format("{0,6} ", nextRow["RoundNumber"]);
                    underlines += string.Format("{0,7}", "---");
                    groupCode +=  string.Format("{0,6} ", nextRow["GroupCode"]);
                    entryIndex++;
                    // Once eight entries are buffered, they are written out and the buffers
                    // restart with new labels on the next matching row.
                    if (entryIndex == 8)
                    {
                        rs.content.AppendLine();
                        rs.content.AppendLine(round);
                        rs.content.AppendLine(underlines);
                        rs.content.AppendLine(groupCode);
                        rs.linesInSection += 4;
                        entryIndex = 0;
                    }
                    // The index moves only past rows of this pilot, so the first row of the next
                    // pilot is left for the next call.
                    currentRowIndex++;
                }
                else
                {
                    // This is a different pilot, so any partial block is written out, this pilot's
                    // separator is added, and the loop stops. entryIndex is reset and the index is
                    // still inside the rows, so the two checks after the loop add nothing more.
                    if (entryIndex > 0)
                    {
                        rs.content.AppendLine();
                        rs.content.AppendLine(round);
                        rs.content.AppendLine(underlines);
                        rs.content.AppendLine(groupCode);
                        rs.linesInSection += 4;
                        entryIndex = 0;
                    }
                    rs.content.AppendLine();
                    rs.content.AppendLine("------------------------------------------------------------------------");
                    rs.linesInSection += 2;
                    break;
                }
            }
            // Reached when the rows ran out partway through a block; the block is flushed here.
            if (entryIndex > 0)
            {
                rs.content.AppendLine();
                rs.content.AppendLine(round);
                rs.content.AppendLine(underlines);
                rs.content.AppendLine(groupCode);
                rs.linesInSection += 4;
                entryIndex = 0;
            }
            // The last pilot's separator, also when his rounds filled the last block of eight.
            if (currentRowIndex >= drarray.Count())
            {
                rs.content.AppendLine();
                rs.content.AppendLine("------------------------------------------------------------------------");
                rs.linesInSection += 2;
            }

            return rs;
        }
    }
}
