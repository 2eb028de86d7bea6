/*
 * Builds and prints a standings report for a contest through a given round, split into Expert,
 * Sportsman and optionally Combined sections. The constructor first refuses to run if any flight
 * in that round is not scored, then reads cumulative results from the last entry of the standings
 * detail and tallies per-class counts and top scores. It fills the standings table one class at a
 * time, so each class's rows sit together. Report.GenerateReport then pages the output, calling
 * buildDetail through a delegate with a shared row index, and ReportPrinter prints the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace com.ZenleTo.ESLScore
{
    class StandingsReport
    {
        private ESLScoreForm eslScoreForm;
        private ReportPrinter rp;
        private int forRound;

        /// <summary>
        /// Filled by the constructor and read by buildDetail, so buildDetail only has rows to show
        /// once the constructor has populated it.
        /// </summary>
        private DataTable standings = new DataTable("Standings");

        public StandingsReport(int forRound, ESLScoreForm eslScoreForm)
        {
            this.eslScoreForm = eslScoreForm;
            this.forRound = forRound;

            // linesPerPage depends on the font and size given here, so rp must exist before the
            // header and footer are built.
            rp = new ReportPrinter(eslScoreForm, "Lucida Console", 13, true, string.Format("Standings as of round {0}", forRound));
            int linesPerPage = rp.getLinesPerPage();

            ReportSection headerSection = buildHeader();
            ReportSection footerSection = buildFooter();

            // buildDetail is passed as a delegate so the paging code can request one class section
            // at a time.
            GetDetail gdDelegate = new GetDetail(buildDetail);

            // validate that all flights are scored first
            ESLScoreDB.FlightsByRoundDataTable ftbl = new ESLScoreDB.FlightsByRoundDataTable();
            eslScoreForm.flightsByRoundTableAdapter.Fill(ftbl, forRound);
            // Any flight whose status is not exactly 'Scored' blocks the report; the constructor
            // then returns without building or printing anything.
            if (ftbl.Select("FlightStatus <> 'Scored'").Count() > 0)
            {
                System.Windows.Forms.MessageBox.Show("Unscored flights exist - correct and retry",
                    "Cannot Print Standings Report",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            StandingsDetail standingsDetail = Standings.getStandingsDetail(eslScoreForm.currentContest, false, forRound, true, true);

            List<StandingsFlight> flightsInLastRound = standingsDetail.roundDictionary.Last().Value;

            // These tallies and top scores feed the Percent and LSF columns below; the top scores
            // start at zero and only rise.
            int nExperts = 0;
            int nSportsman = 0;
            int nTotal = 0;
            double topExpertCumNormalizedScore = 0;
            double topSportsmanCumNormalizedScore = 0;
            double topCombinedCumNormalizedScore = 0;
            List<string> classes = new List<string>();

            foreach (StandingsFlight standingsFlight in flightsInLastRound)
            {
                nTotal++;
                if (standingsFlight.CumNormalizedScore > topCombinedCumNormalizedScore)
                    topCombinedCumNormalizedScore = standingsFlight.CumNormalizedScore;
                // Pilots whose class is below Expert, such as Novice, are counted as Sportsman;
                // all others are counted as Expert.
                if (standingsDetail.pilotDictionary[standingsFlight.PilotId].FlightClass < (int)FlightClass.Expert)
                {
                    if (!classes.Contains("Sportsman"))
                        classes.Add("Sportsman");

                    nSportsman++;
                    if (standingsFlight.CumNormalizedScore > topSportsmanCumNormalizedScore)
                        topSportsmanCumNormalizedScore = standingsFlight.CumNormalizedScore;
                }
                else
                {
                    if (!classes.Contains("Expert"))
                        classes.Add("Expert");

                    nExperts++;
                    if (standingsFlight.CumNormalizedScore > topExpertCumNormalizedScore)
                        topExpertCumNormalizedScore = standingsFlight.CumNormalizedScore;
                }
            }

            // Options matter only when both classes are present: with the separate option off the
            // per-class sections are dropped, and with the combined option on a Combined section
            // is added. If both options are off, no rows are produced.
            if (classes.Count > 1)
            {
                if (!Properties.Settings.Default.StandingsReportSeparateOption)
                    classes.Clear();

                if (Properties.Settings.Default.StandingsReportCombinedOption)
                    classes.Add("Combined");
            }

            // finish building result set
            classes.Sort();

            // set up structure
            standings.Columns.Add("FlightClass", typeof(string));
            standings.Columns.Add("Place", typeof(int));
            standings.Columns.Add("ShortName", typeof(string));
            standings.Columns.Add("FlightClassAbbr", typeof(string));
            standings.Columns.Add("GroupCode", typeof(string));
            standings.Columns.Add("FlightTime", typeof(string));
            standings.Columns.Add("Landing", typeof(int));
            standings.Columns.Add("NormalizedScore", typeof(double));
            standings.Columns.Add("IsDropped", typeof(bool));
            standings.Columns.Add("SumOfNormalizedScore", typeof(double));
            standings.Columns.Add("Percent", typeof(double));
            standings.Columns.Add("LSF", typeof(int));
            standings.Columns.Add("SumOfRawCombinedScore", typeof(int));
            
            // populate rows
            foreach (string flightClass in classes)
            {
                int sequence = 1;
                foreach (StandingsFlight standingsFlight in flightsInLastRound)
                {
                    // Combined takes every pilot; otherwise a pilot below Expert is kept out of
                    // the Expert section and an Expert pilot out of the Sportsman section.
                    if (flightClass.Equals("Combined") ||
                        (!(standingsDetail.pilotDictionary[standingsFlight.PilotId].FlightClass < (int)FlightClass.Expert && flightClass.Equals("Expert")) &&
                         !(standingsDetail.pilotDictionary[standingsFlight.PilotId].FlightClass == (int)FlightClass.Expert && flightClass.Equals("Sportsman"))))
                    {
                        DataRow resultRow = standings.NewRow();
                        // Combined uses the overall place, while per-class places count up from 1
                        // in the order of flightsInLastRound.
                        if (flightClass.Equals("Combined"))
                            resultRow["Place"] = standingsFlight.Place;
                        else
                            resultRow["Place"] = sequence++;
                        resultRow["FlightClass"] = flightClass;
                        resultRow["ShortName"] = standingsDetail.pilotDictionary[standingsFlight.PilotId].Name;
                        switch (standingsDetail.pilotDictionary[standingsFlight.PilotId].FlightClass)
                        {
                            case (int)FlightClass.Novice: resultRow["FlightClassAbbr"] = "N"; break;
                            case (int)FlightClass.Sportsman: resultRow["FlightClassAbbr"] = "SP"; break;
                            case (int)FlightClass.Expert: resultRow["FlightClassAbbr"] = "EX"; break;
                        }
                        resultRow["GroupCode"] = standingsFlight.GroupCode;
                        // Seconds are zero-padded to two digits, so 4 minutes 7 seconds shows as
                        // "4:07".
                        resultRow["FlightTime"]=string.Format("{0}:{1,2:00}", standingsFlight.FlightMinutes, standingsFlight.FlightSeconds);
                        resultRow["Landing"] = standingsFlight.LandingScore;
                        resultRow["NormalizedScore"] = standingsFlight.NormalizedScore;
                        resultRow["IsDropped"] = standingsFlight.IsDropped;
                        resultRow["SumOfNormalizedScore"] = standingsFlight.CumNormalizedScore;
                        switch (flightClass)
                        {
                            // Percent is the share of the section's top cumulative score, such as
                            // 1500 against a top of 2000 giving 75.0; a zero score gives 0.0
                            // without dividing.
                            case "Combined": resultRow["Percent"] = standingsFlight.CumNormalizedScore == 0 ? 0.0 : 100.0 * standingsFlight.CumNormalizedScore / topCombinedCumNormalizedScore; break;
                            case "Expert": resultRow["Percent"] = standingsFlight.CumNormalizedScore == 0 ? 0.0 : 100.0 * standingsFlight.CumNormalizedScore / topExpertCumNormalizedScore; break;
                            case "Sportsman": resultRow["Percent"] = standingsFlight.CumNormalizedScore == 0 ? 0.0 : 100.0 * standingsFlight.CumNormalizedScore / topSportsmanCumNormalizedScore; break;
                        }
                        switch (flightClass)
                        {
                            // LSF weights Percent by how many pilots finished at or below this
                            // place: with 10 Experts, place 3 and 75.0 percent, 75.0 × (10 − 3 +
                            // 1) = 600.
                            case "Combined": resultRow["LSF"] = (double)resultRow["Percent"] * (nTotal - (int)resultRow["Place"] + 1); break;
                            case "Expert": resultRow["LSF"] = (double)resultRow["Percent"] * (nExperts - (int)resultRow["Place"] + 1); break;
                            case "Sportsman": resultRow["LSF"] = (double)resultRow["Percent"] * (nSportsman - (int)resultRow["Place"] + 1); break;
                        }
                        resultRow["SumOfRawCombinedScore"] = standingsFlight.CumRawScore;
                        standings.Rows.Add(resultRow);
                    }
                }
            }

            Report report = new Report();

            // The row count and lines per page let the report paginate the detail sections
            // produced by buildDetail.
            string reportOutput = report.GenerateReport(headerSection, footerSection, gdDelegate, standings.Rows.Count, linesPerPage);

            rp.PrintReport(reportOutput, Properties.Settings.Default.StandingsReportCopies);
        }

        /// <summary>
        /// Two centered lines naming the contest and its date, with linesInSection set to match so
        /// paging stays accurate.
        /// </summary>
        private ReportSection buildHeader()
        {
            ReportSection rs = new ReportSection(false);

            rs.content.AppendLine(rp.centerString("Contest: " + eslScoreForm.currentContest.getName()));
            rs.content.AppendLine(rp.centerString("Date: " + eslScoreForm.currentContest.getDate()));

            rs.linesInSection = 2;

            return rs;
        }

        /// <summary>
        /// An empty section; the report has no footer text.
        /// </summary>
        private ReportSection buildFooter()
        {
            ReportSection rs = new ReportSection(false);
            return rs;
        }

        /// <summary>
        /// Emits one class section starting at currentRowIndex: a heading block, then rows until
        /// the class changes or the table ends. Because the index is passed by ref and left on the
        /// first row of the next class, the next call starts a new section with its own heading.
        /// </summary>
        public ReportSection buildDetail(ref int currentRowIndex)
        {
            ReportSection rs = new ReportSection(true);
            string currentClass = "";
            // The heading is added only while rows remain, so a call past the end returns an empty
            // section.
            if (currentRowIndex < standings.Rows.Count)
            {
                currentClass = (string)standings.Rows[currentRowIndex]["FlightClass"];
                rs.content.AppendLine();
                rs.content.AppendLine(rp.centerString(currentClass + " Standings as of Round # " + forRound));
                rs.content.AppendLine();
                // These two header lines line up with the column widths in the row format below,
                // so a change to one needs a change to the other.
                rs.content.AppendLine("                                  Flight         Round     Cum.            LSF    Cum.");
                rs.content.AppendLine(rp.underlineString("Plc     Contestant      Cl  Grp    Time   Land   Score     Score    Pct.  Points  Raw"));
                rs.linesInSection += 6;
            }
            while (currentRowIndex < standings.Rows.Count)
            {
                DataRow row = standings.Rows[currentRowIndex];
                // Rows of a class are contiguous, so the first row of a different class ends this
                // section.
                if (!currentClass.Equals((string)row["FlightClass"]))
                    break;
                string normalizedScore = string.Format("{0:0.00}", row["NormalizedScore"]);
                // Dropped scores are bracketed, so 812.5 prints as "<812.50>".
                if ((bool)row["IsDropped"])
                    normalizedScore = "<" + normalizedScore + ">";
                    
                rs.content.AppendLine(string.Format("{0,2}  {1,-20}{2,-4}{3,3}  {4,7}{5,5}{6,10}{7,11:0.000}{8,7:0.00}{9,6:0}{10,6:0}",
                            row["Place"], row["ShortName"], row["FlightClassAbbr"], row["GroupCode"], row["FlightTime"], row["Landing"],
                            normalizedScore, row["SumOfNormalizedScore"], row["Percent"], row["LSF"], row["SumOfRawCombinedScore"]));
                // Each row adds one line to the count the pager uses to fit sections on a page.
                rs.linesInSection++;
                currentRowIndex++;
            }
            
            return rs;
        }


    }
}
