/*
 * Prints one ranking that merges the final standings of an expert contest and a sportsman contest.
 * Both contests' last-round totals are loaded into a single DataTable. Sportsman scores are scaled
 * by the ratio of the two contests' best raw totals, so the two groups can share one scale. The
 * rows are then sorted, and the generic Report engine pulls them back through the buildDetail
 * callback to lay out the pages for the printer.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore {
	class CombinedExpertSportsmanRankingsReport {
		private ESLScoreForm calriVioForm;
		private ReportPrinter rp;
		/// <summary>
		/// Filled by the constructor before GenerateReport runs; buildDetail reads rows from this
		/// sorted copy, not from the table.
		/// </summary>
		DataRow[] sortedRankings;
		DataTable rankings = new DataTable("CombinedExpertSportsmanRankings");
		/// <summary>
		/// Builds, sorts and prints the combined table at construction. Unscored flights are
		/// reported as such; any other exception goes on to the caller.
		/// </summary>
		public CombinedExpertSportsmanRankingsReport(Contest expertContest, Contest sportsmanContest, ESLScoreForm calriVioForm) {
			this.calriVioForm = calriVioForm;
			rp = new ReportPrinter(calriVioForm, "Lucida Console", 12, landscape: false, title: "Combined Rankings from Separate Contests");
			int linesPerPage = rp.getLinesPerPage();
			ReportSection header = buildHeader(expertContest, sportsmanContest);
			ReportSection footer = buildFooter();
			GetDetail getDetail = new GetDetail(buildDetail);
			setupColumns(rankings);
			try {
				// The factor is computed before any row is added, so unscored flights in either
				// contest stop the report before the table is partly filled.
				double sportsmanFactor = getSportsmanFactor(expertContest, sportsmanContest);
				addContestToTable(expertContest, rankings, 1.0);
				addContestToTable(sportsmanContest, rankings, sportsmanFactor);
				// Ties on the overall score fall back to the unscaled normalized total and then to
				// the raw total.
				sortedRankings = rankings.Select(null, "OverallScore DESC, SumOfNormalizedScore DESC, SumOfRawCombinedScore DESC");
				Report report = new Report();
				string content = report.GenerateReport(header, footer, getDetail, rankings.Rows.Count, linesPerPage);
				rp.PrintReport(content, Properties.Settings.Default.CombinedExpertSportsmanCopies);
			} catch (UnscoredException) {
				MessageBox.Show("Unscored flights exist - correct and retry", "Cannot Print Combined Rankings Report", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private ReportSection buildHeader(Contest expertContest, Contest sportsmanContest) {
			ReportSection section = new ReportSection(addBlankLine: false);
			section.content.AppendLine(rp.centerString("Combined Expert / Sportsman Ranking"));
			section.content.AppendLine(rp.centerString("-----------------------------------"));
			section.content.AppendLine("");
			section.content.AppendLine(rp.centerString("Expert: " + expertContest.getDate() + " - " + expertContest.getName()));
			section.content.AppendLine(rp.centerString("Sportsman: " + sportsmanContest.getDate() + " - " + sportsmanContest.getName()));
			// This must equal the five lines appended above, so the page layout stays correct.
			section.linesInSection = 5;
			return section;
		}

		/// <summary>
		/// The footer is empty, so no text is added at the bottom of a page.
		/// </summary>
		private ReportSection buildFooter() {
			ReportSection section = new ReportSection(addBlankLine: false);
			return section;
		}

		/// <summary>
		/// All remaining rows go into one section, and currentRowIndex is advanced by reference
		/// past them. On the next call nothing is added, which tells the caller the rows are used
		/// up.
		/// </summary>
		public ReportSection buildDetail(ref int currentRowIndex) {
			ReportSection section = new ReportSection(addBlankLine: true);
			// The column heading is printed only when rows remain, so an empty call returns an
			// empty section.
			if (currentRowIndex < sortedRankings.Count()) {
				section.content.AppendLine();
				section.content.AppendLine("                                      Overall      Total     Total");
				section.content.AppendLine("     Plc     Contestant       Cl       Score       Score      Raw ");
				section.content.AppendLine("   ----------------------------------------------------------------");
				section.linesInSection += 4;
			}
			while (currentRowIndex < sortedRankings.Count()) {
				DataRow row = sortedRankings[currentRowIndex];
				// The place is the sorted position plus one, so rows with equal scores still get
				// different places.
				section.content.AppendLine(String.Format("     {0,2}  {1,-20} {2,-4}{3,11:0.000} {4,11:0.000}  {5,6:0}", 
						currentRowIndex+1, row["ShortName"], row["FlightClassAbbr"], row["OverallScore"], row["SumOfNormalizedScore"], row["SumOfRawCombinedScore"]));
				section.linesInSection += 1;
				currentRowIndex++;
			}
			return section;
		}

		private void setupColumns(DataTable table) {
			rankings.Columns.Add("Place", typeof(int));
			rankings.Columns.Add("FlightClassAbbr", typeof(string));
			rankings.Columns.Add("ShortName", typeof(string));
			rankings.Columns.Add("OverallScore", typeof(double));
			rankings.Columns.Add("SumOfNormalizedScore", typeof(double));
			rankings.Columns.Add("SumOfRawCombinedScore", typeof(double));
		}

		private void addContestToTable(Contest contest, DataTable table, double sportsmanFactor) {
			StandingsDetail standingsDetail = Standings.getStandingsDetail(contest, allowUnscoredFlights: false, asOfRound: -1, includeExperts: true, includeNonExperts: true);
			// Only the last round is used, because its flights carry the cumulative totals.
			KeyValuePair<int, List<StandingsFlight>> last = standingsDetail.roundDictionary.Last();
			foreach (StandingsFlight flight in last.Value) {
				string name = standingsDetail.pilotDictionary[flight.PilotId].Name;
				DataRow row = rankings.NewRow();
				row["FlightClassAbbr"] = standingsDetail.pilotDictionary[flight.PilotId].ShortFlightClass;
				row["ShortName"] = name;
				// For example, with a factor of 0.8 a cumulative normalized score of 950 becomes
				// an overall score of 760. Expert rows are added with a factor of 1.0 and keep
				// their score.
				row["OverallScore"] = flight.CumNormalizedScore * sportsmanFactor;
				row["SumOfNormalizedScore"] = flight.CumNormalizedScore;
				// The raw total is truncated to an integer before it is stored in the double
				// column.
				row["SumOfRawCombinedScore"] = (int)flight.CumRawScore;
				table.Rows.Add(row);
			}
		}

		/// <summary>
		/// Ratio of the two contests' best last-round raw totals, for example 800 / 1000 = 0.8. A
		/// zero expert value gives Infinity or NaN, not an exception.
		/// </summary>
		private double getSportsmanFactor(Contest expertContest, Contest sportsmanContest) {
			double expertTopScore = getBestSumOfRawCombinedScore(expertContest);
			double sportsmanTopScore = getBestSumOfRawCombinedScore(sportsmanContest);
			return sportsmanTopScore / expertTopScore;
		}

		private double getBestSumOfRawCombinedScore(Contest contest) {
			// Takes the best cumulative raw score of the last round. Max throws on an empty
			// round.
			return Standings.getStandingsDetail(contest, allowUnscoredFlights: false, asOfRound: -1, includeExperts: true, includeNonExperts: true).roundDictionary.Last().Value.Max((StandingsFlight f) => f.CumRawScore);
		}
	}
}
