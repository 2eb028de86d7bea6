/*
 * Offers the contest's rounds, defaulting to the parent's current round clamped into range. On OK
 * it loads that round's flights sorted by group and winch and builds a header with the contest
 * name and date. Report.GenerateReport then calls buildDetail repeatedly, each call consuming one
 * group's rows through the ref index, and ReportPrinter prints the resulting text once. The fields
 * rp, drarray, round and linesPerGroup are set in okButton_Click before generation so that
 * buildDetail can read them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Picks a round and prints its scoring worksheets: one page per flight group, listing the
    /// group's pilots by winch with blank boxes for the flight time and landing.
    /// </summary>
    public partial class PrintScoringWorksheetsForm : Form
    {
        /// <summary>
        /// Columns: winch right-aligned in 5, name left-aligned in 24, time right-aligned in 15,
        /// landing right-aligned in 12.
        /// </summary>
        private const string rowFormat = "{0,5}   {1,-24}{2,15}{3,12}";
        private ESLScoreForm parent;
        private ReportPrinter rp;
        private DataRow[] drarray;
        private int round;
        private int linesPerGroup;

        public PrintScoringWorksheetsForm(ESLScoreForm parent)
        {
            InitializeComponent();
            this.parent = parent;
        }

        private void PrintScoringWorksheetsForm_Load(object sender, EventArgs e)
        {
            List<int> rounds = parent.roundTableAdapter.GetData().Select(r => r.RoundNumber).OrderBy(r => r).ToList();
            if (rounds.Count > 0)
            {
                roundUpDown.Maximum = rounds.Last();
                roundUpDown.Minimum = rounds.First();
                // Clamps into the available range; for example, rounds 1..4 with current round 7
                // give 4, and current round 0 gives 1.
                roundUpDown.Value = Math.Max(roundUpDown.Minimum, Math.Min(roundUpDown.Maximum, parent.currentRoundNumber));
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            round = (int)roundUpDown.Value;
            rp = new ReportPrinter(parent, "Lucida Console", 12, false, string.Format("Scoring Worksheets for Round {0}", round));
            // The empty filter selects every row; sorting by GroupCode keeps each group's rows
            // adjacent, which buildDetail needs to detect where a group ends.
            drarray = parent.flightsByRoundTableAdapter.GetData(round).Select("", "GroupCode, WinchNumber");

            ReportSection header = new ReportSection(false);
            header.content.AppendLine(rp.centerString("Contest: " + parent.currentContest.getName()));
            header.content.AppendLine(rp.centerString("Date: " + parent.currentContest.getDate()));
            header.content.AppendLine();
            header.linesInSection = 3;
            // Each group's section is padded to the rest of the page, so every group gets its own sheet.
            int linesPerPage = rp.getLinesPerPage();
            // For example, 60 lines per page minus the 3 header lines leaves 57 lines for each
            // group section.
            linesPerGroup = linesPerPage - header.linesInSection;

            string content = new Report().GenerateReport(header, new ReportSection(false), buildDetail, drarray.Length, linesPerPage);
            rp.PrintReport(content, 1);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// One flight group per call, one pilot every other line to leave room for writing.
        /// </summary>
        private ReportSection buildDetail(ref int currentRowIndex)
        {
            ReportSection rs = new ReportSection(false);
            if (currentRowIndex >= drarray.Length)
                return rs;
            DataRow first = drarray[currentRowIndex];
            string groupCode = (string)first["GroupCode"];
            rs.content.AppendLine(rp.centerAndUnderlineString("Scoring Worksheet - Round " + round + " - Group " + groupCode));
            rs.content.AppendLine(rp.centerString(string.Format("Task: {0}:{1:00}", first["TaskMinutes"], first["TaskSeconds"])));
            rs.content.AppendLine();
            rs.content.AppendLine(rp.underlineString(string.Format(rowFormat, "Winch", "Contestant", "Time (m:ss)", "Landing")));
            rs.linesInSection += 6;
            // Stops at the first row of another group or at the end, leaving currentRowIndex on
            // the next group's first row for the following call.
            while (currentRowIndex < drarray.Length && groupCode == (string)drarray[currentRowIndex]["GroupCode"])
            {
                DataRow dr = drarray[currentRowIndex];
                rs.content.AppendLine();
                rs.content.AppendLine(string.Format(rowFormat, dr["WinchNumber"], dr["ShortName"], "[    :    ]", "[     ]"));
                rs.linesInSection += 2;
                currentRowIndex++;
            }
            // A group whose lines already reach linesPerGroup gets no padding and can exceed that
            // count.
            while (rs.linesInSection < linesPerGroup)
            {
                rs.content.AppendLine();
                rs.linesInSection++;
            }
            return rs;
        }
    }
}
