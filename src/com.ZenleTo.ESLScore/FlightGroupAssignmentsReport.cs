/*
 * Prints one round's flight-group assignments as monospaced text. The header shows the contest
 * name, the date and column titles. Each group gets a title and one row per pilot giving class and
 * channel, and a footer explains the conflict mark. All rows of the given table are used, sorted
 * by GroupCode and then ShortName. buildDetail takes the row index by reference and uses up one
 * group's rows per call.
 */
using System;
using System.Data;
using System.Linq;
using System.Drawing.Printing;
using System.Windows.Forms;
using com.ZenleTo.ESLScore.Properties;

namespace com.ZenleTo.ESLScore
{
    class FlightGroupAssignmentsReport
    {
        private Contest currentContest;
        private int currentRoundNumber;
        ESLScoreDB.FlightsByRoundDataTable flightsByRoundDataTable;
        ESLScoreForm parentForm;
        DataRow[] drarray;
        ReportPrinter rp;

        public FlightGroupAssignmentsReport(Contest currentContest, int currentRoundNumber, ESLScoreDB.FlightsByRoundDataTable flightsByRoundDataTable, ESLScoreForm parentForm)
        {
            this.currentContest = currentContest;
            this.currentRoundNumber = currentRoundNumber;
            this.flightsByRoundDataTable = flightsByRoundDataTable;
            this.parentForm = parentForm;

            rp = new ReportPrinter(parentForm, "Lucida Console", 16, false, String.Format("Group Assignments for Round {0}", currentRoundNumber));
            int linesPerPage = rp.getLinesPerPage();

            ReportSection header = buildHeader();
            ReportSection footer = buildFooter();
            GetDetail detailMethod = buildDetail;

            string filterExpression = "";
            string sortExpression = "GroupCode, ShortName";
            drarray = flightsByRoundDataTable.Select(filterExpression, sortExpression, DataViewRowState.CurrentRows);

            Report report = new Report();
            string ReportString = report.GenerateReport(header, footer, detailMethod, drarray.Count(), linesPerPage);
            // Exactly one copy is printed here, whereas the other reports read their copy count
            // from settings.
            rp.PrintReport(ReportString, 1);
        }

        ReportSection buildHeader()
        {
            ReportSection rs = new ReportSection(false);

            rs.content.AppendLine(rp.centerString("Contest: " + currentContest.getName()));
            rs.content.AppendLine(rp.centerString("Date: " + currentContest.getDate()));
            rs.content.AppendLine("");

            rs.content.AppendLine(rp.centerAndUnderlineString("Flight Group Assignments for Round # " + currentRoundNumber));
            rs.content.AppendLine("");
            rs.content.AppendLine(string.Format("     {0,-20}{1,-15}{2,-20}", "Contestant", "Class", "Channel"));
            rs.content.AppendLine(string.Format("     {0,-20}{1,-15}{2,-20}", "----------", "-----", "-------"));


            // This line count is set by hand, so it must be kept in step with the lines appended
            // above whenever the header changes.
            rs.linesInSection = 8;
            return rs;
        }

        ReportSection buildFooter()
        {
            ReportSection rs = new ReportSection(false);
            // The embedded "\n" plus AppendLine's own newline produce the 2 lines counted below.
            rs.content.AppendLine("\n* Denotes Channel Conflict");
            rs.linesInSection = 2;
            return rs;
        }

        public ReportSection buildDetail(ref int currentRowIndex)
        {
            ReportSection rs = new ReportSection(false);
            string groupCode = "";
            if (currentRowIndex < drarray.Count())
            {
                DataRow dr = drarray[currentRowIndex];
                groupCode = (string)dr["GroupCode"];
                rs.content.AppendLine();
                rs.content.AppendLine(rp.underlineString("Group " + dr["GroupCode"]));
                // Three lines are counted for the blank line and the underlined group title.
                rs.linesInSection += 3;
            }
            while (currentRowIndex < drarray.Count())
            {
                DataRow dr = drarray[currentRowIndex];
                // The conflict mark fills the one-character {2,-1} field just before the channel.
                // The mark lands at column 5 + 20 + 15 = 40, under the "C" of the Channel heading,
                // so channel values start one column to its right.
                string hasConflict = parentForm.channelHasConflict(dr["Channel"]) ? "*" : " ";
                if (groupCode.Equals((string)dr["GroupCode"]))
                {
                    rs.content.AppendLine(string.Format("     {0,-20}{1,-15}{2,-1}{3,-20}", dr["ShortName"], FlightClassTranslator.ToString((int)dr["FlightClass"]), hasConflict, dr["Channel"]));
                    rs.linesInSection++;
                }
                else
                {
                    // The loop stops at the first row of another group without moving past it, so
                    // the next call starts that group with its own title.
                    break;
                }
                currentRowIndex++;
            }

            return rs;
        }
    }
}
