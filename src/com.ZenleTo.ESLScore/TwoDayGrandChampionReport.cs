/*
 * Prints a report that ranks pilots by their summed cumulative scores over two contest days. The
 * constructor does all the work. It defines a standings table keyed by ShortName and adds each
 * day's last-round scores through addContestToTable. It then sorts the rows and hands the header,
 * the footer and the buildDetail callback to Report.GenerateReport before printing. buildDetail
 * reads the sorted array, so sorting must come before generation. An UnscoredException raised
 * anywhere in that work shows a message, and nothing is printed.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    class TwoDayGrandChampionReport
    {
        // Grand Champion Report Data
        ESLScoreForm calriVioForm;
        ReportPrinter rp;
        DataRow[] sortedStandings;
        /// <summary>
        /// Shared by setupColumns, addContestToTable and buildDetail; one row per short name.
        /// </summary>
        DataTable standings = new DataTable("TwoDayGrandChampion");

        public TwoDayGrandChampionReport(Contest day1Contest, Contest day2Contest, ESLScoreForm calriVioForm)
        {
            this.calriVioForm = calriVioForm;
            rp = new ReportPrinter(this.calriVioForm, "Lucida Console", 12, false, "Two Day Grand Champion");
            // The printer's page length, passed to GenerateReport for paging.
            int linesPerPage = rp.getLinesPerPage();
            ReportSection header = buildHeader(day1Contest, day2Contest);
            ReportSection footer = buildFooter();
            GetDetail detail = buildDetail;

            // build report detail
            setupColumns(standings);

            try
            { 
                addContestToTable(day1Contest, standings);
                addContestToTable(day2Contest, standings);

                // The empty filter selects every row, ranked by total normalized score with raw
                // score breaking ties. The table's own row order stays unchanged.
                sortedStandings = standings.Select(
                    "", // criteria . . . all
                    "SumOfNormalizedScore DESC, SumOfRawCombinedScore DESC");

                Report report = new Report();
                string reportContents = report.GenerateReport(header, footer, detail, standings.Rows.Count, linesPerPage);

                // The number of copies printed comes from user settings.
                rp.PrintReport(reportContents, com.ZenleTo.ESLScore.Properties.Settings.Default.TwoDayGrandChampionCopies);
            }
            catch (UnscoredException)
            {
                MessageBox.Show("Unscored flights exist - correct and retry", "Cannot Print Grand Champion Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private ReportSection buildHeader(Contest day1Contest, Contest day2Contest)
        {
            ReportSection section = new ReportSection(false);

            section.content.AppendLine(rp.centerString("Two Day Grand Champion"));
            section.content.AppendLine(rp.centerString("----------------------"));
            section.content.AppendLine("");
            // DATE - name
            section.content.AppendLine(rp.centerString("Day 1: " + day1Contest.getDate() 
                + " - " + day1Contest.getName()));
            section.content.AppendLine(rp.centerString("Day 2: " + day2Contest.getDate() 
                + " - " + day2Contest.getName()));
            // Five lines: the title, its underline, a blank line and the two day lines.
            section.linesInSection = 5;

            return section;
        }

        private ReportSection buildFooter()
        {
            ReportSection section = new ReportSection(false);
            return section;
        }

        /// <summary>
        /// Writes the 4-line column heading only while rows remain, then writes every remaining row
        /// and leaves the index at the row count. A later call therefore returns an empty section.
        /// The place is the sorted position plus one, so index 0 prints place 1, and equal totals
        /// still get different places.
        /// </summary>
        public ReportSection buildDetail(ref int currentRowIndex)
        {
            ReportSection section = new ReportSection(true);
            if( currentRowIndex < standings.Rows.Count)
            {
                section.content.AppendLine();
                section.content.AppendLine("                                      Total     Total");
                section.content.AppendLine("          Plc     Contestant          Score      Raw ");
                section.content.AppendLine("        -----------------------------------------------");
                section.linesInSection += 4;
            }
            while (currentRowIndex < standings.Rows.Count)
            {
                DataRow row = sortedStandings[currentRowIndex];
                // Place is right-aligned in 2 characters and the name left-aligned in 20. The
                // score takes 11 characters with 3 decimals, and the raw score takes 6 with no
                // decimals, so 987.6 prints as 988.
                section.content.AppendLine(String.Format("          {0,2}  {1,-20}{2,11:0.000}  {3,6:0}",
                    currentRowIndex + 1, 
                    row["ShortName"],
                    row["SumOfNormalizedScore"],
                    row["SumOfRawCombinedScore"]
                ));
                section.linesInSection++;
                currentRowIndex++;
            }
            return section;
        }
        private void setupColumns(DataTable table)
        {
            standings.Columns.Add("Place", typeof(int));
            standings.Columns.Add("ShortName", typeof(string));
            standings.Columns.Add("SumOfNormalizedScore", typeof(double));
            standings.Columns.Add("SumOfRawCombinedScore", typeof(double));

            // The key on ShortName makes rows merge by short name, and addContestToTable adds both
            // days into the same row.
            standings.PrimaryKey = new DataColumn[] { standings.Columns["ShortName"] };
        }
        private void addContestToTable(Contest contest, DataTable table)
        {
            StandingsDetail sd = Standings.getStandingsDetail(contest, false, -1, true, true);

            // get the filghts only for the last round
            var sdFilteredForLastRound =
                sd.roundDictionary.Last();

            foreach (StandingsFlight sf in sdFilteredForLastRound.Value)
            {
                string shortName = (sd.pilotDictionary[sf.PilotId]).Name;
                // Apostrophes are doubled to keep the filter expression valid, so O'Neil becomes
                // 'O''Neil'.
                DataRow[] rowsfound =  table.Select("ShortName = '" + shortName.Replace("'", "''") + "'");
                if (rowsfound.Length != 0)
                {
                    // A null sum counts as 0, so the double casts below succeed.
                    if (rowsfound[0]["SumOfNormalizedScore"] == DBNull.Value)
                    {
                        rowsfound[0]["SumOfNormalizedScore"] = 0.0;
                    }
                    if (rowsfound[0]["SumOfRawCombinedScore"] == DBNull.Value)
                    {
                        rowsfound[0]["SumOfRawCombinedScore"] = 0.0;
                    }
                    rowsfound[0]["SumOfNormalizedScore"] = (double)rowsfound[0]["SumOfNormalizedScore"] + sf.CumNormalizedScore;
                    rowsfound[0]["SumOfRawCombinedScore"] = (double)rowsfound[0]["SumOfRawCombinedScore"] + sf.CumRawScore;
                    table.AcceptChanges();
                }
                else
                {
                    // The first day seen creates the row and the second adds to it, so 950.5 and
                    // 1000 give a total of 1950.5.
                    DataRow newRow = standings.NewRow();
                    newRow["ShortName"] = shortName;
                    newRow["SumOfNormalizedScore"] = sf.CumNormalizedScore;
                    newRow["SumOfRawCombinedScore"] = sf.CumRawScore;
                    table.Rows.Add(newRow);
                }
           }
        }
    }
}
