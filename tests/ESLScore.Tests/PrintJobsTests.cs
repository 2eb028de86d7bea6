/*
 * Runs the program's print and report dialogs on small scored contests and checks what they
 * produce without printing. The output is either text and graphics pages captured through
 * PrintJob.divert, or the rows bound to a report viewer. Scored builds an eight-pilot contest
 * round by round through the main window's table adapters and its own rescoring. Ranking
 * recomputes the expected order from the stored normalized scores, and AssertInOrder matches
 * captured lines against that order. The constructor installs the capture and auto-print before
 * each test, and Dispose removes the capture and closes every form still open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.ZenleTo.ESLScore;
using com.ZenleTo.ESLScore.Properties;
using Microsoft.Reporting.WinForms;
using Xunit;

namespace ESLScore.Tests
{
    /// <summary>
    /// Each print job run as the program runs it, its pages taken through PrintJob.divert (text
    /// lines per page, or GraphicsPages) instead of going to the printer; the RDLC reports read
    /// from their viewer when the preview option is "always". Page metrics come from the installed
    /// printer (CUPS-PDF, stubs/printer/setup-printer.sh).
    /// </summary>
    public class PrintJobsTests : IDisposable
    {
        /// <summary>
        /// One entry per captured job, in the order the jobs arrive; pages is a
        /// List&lt;string[]&gt; of lines for text jobs and a List&lt;GraphicsPage&gt; for graphics
        /// jobs.
        /// </summary>
        readonly List<(string title, int copies, object pages)> jobs = new List<(string, int, object)>();

        public PrintJobsTests()
        {
            PrintJob.divert = (title, copies, pages) => jobs.Add((title, copies, pages));
            // Auto-print lets dialogs go straight to divert; tests that read the report viewer
            // switch to always-preview.
            Settings.Default.PrintPreviewOption = (int)PrintPreviewOption.AUTO_PRINT;
        }

        /// <summary>
        /// xUnit disposes each test's instance after the test, so clearing divert and closing forms
        /// here keeps one test's captures and windows out of the next.
        /// </summary>
        public void Dispose()
        {
            PrintJob.divert = null;
            // Copied to a list first, because closing a form changes Application.OpenForms during
            // the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
        }

        /// <summary>
        /// Valid only for a text job; a graphics job's pages fail this cast.
        /// </summary>
        List<string[]> Pages(int job = 0) => (List<string[]>)jobs[job].pages;
        /// <summary>
        /// All lines of a job, with the page boundaries dropped.
        /// </summary>
        List<string> Lines(int job = 0) => Pages(job).SelectMany(page => page).ToList();

        /// <summary>
        /// Short name of pilot i as Scored creates them; for example, Name(2) is "Clark, Pilot2".
        /// </summary>
        static string Name(int i) => new[] { "Adams", "Baker", "Clark", "Davis", "Evans", "Foster", "Garcia", "Hughes" }[i] + ", Pilot" + i;

        /// <summary>Eight pilots (Davis and Evans share channel 13) over the given rounds, pilot i in
        /// group A when i + round is even, winch i / 2 + 1; flights entered and scored by the program,
        /// each round with other group winners.</summary>
        static ESLScoreForm Scored(int rounds, bool experts = false)
        {
            // Baker, Evans and Hughes fly class 1, or class 2 for experts, and Clark and Garcia
            // move from class 0 to class 2, so an experts contest has all eight pilots in class 2.
            int other = experts ? 2 : 1;
            ESLScoreForm main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Normalized, 4,
                ("Adams", 2, "10"), ("Baker", other, "11"), ("Clark", experts ? 2 : 0, "12"), ("Davis", 2, "13"),
                ("Evans", other, "13"), ("Foster", 2, "15"), ("Garcia", experts ? 2 : 0, "16"), ("Hughes", other, "17"));
            // Ids in ascending order; index i in this list is the pilot that Name(i) and the group
            // rule below refer to.
            List<int> ids = main.pilotTableAdapter.GetData().Select(p => p.PilotID).OrderBy(id => id).ToList();
            for (int r = 1; r <= rounds; r++)
            {
                // Round r, with a 7 minute task and status Ready.
                main.roundTableAdapter.Insert(r, 7, 0, "Ready");
                // A pilot is in group A when i + r is even, so round 1 puts pilots 1, 3, 5, 7 in A
                // and round 2 puts pilots 0, 2, 4, 6 there; winch i / 2 + 1 gives pilots 0 and 1
                // winch 1, pilots 2 and 3 winch 2, and so on.
                for (int i = 0; i < 8; i++)
                    main.flightTableAdapter.InsertFlight(ids[i], r, (i + r) % 2 == 0 ? "A" : "B", i / 2 + 1, "Ready");
                main.setCurrentContest(main.currentContest);
                main.setCurrentRound(r);
                foreach (ESLScoreDB.FlightsByRoundRow f in main.flightsByRoundTableAdapter.GetData(r))
                {
                    // 300 + 10 × ((index + 3r) mod 8) gives each pilot a different time from 300
                    // to 370 seconds within a round, shifted three places each round; Adams in
                    // round 1 gets (0 + 3) mod 8 = 3, which is 330 seconds, or 5:30.
                    int seconds = 300 + 10 * ((ids.IndexOf(f.PilotID) + 3 * r) % 8);
                    // The time is split into minutes and seconds, every landing scores 50, and the
                    // status becomes Flown.
                    main.flightsByRoundTableAdapter.UpdateFlightStatusTimeAndLanding("Flown", seconds / 60, seconds % 60, 50, f.FlightID);
                }
                // The program's own rescoring fills in the normalized scores that Ranking and the
                // reports read.
                Window.Run(main, "rescoreCurrentRound");
            }
            main.setCurrentContest(main.currentContest);
            return main;
        }

        /// <summary>Pilot names, best first, by their normalized scores summed up to the round.</summary>
        static List<string> Ranking(ESLScoreForm main, int round, Func<ESLScoreDB.FlightRow, bool> which = null) =>
            main.flightTableAdapter.GetData().Where(f => f.RoundNumber <= round && (which ?? (x => true))(f))
                .GroupBy(f => f.PilotID).OrderByDescending(g => g.Sum(f => (double)f["NormalizedScore"]))
                .Select(g => main.pilotTableAdapter.GetData().First(p => p.PilotID == g.Key).ShortName).ToList();

        /// <summary>
        /// Sets a non-public instance field by name; used below to give a dialog its second contest
        /// directly.
        /// </summary>
        static void Set(object owner, string field, object value) =>
            owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);

        /// <summary>
        /// The report behind the viewer control named rv on a preview form.
        /// </summary>
        static LocalReport Viewed(Form form) => Window.Get<ReportViewer>(form, "rv").LocalReport;
        /// <summary>
        /// The report's only data source, as a list; Single throws when there is not exactly one.
        /// </summary>
        static IList Rows(LocalReport report) => (IList)report.DataSources.Single().Value;

        /// <summary>
        /// Maps each line to the first of names it contains, drops lines that name none, and
        /// requires the result to equal names, so each name is counted once and in order. With the
        /// lines "1 Baker", "total", "2 Adams" and the names Adams, Baker, the result is Baker,
        /// Adams and the check fails.
        /// </summary>
        static void AssertInOrder(List<string> lines, IEnumerable<string> names) =>
            Assert.Equal(names.ToList(), lines.Select(l => names.FirstOrDefault(l.Contains)).Where(n => n != null).ToList());

        [Fact]
        public void ToolsTabListsPrintersSavesTheChoicesAndTestsThePrinter()
        {
            ESLScoreForm main = Window.Start();
            Window.Get<TabControl>(main, "tabControl1").SelectedTab = Window.Get<TabPage>(main, "tabTools");
            Application.DoEvents();
            ComboBox printers = Window.Get<ComboBox>(main, "selectedPrinterComboBox");
            // Runs the drop-down handler, which fills the list compared below with the installed
            // printers.
            Window.Run(main, "selectedPrinterComboBox_DropDown");
            Assert.Equal(PrinterSettings.InstalledPrinters.Cast<string>(), printers.Items.Cast<string>());
            printers.SelectedIndex = 0;
            // Choosing a printer stores it in the settings at once.
            Assert.Equal(printers.Items[0], Settings.Default.PrinterSelected);
            // Clicking each radio button sets its own preview option.
            foreach (var (radio, option) in new[] { ("printPreviewOptionAlways", (int)PrintPreviewOption.ALWAYS_PREVIEW), ("printPreviewOptionPrompt", (int)PrintPreviewOption.PREVIEW), ("printPreviewOptionNever", (int)PrintPreviewOption.AUTO_PRINT) })
            {
                Window.Get<RadioButton>(main, radio).PerformClick();
                Assert.Equal(option, Settings.Default.PrintPreviewOption);
            }
            Window.Run(main, "printerTestButton_Click");
            // The test page is one job, one copy, titled Printer Test.
            Assert.Equal(("Printer Test", 1), (jobs.Single().title, jobs.Single().copies));
            Assert.Equal("Your printer is working just fine.", Lines().Last());
        }

        /// <summary>
        /// An index in this array is the layout number in the theory data; each case checks only
        /// its own box.
        /// </summary>
        static readonly string[] layouts = { "printAssignmentsByGroupCheckBox", "printAssignmentsByPilotCheckBox", "printAssignmentsByPilotLabelsCheckbox",
                                             "printAssignmentsPerforatedScorecards", "printAssignmentsByRoundCondensed", "printTimerWorksheets" };

        /// <summary>
        /// Layouts 0 and 4 produce the same report name, and the timer worksheets have 16 rows
        /// where the other layouts have 8.
        /// </summary>
        [Theory]
        [InlineData(0, "Group Assignments By Group", 8)]
        [InlineData(1, "Group Assignments By Pilot", 8)]
        [InlineData(2, "Group Assignments By Pilot Labels", 8)]
        [InlineData(3, "Group Assignments PerforatedScorecards", 8)]
        [InlineData(4, "Group Assignments By Group", 8)]
        [InlineData(5, "Timer Worksheets", 16)]
        public void GroupAssignmentsInEachLayoutShowTheStartingRound(int layout, string reportName, int rows)
        {
            ESLScoreForm main = Scored(3);
            // Always-preview makes the report open in a viewer owned by main instead of printing.
            Settings.Default.PrintPreviewOption = (int)PrintPreviewOption.ALWAYS_PREVIEW;
            var dialog = new PrintGroupAssignmentsForm(main.currentContest, 3, null, main);
            Window.Run(dialog, "PrintGroupAssignmentsForm_Load");
            for (int i = 0; i < layouts.Length; i++)
                Window.Get<CheckBox>(dialog, layouts[i]).Checked = i == layout;
            // Starts at round 2 of the three scored rounds.
            Window.Get<NumericUpDown>(dialog, "startingRoundUpDown").Value = 2;
            Window.Get<CheckBox>(dialog, "includeLaterRoundsCheckBox").Checked = true; // round 3 is scored, so left out
            Window.Run(dialog, "okButton_Click");

            // The preview is the only form owned by main.
            LocalReport report = Viewed(main.OwnedForms.Single());
            Assert.Equal(reportName, report.DisplayName);
            Assert.Equal(rows, Rows(report).Count);
            List<string> table = LocalReportPrinter.tableLines(Rows(report));
            // Clark is pilot 2, in group A in round 2 because 2 + 2 is even, on winch 2; the
            // labels layout is not checked for the group letter.
            Assert.Contains(table, line => line.Contains(Name(2)) && line.Contains(" 2 ") && (layout == 2 || line.Contains(" A ")));
            // Previewing prints nothing.
            Assert.Empty(jobs);
        }

        [Fact]
        public void GroupAssignmentsDialogOpeningOnALaterRoundKeepsTheSavedCopies()
        {
            ESLScoreForm main = Scored(1);
            main.roundTableAdapter.Insert(2, 7, 0, "Ready");
            main.flightTableAdapter.InsertFlight(main.pilotTableAdapter.GetData().First().PilotID, 2, "A", 1, "Ready");
            // A dialog opened for round 2 must start there, show the saved 3 copies, and leave the
            // setting at 3.
            Settings.Default.GroupAssignmentCopies = 3;
            var dialog = new PrintGroupAssignmentsForm(main.currentContest, 2, null, main);
            Window.Run(dialog, "PrintGroupAssignmentsForm_Load");
            Assert.Equal((2m, 3m, 3), (Window.Get<NumericUpDown>(dialog, "startingRoundUpDown").Value, Window.Get<NumericUpDown>(dialog, "numCopies").Value, Settings.Default.GroupAssignmentCopies));
        }

        [Fact]
        public void PreviewRoundAssignmentsPrintMarkedAndOnlyLockedFlights()
        {
            ESLScoreForm main = Scored(1);
            // Round 2 is in Preview status with three Locked flights, each on a winch equal to its
            // pilot's id.
            main.roundTableAdapter.Insert(2, 7, 0, "Preview");
            foreach (ESLScoreDB.PilotRow p in main.pilotTableAdapter.GetData().Take(3))
                main.flightTableAdapter.InsertFlight(p.PilotID, 2, "A", p.PilotID, "Locked");
            var form = new GroupAssignmentsByGroupForm(main, GroupAssignmentReportData.GetAssignmentData(main, 2, false, true, 0), true);
            // Under auto-print, showing the form prints it, and the form is disposed by the time
            // Show returns.
            form.Show(main);
            Assert.True(form.IsDisposed);
            Assert.Equal("Group Assignments By Group", jobs.Single().title);
            Assert.Contains("Preview: *** PREVIEW ***", Lines());
            // Only the three Locked flights appear, each on a line ending in Locked.
            Assert.Equal(3, Lines().Count(l => l.EndsWith("Locked")));
        }

        [Fact]
        public void ReprintPerforatedScorecardsForTheSelectedPilot()
        {
            ESLScoreForm main = Scored(2);
            Settings.Default.PrintPreviewOption = (int)PrintPreviewOption.ALWAYS_PREVIEW;
            DataGridView grid = Window.Get<DataGridView>(main, "pilotStandingsDataGridView");
            // Selecting the third row of the standings grid chooses the pilot whose scorecards are
            // reprinted.
            grid.CurrentCell = grid.Rows[2].Cells["ShortName"];
            Window.Run(main, "reprintPerforatedScorecardsToolStripMenuItem_Click");
            var row = (GroupAssignmentReportData)Rows(Viewed(main.OwnedForms.Single())).Cast<object>().Single();
            // One scorecard row is expected, for the selected pilot and round 1.
            Assert.Equal((grid.Rows[2].Cells["ShortName"].Value, 1), (row.ShortName, row.RoundNumber));
        }

        [Fact]
        public void GroupAssignmentsByRoundAsTextAndAsBoxedGroups()
        {
            ESLScoreForm main = Scored(2);
            // The FlightsByRound table comes from the main window's private ESLScoreDB dataset.
            var dialog = new PrintGroupAssignmentsForRoundForm(main.currentContest, 2, Window.Get<ESLScoreDB>(main, "ESLScoreDB").FlightsByRound, main);
            Window.Get<RadioButton>(dialog, "textRadioButton").Checked = true;
            // The first run produces text job 0; the second, with boxed groups, produces job 1.
            Window.Run(dialog, "okButton_Click");
            Window.Get<RadioButton>(dialog, "boxedRadioButton").Checked = true;
            Window.Run(dialog, "okButton_Click");

            List<string> text = Lines(0);
            // In round 2 group A holds the even pilots, and Adams is listed two lines below the
            // Group A heading.
            Assert.Equal(text.IndexOf("Group A") + 2, text.FindIndex(l => l.Contains(Name(0))));
            AssertInOrder(text, new[] { 0, 2, 4, 6, 1, 3, 5, 7 }.Select(Name));
            // Evans (pilot 4) shares channel 13 with Davis and is marked *13.
            Assert.Contains(text, l => l.Contains(Name(4)) && l.Contains("*13"));
            Assert.Equal("* Denotes Channel Conflict", text.Last());

            var pages = (List<GraphicsPage>)jobs[1].pages;
            // The FlightGroup sections are collected from each page's private sectionList.
            List<FlightGroup> groups = pages.SelectMany(p => Window.Get<List<GraphicsSection>>(p, "sectionList")).OfType<FlightGroup>().ToList();
            Assert.Equal(new[] { "A", "B" }, groups.Select(g => g.groupCode));
            // In round 2 group B holds the odd pilots, in name order.
            Assert.Equal(new[] { 1, 3, 5, 7 }.Select(Name), groups[1].assignments.Select(a => a.shortName));
            Assert.Equal("Group Assignments for Round 2", jobs[1].title);
        }

        [Fact]
        public void GroupAssignmentHandoutsListEachPilotsGroupPerRound()
        {
            ESLScoreForm main = Scored(3);
            var dialog = new PrintGroupAssignmentsByPilotForm(main.roundTableAdapter, main.flightsByRoundTableAdapter, main);
            Window.Run(dialog, "PrintGroupAssignmentsByPilotForm_Load");
            // Starting from round 1 covers all three rounds.
            Window.Get<NumericUpDown>(dialog, "startingRoundUpDown").Value = 1;
            Window.Run(dialog, "okButton_Click");
            List<string> lines = Lines();
            AssertInOrder(lines, Enumerable.Range(0, 8).Select(Name));
            int clark = lines.IndexOf("Contestant - " + Name(2));
            // Clark's groups follow i + r: round 1 gives 3, odd, so B; round 2 gives 4, so A;
            // round 3 gives 5, so B; the group line sits four lines below the Contestant heading.
            Assert.Equal("Flight Group      B      A      B ", lines[clark + 4]);
            // The number of copies comes from the saved setting.
            Assert.Equal(Settings.Default.GroupAssignmentsByPilotCopies, jobs.Single().copies);
        }

        [Fact]
        public void ScoringWorksheetsGiveEachGroupItsOwnPage()
        {
            ESLScoreForm main = Scored(2);
            var dialog = new PrintScoringWorksheetsForm(main);
            Window.Run(dialog, "PrintScoringWorksheetsForm_Load");
            Window.Get<NumericUpDown>(dialog, "roundUpDown").Value = 2;
            Window.Run(dialog, "okButton_Click");
            // Round 2 has groups A and B, with one page each.
            Assert.Equal(2, Pages().Count);
            Assert.Contains("Contest: Test MOM", Pages()[1][0]);
            Assert.Contains(Pages()[1], l => l.Trim() == "Scoring Worksheet - Round 2 - Group B");
            // Page 0 is group A, holding the even pilots in name order.
            AssertInOrder(Pages()[0].ToList(), new[] { 0, 2, 4, 6 }.Select(Name));
            // Evans (pilot 4) is on winch 4 / 2 + 1 = 3 and gets an empty time box.
            Assert.Contains(Pages()[0], l => l.Contains("    3   " + Name(4)) && l.Contains("[    :    ]"));
        }

        [Fact]
        public void ScoringDetailListsEachGroupBestFirst()
        {
            ESLScoreForm main = Scored(2);
            main.setCurrentRound(2);
            Window.Run(main, "scoringDetailByFlightGroupToolStripMenuItem_Click");
            Assert.Equal("Scoring Detail for Round 2", jobs.Single().title);
            // Each group is ranked by its round 2 scores alone, with group A before group B.
            AssertInOrder(Lines(), Ranking(main, 2, f => f.RoundNumber == 2 && f.GroupCode == "A").Concat(Ranking(main, 2, f => f.RoundNumber == 2 && f.GroupCode == "B")));
        }

        /// <summary>Runs Print > Standings as of round 2 (of 3) for one report, combined classes.</summary>
        static ESLScoreForm Standings(string report)
        {
            // Three rounds are scored, and the standings are asked for as of round 2.
            ESLScoreForm main = Scored(3);
            var dialog = new StandingsReportForm(main);
            Window.Run(dialog, "StandingsReportForm_Load");
            Window.Get<NumericUpDown>(dialog, "roundUpDown").Value = 2;
            // Only the chosen report box and the combined-classes box end up checked.
            foreach (string box in new[] { "StandingsPlaceOrderCheckBox", "StandingsGroupOrderCheckBox", "StandingsLast8CheckBox", "CombinedClassesCheckbox", "SeparateClassesCheckbox" })
                Window.Get<CheckBox>(dialog, box).Checked = box == report || box == "CombinedClassesCheckbox";
            Window.Run(dialog, "okButton_Click");
            return main;
        }

        [Fact]
        public void StandingsInPlaceOrderAsOfAChosenRound()
        {
            ESLScoreForm main = Standings("StandingsPlaceOrderCheckBox");
            Assert.Equal("Standings as of round 2", jobs.Single().title);
            Assert.Contains(Lines(), l => l.Trim() == "Combined Standings as of Round # 2");
            // Order by normalized scores summed over rounds 1 and 2.
            AssertInOrder(Lines(), Ranking(main, 2));
            // The leader's line begins with place 1.
            Assert.StartsWith(" 1  " + Ranking(main, 2)[0], Lines().First(l => l.Contains(Ranking(main, 2)[0])));
        }

        [Fact]
        public void StandingsInGroupOrderAsOfAChosenRound()
        {
            ESLScoreForm main = Standings("StandingsGroupOrderCheckBox");
            Assert.Contains(Lines(), l => l.Trim() == "Group B - Standings as of Round # 2");
            List<string> ranking = Ranking(main, 2);
            // Group A (the even pilots in round 2) comes first, then group B, each in the overall
            // order.
            AssertInOrder(Lines(), ranking.Where(n => new[] { 0, 2, 4, 6 }.Select(Name).Contains(n)).Concat(ranking.Where(n => new[] { 1, 3, 5, 7 }.Select(Name).Contains(n))));
        }

        [Fact]
        public void StandingsWithRoundHistoryShowOnScreenWhenPreviewIsAlways()
        {
            // Set before Standings runs, so the report opens in a viewer.
            Settings.Default.PrintPreviewOption = (int)PrintPreviewOption.ALWAYS_PREVIEW;
            ESLScoreForm main = Standings("StandingsLast8CheckBox");
            List<ScoringDetail> rows = Rows(Viewed(main.OwnedForms.OfType<StandingsWithRoundHistoryForm>().Single())).Cast<ScoringDetail>().ToList();
            // 16 rows, as many as eight pilots in two rounds.
            Assert.Equal(16, rows.Count);
            Assert.All(rows, r => Assert.Equal((2, "Combined"), (r.AsOfRound, r.ReportGroup)));
            // Place 1 in round 2 goes to the overall leader after round 2.
            Assert.Equal(Ranking(main, 2)[0], rows.Single(r => r.RoundNumber == 2 && r.Place == 1).ShortName);
            Assert.Empty(jobs);
        }

        [Fact]
        public void PilotReportCardsForTheChosenPilots()
        {
            ESLScoreForm main = Scored(3);
            Settings.Default.PrintPreviewOption = (int)PrintPreviewOption.ALWAYS_PREVIEW;
            var dialog = new PrintPilotReportCardsForm(main.currentContest, main);
            Window.Run(dialog, "PrintPilotReportCardsForm_Load");
            CheckedListBox pilots = Window.Get<CheckedListBox>(dialog, "pilotsListBox");
            // Checks only the first and third pilots in the list.
            for (int i = 0; i < pilots.Items.Count; i++)
                pilots.SetItemChecked(i, i == 0 || i == 2);
            Window.Run(dialog, "okButton_Click");
            var rows = Rows(Viewed(main.OwnedForms.Single())).Cast<PilotReportCardForm.PilotReportCardRow>().ToList();
            // The first and third list entries are Adams and Clark.
            Assert.Equal(new[] { Name(0), Name(2) }, rows.Select(r => r.PilotName).Distinct().OrderBy(n => n));
            // Two pilots over three rounds give 6 rows.
            Assert.Equal(6, rows.Count);
            // Clark flies in group A in round 2, and that group's best pilot must be the TopPilot
            // of his row.
            Assert.Equal(Ranking(main, 2, f => f.RoundNumber == 2 && f.GroupCode == "A")[0], rows.Single(r => r.PilotName == Name(2) && r.Round == 2).TopPilot);
        }

        [Fact]
        public void TwoDayGrandChampionSumsBothDays()
        {
            // Day two is a separate contest of two rounds, built first so that its file exists.
            ESLScoreForm day2 = Scored(2);
            string day2File = day2.currentContest.getFullyQualifiedName();
            ESLScoreForm main = Scored(3);
            var dialog = new PrintTwoDayGrandChampionForm(main.currentContest.getFullyQualifiedName(), main);
            // The second day is handed to the dialog through its private day2Contest field.
            Set(dialog, "day2Contest", new Contest(day2File));
            Window.Run(dialog, "okButton_Click");
            // Expected totals are every flight's normalized score from both contests, summed per
            // pilot.
            var totals = Enumerable.Range(0, 8).ToDictionary(Name, i => 0.0);
            foreach (ESLScoreForm day in new[] { day2, main })
                foreach (ESLScoreDB.FlightsByRoundRow f in day.flightsByRoundTableAdapter.GetAllFlights())
                    totals[f.ShortName] += (double)f["NormalizedScore"];
            AssertInOrder(Lines(), totals.OrderByDescending(t => t.Value).Select(t => t.Key));
            string best = totals.OrderByDescending(t => t.Value).First().Key;
            // The winner's line starts with place 1 and shows the total to three decimals.
            Assert.Contains(Lines(), l => l.StartsWith("           1  " + best) && l.Contains(totals[best].ToString("0.000")));
        }

        [Fact]
        public void CombinedRankingsScaleTheSportsmanContest()
        {
            // The experts contest has all eight pilots in class 2.
            ESLScoreForm experts = Scored(2, experts: true);
            string expertFile = experts.currentContest.getFullyQualifiedName();
            ESLScoreForm main = Scored(2);
            var dialog = new PrintCombinedRankingForm(main.currentContest.getFullyQualifiedName(), main);
            // The expert contest is handed to the dialog through its private expertContest field.
            Set(dialog, "expertContest", new Contest(expertFile));
            Window.Run(dialog, "okButton_Click");
            Assert.Equal("Combined Rankings from Separate Contests", jobs.Single().title);
            // The overall score sits in the 11 characters starting at column 34 of each pilot
            // line.
            List<double> overall = Lines().Where(l => l.Contains(", Pilot")).Select(l => double.Parse(l.Substring(34, 11))).ToList();
            // Eight pilots from each of the two contests.
            Assert.Equal(16, overall.Count);
            // The scores must be in non-increasing order.
            Assert.Equal(overall.OrderByDescending(s => s), overall);
        }

        [Fact]
        public void ReportPagesRepeatHeaderAndFooterKeepBlocksWholeAndSplitLongOnes()
        {
            // Builds a block of the given number of lines tag0, tag1 and so on, with
            // linesInSection matching that count and blank passed to ReportSection.
            ReportSection Block(string tag, int lines, bool blank = false)
            {
                var s = new ReportSection(blank) { linesInSection = lines };
                for (int i = 0; i < lines; i++)
                    s.content.AppendLine(tag + i);
                return s;
            }
            // Blocks of 2 and 3 lines share a page, a block of 6 fills one, and a block of 9 must
            // be split into 6 and 3.
            int[] sizes = { 2, 3, 6, 9 };  // 8 lines a page less header and footer leave 6
            // Arguments evaluate left to right: the tag uses row before sizes[row++] advances it,
            // so row == 1 is true only for the first block, the only one made with blank set.
            GetDetail detail = (ref int row) => Block("b" + row + ".", sizes[row++], row == 1);
            // Header, footer, four detail blocks, and 8 lines a page.
            string report = new Report().GenerateReport(Block("H", 1), Block("F", 1), detail, 4, 8);
            // Pages are split at form feeds, and each is cut into lines the way the printer cuts
            // them.
            List<string[]> pages = report.Split('\f').Select(ReportPrinter.lines).ToList();
            // Page 0 holds 1 + 2 + 1 empty + 3 + 1 = 8 lines; the empty line follows b0, the
            // blank-flagged block, and the 6-line block no longer fits.
            Assert.Equal(new[] { "H0", "b0.0", "b0.1", "", "b1.0", "b1.1", "b1.2", "F0" }, pages[0]);
            Assert.Equal(new[] { "H0", "b2.0", "b2.1", "b2.2", "b2.3", "b2.4", "b2.5", "F0" }, pages[1]);
            Assert.Equal(new[] { "H0", "b3.0", "b3.1", "b3.2", "b3.3", "b3.4", "b3.5", "F0" }, pages[2]);
            // The last 3 lines of the split block go on a page of their own.
            Assert.Equal(new[] { "H0", "b3.6", "b3.7", "b3.8", "F0" }, pages[3]);

            // The printer breaks at form feeds and wherever a page holds more lines than fit.
            var printer = new ReportPrinter(null, "Lucida Console", 12, false, "Paging");
            // Lines per page for this font, taken from the installed printer's page metrics.
            int fit = printer.getLinesPerPage();
            // fit + 1 numbered lines, then a form feed and "next"; if fit were 60, page one would
            // hold 60 lines, page two the line "60" alone, and page three "next".
            printer.PrintReport(string.Join("\n", Enumerable.Range(0, fit + 1)) + "\fnext", 1);
            Assert.Equal(new[] { fit, 1, 1 }, Pages().Select(p => p.Length));
        }

        [Fact]
        public void AssignmentDataIsInNameOrderWithLaterRoundsOnlyWhileUnscored()
        {
            ESLScoreForm main = Scored(2);
            // Round 3 is left unscored, with all pilots in group A on winch 1.
            main.roundTableAdapter.Insert(3, 7, 0, "Ready");
            foreach (ESLScoreDB.PilotRow p in main.pilotTableAdapter.GetData())
                main.flightTableAdapter.InsertFlight(p.PilotID, 3, "A", 1, "Ready");
            // Expected: for each pilot in name order, rows for round 1 and for unscored round 3
            // but none for scored round 2, with PilotSortId i + 1.
            List<GroupAssignmentReportData> all = GroupAssignmentReportData.GetAssignmentData(main, 1, true, false, -1);
            Assert.Equal(Enumerable.Range(0, 8).SelectMany(i => new[] { (Name(i), 1, i + 1), (Name(i), 3, i + 1) }),
                         all.Select(a => (a.ShortName, a.RoundNumber, a.PilotSortId)));
            // all[4] is Clark's round 1 row, since there are two rows per pilot before him; asking
            // for his id from round 2 gives one row, with sort id 1 and group A because 2 + 2 is
            // even.
            GroupAssignmentReportData clark = GroupAssignmentReportData.GetAssignmentData(main, 2, false, false, all[4].PilotId).Single();
            Assert.Equal((Name(2), 2, 1, "A"), (clark.ShortName, clark.RoundNumber, clark.PilotSortId, clark.GroupCode));
        }
    }
}
