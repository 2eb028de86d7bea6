/*
 * Prints the standings as of one round, arranged by the flight group each pilot flew in that
 * round, then closes the form. All the work happens in the Load handler: it fetches the standings
 * detail, picks that round's flights, orders them by group and passes buildDetail to
 * Report.GenerateReport. buildDetail reads the sorted flights list and the pilot lookup in
 * standingsDetail. It consumes one group per call through the shared row index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Prints the standings as of a round listed by the group each pilot flew in that round,
    /// in place order within each group, when shown; then closes.
    /// </summary>
    public partial class StandingsInGroupOrderForm : Form
    {
        private int round;
        private ESLScoreForm eslScoreForm;
        private ReportPrinter rp;
        /// <summary>
        /// Starts empty so the report still prints, with only its header, when the standings hold
        /// no flights for the round.
        /// </summary>
        private List<StandingsFlight> flights = new List<StandingsFlight>();
        /// <summary>
        /// Kept as a field so buildDetail can look up each pilot's name and class by PilotId.
        /// </summary>
        private StandingsDetail standingsDetail;

        public StandingsInGroupOrderForm(int round, ESLScoreForm eslScoreForm)
        {
            InitializeComponent();
            this.round = round;
            this.eslScoreForm = eslScoreForm;
        }

        private void StandingsInGroupOrderForm_Load(object sender, EventArgs e)
        {
            rp = new ReportPrinter(eslScoreForm, "Lucida Console", 13, true, string.Format("Standings in group order as of round {0}", round));
            try
            {
                standingsDetail = Standings.getStandingsDetail(eslScoreForm.currentContest, false, round, true, true);
            }
            catch (UnscoredException)
            {
                MessageBox.Show("Unscored flights exist - correct and retry", "Cannot Print Standings Report",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Closing here skips the report entirely when any flight is still unscored.
                Close();
                return;
            }

            List<StandingsFlight> roundFlights;
            if (standingsDetail.roundDictionary.TryGetValue(round, out roundFlights))
            {
                // OrderBy is stable, so each group keeps the standings (place) order.
                flights = roundFlights.OrderBy(f => f.GroupCode, StringComparer.Ordinal).ToList();
            }

            ReportSection header = new ReportSection(false);
            header.content.AppendLine(rp.centerString("Contest: " + eslScoreForm.currentContest.getName()));
            header.content.AppendLine(rp.centerString("Date: " + eslScoreForm.currentContest.getDate()));
            // Two lines, matching the two AppendLine calls above.
            header.linesInSection = 2;

            string content = new Report().GenerateReport(header, new ReportSection(false), buildDetail, flights.Count, rp.getLinesPerPage());
            rp.PrintReport(content, Properties.Settings.Default.StandingsReportCopies);
            // The form exists only to print, so it closes once the report has been sent.
            Close();
        }

        /// <summary>
        /// One group per call: its heading and its pilots.
        /// </summary>
        private ReportSection buildDetail(ref int currentRowIndex)
        {
            ReportSection rs = new ReportSection(true);
            if (currentRowIndex >= flights.Count)
                return rs;
            // Flights are ordered by GroupCode, so this group runs until the code changes or the
            // list ends.
            string groupCode = flights[currentRowIndex].GroupCode;
            rs.content.AppendLine();
            rs.content.AppendLine(rp.centerString("Group " + groupCode + " - Standings as of Round # " + round));
            rs.content.AppendLine();
            rs.content.AppendLine("                               Flight           Round       Cum.");
            rs.content.AppendLine(rp.underlineString("Plc  Contestant          Cl     Time  Land      Score      Score    Pct."));
            // Counts the group's heading block, so it must stay in step with the lines appended
            // above.
            rs.linesInSection += 6;
            while (currentRowIndex < flights.Count && flights[currentRowIndex].GroupCode == groupCode)
            {
                StandingsFlight f = flights[currentRowIndex];
                // Two decimals; a dropped round of 87.5 becomes "<87.50>", still right-aligned in
                // its 11-character column.
                string score = string.Format("{0:0.00}", f.NormalizedScore);
                // Dropped rounds are shown in angle brackets, as in the place-order report.
                if (f.IsDropped)
                    score = "<" + score + ">";
                // The cumulative score has three decimals and the percent has two, so 1234.5
                // prints as 1234.500 in an 11-character column.
                rs.content.AppendLine(string.Format("{0,3}  {1,-20}{2,-4}{3,7}{4,6}{5,11}{6,11:0.000}{7,8:0.00}",
                    f.Place, standingsDetail.pilotDictionary[f.PilotId].Name, standingsDetail.pilotDictionary[f.PilotId].ShortFlightClass,
                    string.Format("{0}:{1:00}", f.FlightMinutes, f.FlightSeconds), f.LandingScore, score, f.CumNormalizedScore, f.Pct));
                rs.linesInSection++;
                currentRowIndex++;
            }
            return rs;
        }
    }
}
