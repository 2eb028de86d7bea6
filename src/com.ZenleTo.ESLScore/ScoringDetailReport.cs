/*
 * Prints the current round's scored flights, group by group, best score first within each group.
 * The constructor loads and sorts the rows, refuses to print if any flight is unscored, builds the
 * header and passes buildDetail to Report.GenerateReport. Each buildDetail call reads the shared
 * sorted drarray from the shared row index and moves that index past one group.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Prints the current round's scoring detail by flight group: for each pilot the flight time,
    /// landing, raw scores and the normalized flight, landing and round scores, best first.
    /// </summary>
    class ScoringDetailReport
    {
        /// <summary>
        /// A 5-space indent, a left-aligned 20-character name, then right-aligned columns of 7, 6,
        /// 9, 9, 10, 9 and 10 characters, the last three with two decimals.
        /// </summary>
        private const string detailFormat = "     {0,-20}{1,7}{2,6}{3,9}{4,9}{5,10:0.00}{6,9:0.00}{7,10:0.00}";
        private ESLScoreForm eslScoreForm;
        private ReportPrinter rp;
        private int round;
        private DataRow[] drarray;

        public ScoringDetailReport(ESLScoreForm eslScoreForm)
        {
            this.eslScoreForm = eslScoreForm;
            round = eslScoreForm.currentRoundNumber;
            rp = new ReportPrinter(eslScoreForm, "Lucida Console", 12, true, string.Format("Scoring Detail for Round {0}", round));

            ESLScoreDB.FlightsByRoundDataTable flights = eslScoreForm.flightsByRoundTableAdapter.GetData(round);
            // Any row not marked Scored ends the constructor here, before drarray is set and with
            // nothing printed.
            if (flights.Select("FlightStatus <> 'Scored'").Length > 0)
            {
                MessageBox.Show("Unscored flights exist - correct and retry", "Cannot Print Scoring Detail Report",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Sorting by GroupCode first keeps each group's rows adjacent, which buildDetail's
            // loop needs to find where a group ends.
            drarray = flights.Select("", "GroupCode, NormalizedScore DESC");

            ReportSection header = new ReportSection(false);
            header.content.AppendLine(rp.centerString("Contest: " + eslScoreForm.currentContest.getName()));
            header.content.AppendLine(rp.centerString("Date: " + eslScoreForm.currentContest.getDate()));
            header.content.AppendLine();
            header.content.AppendLine(rp.centerAndUnderlineString("Scoring Detail for Round # " + round));
            header.linesInSection = 5;

            string content = new Report().GenerateReport(header, new ReportSection(false), buildDetail, drarray.Length, rp.getLinesPerPage());
            rp.PrintReport(content, 1);
        }

        /// <summary>
        /// One flight group per call.
        /// </summary>
        public ReportSection buildDetail(ref int currentRowIndex)
        {
            ReportSection rs = new ReportSection(false);
            if (currentRowIndex >= drarray.Length)
                return rs;
            string groupCode = (string)drarray[currentRowIndex]["GroupCode"];
            rs.content.AppendLine();
            rs.content.AppendLine(rp.underlineString("Group " + groupCode));
            // Width 47 spans the indent, name, time, landing and raw flight columns (5+20+7+6+9),
            // so "Raw" ends over the Flight column.
            rs.content.AppendLine(string.Format("{0,47}{1,9}{2,10}{3,9}{4,10}", "Raw", "Raw", "Norm.", "Norm.", "Round"));
            rs.content.AppendLine(string.Format(detailFormat, "Contestant", "Time", "Land", "Flight", "Total", "Flight", "Landing", "Score"));
            // Counts the group's heading block, so it must stay in step with the lines appended
            // above.
            rs.linesInSection += 5;
            while (currentRowIndex < drarray.Length && groupCode == (string)drarray[currentRowIndex]["GroupCode"])
            {
                DataRow dr = drarray[currentRowIndex];
                // Time prints as minutes and two-digit seconds, so 5 minutes 7 seconds prints as
                // 5:07.
                rs.content.AppendLine(string.Format(detailFormat, dr["ShortName"],
                    string.Format("{0}:{1:00}", dr["FlightMinutes"], dr["FlightSeconds"]), dr["LandingScore"],
                    dr["RawFlightScore"], dr["RawCombinedScore"], dr["NormalizedFlightScore"], dr["NormalizedLandingScore"], dr["NormalizedScore"]));
                rs.linesInSection++;
                currentRowIndex++;
            }
            return rs;
        }
    }
}
