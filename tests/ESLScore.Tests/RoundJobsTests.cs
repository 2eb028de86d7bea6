/*
 * Drives the scoring form's round menus, flights grid and context menu through the helper `Window`
 * and checks the stored rounds and flights, the status texts and the scores. Each test starts a
 * contest, makes rounds by generating groups, seeding or opening a winch, and types flights as
 * "Pilot m:ss landing" entries. Dialogs opened by a menu job are answered by `Answering`, which
 * polls for new forms on a timer while the job's modal loop runs. Scores are read back from the
 * flights-by-round table adapter for the round on show.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using com.ZenleTo.ESLScore;
using Xunit;

namespace ESLScore.Tests
{
    /// <summary>Round jobs, score entry in the flights grid, its context menu, and the scoring rules they rest on.</summary>
    public class RoundJobsTests
    {
        /// <summary>
        /// Pairs each name with the same two fixed values, building the pilot list that
        /// `Window.StartWithContest` takes.
        /// </summary>
        static (string, int, string)[] Pilots(params string[] names) => names.Select(n => (n, 1, "2.4G")).ToArray();

        /// <summary>Runs a job and answers the dialogs it opens, in order; a dialog beyond them is cancelled. Returns how many opened.</summary>
        internal static int Answering(Action job, params Action<Form>[] answers)
        {
            // Answers are used front to back, one per dialog, in the order the dialogs appear.
            var queue = new Queue<Action<Form>>(answers);
            // Forms already open before the job are marked as seen, so only forms the job opens
            // count as dialogs or are answered.
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            Form shown = null;
            // A Windows Forms timer ticks on the UI thread, and only while messages are pumped,
            // which a modal dialog's loop or `Application.DoEvents` does during `job()`.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // A dialog is answered one tick after it shows, once its modal loop runs.
                Form dialog = shown;
                // The newest visible unseen form is remembered. It is answered only when the same
                // form is still newest on the next tick, so a form is not touched before its modal
                // loop has started.
                shown = Application.OpenForms.Cast<Form>().LastOrDefault(f => !seen.Contains(f) && f.Visible);
                // `seen.Add` keeps a form from being answered twice and also counts it. Once the
                // answers run out, later dialogs get `DialogResult.Cancel`.
                if (dialog != null && dialog == shown && seen.Add(dialog))
                    (queue.Count > 0 ? queue.Dequeue() : Say(DialogResult.Cancel))(dialog);
            };
            timer.Start();
            int before = seen.Count;
            // The timer is disposed in `finally`, so a throwing job leaves no timer ticking into
            // the next test.
            try { job(); } finally { timer.Dispose(); }
            // Every given answer must have been used, so a test fails if the job opened fewer
            // dialogs than it expected.
            Assert.Empty(queue);
            // The result counts only forms the job opened and the timer caught, because
            // pre-existing forms were seeded into `seen` before `before` was taken.
            return seen.Count - before;
        }

        /// <summary>
        /// Setting `DialogResult` on a modal form ends its `ShowDialog` with that result.
        /// </summary>
        static Action<Form> Say(DialogResult answer) => f => f.DialogResult = answer;
        /// <summary>
        /// Confirms a dialog by running its `okButton_Click` handler through `Window.Run`, rather
        /// than only setting a result, so the handler's own work is done.
        /// </summary>
        static Action<Form> Ok = f => Window.Run(f, "okButton_Click");

        /// <summary>Round > Generate random MOM groups, for the given number of rounds.</summary>
        static void Generate(ESLScoreForm main, int rounds) =>
            Answering(() => Window.Click(main, "generateRandomMOMGroupsToolStripMenuItem"),
                f => { Window.Get<NumericUpDown>(f, "numberOfRoundsUpDown").Value = rounds; Ok(f); });

        static DataGridView Grid(ESLScoreForm main) => Window.Get<DataGridView>(main, "flightsByRoundDataGridView");
        /// <summary>
        /// Matches by prefix on the shown name, so a name passed here should not be the start of
        /// another pilot's name. The first such row wins.
        /// </summary>
        static int Row(ESLScoreForm main, string pilot) => Grid(main).Rows.Cast<DataGridViewRow>().First(r => r.Cells["FlightShortName"].Value.ToString().StartsWith(pilot)).Index;
        static DataRow[] Flights(ESLScoreForm main, int round) => main.flightsByRoundTableAdapter.GetData(round).Rows.Cast<DataRow>().ToArray();
        /// <summary>
        /// Reads only the round on show (`currentRoundNumber`) and matches the part of ShortName
        /// before the comma exactly.
        /// </summary>
        static DataRow Flight(ESLScoreForm main, string pilot) => Flights(main, main.currentRoundNumber).First(r => Name(r) == pilot);
        static DataRow Round(ESLScoreForm main, int round) => main.roundTableAdapter.GetDataByRoundNumber(round).Rows[0];
        static string Name(DataRow flight) => flight["ShortName"].ToString().Split(',')[0];
        static string[] Group(ESLScoreForm main, int round, string group) => Flights(main, round).Where(f => (string)f["GroupCode"] == group).Select(Name).ToArray();
        static string Status(DataRow flight) => (string)flight["FlightStatus"];
        /// <summary>
        /// Scores are rounded to two places so they compare with the worked values such as 923.08.
        /// </summary>
        static double Score(ESLScoreForm main, string pilot) => Math.Round((double)Flight(main, pilot)["NormalizedScore"], 2);
        static string Message(ESLScoreForm main) => Window.Get<StatusStrip>(main, "statusStrip1").Items["Message"].Text;
        /// <summary>
        /// The round status label holds one fact per line; the lines are trimmed and joined with
        /// "/" so a test can compare them in one string.
        /// </summary>
        static string RoundStatus(ESLScoreForm main) => string.Join("/", Window.Get<Label>(main, "roundStatus").Text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()));

        /// <summary>Groups and winches of a round's flights, in order: "A1,A2,B1".</summary>
        static string Seats(ESLScoreForm main, int round) => string.Join(",", Flights(main, round).Select(f => f["GroupCode"] + f["WinchNumber"].ToString()));

        /// <summary>Types text into a cell of the flights grid as the user does; false when the grid refuses it.</summary>
        static bool Type(DataGridView grid, int row, string column, string text)
        {
            // Making the cell current and then calling `BeginEdit(true)` opens its editing control
            // with the text selected, so the assigned text replaces what was there.
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            // `EndEdit` returns false when validation cancels the edit, which is how a refused
            // value shows.
            return grid.EndEdit();
        }

        /// <summary>Enters "Pilot m:ss landing" rows in the flights grid, leaving each as the user does: on to the next row, or out of the grid from the last.</summary>
        static void Enter(ESLScoreForm main, params string[] entries)
        {
            DataGridView grid = Grid(main);
            foreach (string entry in entries)
            {
                // Splits on space and colon. "Kemp 10:00 100" gives name "Kemp", minutes "10",
                // seconds "00" and landing "100".
                string[] p = entry.Split(' ', ':');
                int row = Row(main, p[0]);
                Assert.True(Type(grid, row, "FlightMinutes", p[1]) && Type(grid, row, "FlightSeconds", p[2]) && Type(grid, row, "LandingScore", p[3]));
                // Moving the current cell to the next row commits the edited row. The last row has
                // no next row, so the grid's `OnLeave` is run instead to end entry there.
                if (row + 1 < grid.Rows.Count)
                    grid.CurrentCell = grid.Rows[row + 1].Cells["FlightMinutes"];
                else
                    Window.Run(grid, "OnLeave", EventArgs.Empty);
            }
        }

        /// <summary>Clicks a cell of the flights grid through the grid's own mouse handling.</summary>
        static void Click(DataGridView grid, int row, string column, MouseButtons button)
        {
            // `+2` puts the pointer just inside the cell's displayed rectangle. The cell must be
            // on screen, or the rectangle is empty.
            var cell = grid.GetCellDisplayRectangle(grid.Columns[column].Index, row, false);
            var click = new MouseEventArgs(button, 1, cell.X + 2, cell.Y + 2, 0);
            // Both mouse-down and mouse-up are sent, since a grid click is completed by the pair.
            Window.Run(grid, "OnMouseDown", click);
            Window.Run(grid, "OnMouseUp", click);
        }

        /// <summary>Right-clicks a pilot's name in the flights grid and picks a context menu item, answering its dialogs.</summary>
        static void Pick(ESLScoreForm main, string pilot, string item, params Action<Form>[] answers)
        {
            Click(Grid(main), Row(main, pilot), "FlightShortName", MouseButtons.Right);
            // Pumps messages for about a tenth of a second, so the right-click's context menu can
            // open and the grid can settle on the clicked row before the item is picked.
            for (int i = 0; i < 5; i++) { System.Threading.Thread.Sleep(20); Application.DoEvents(); }
            var menu = Window.Get<ContextMenuStrip>(main, "flightsByRoundDataGridViewContextMenuStrip");
            ToolStripItem picked = menu.Items.Cast<ToolStripItem>().First(i => i.Text == item);
            // The menu's `ItemClicked` handler is run directly with the chosen item, and any
            // dialogs it opens are answered.
            Answering(() => Window.Run(main, "flightsByRoundDataGridViewContextMenuStrip_ItemClicked", menu, new ToolStripItemClickedEventArgs(picked)), answers);
        }

        [Fact]
        public void GeneratesRandomMomGroupsForTheNextRounds()
        {
            ESLScoreForm main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Normalized, 3, Pilots("Ames", "Bell", "Cruz", "Dale", "Eton", "Ford", "Gray"));
            Generate(main, 2);

            // Two rounds are made and round 1 is shown. The round spinner's maximum follows the
            // round count.
            Assert.Equal(new[] { 1, 2 }, main.roundTableAdapter.GetData().Select(r => r.RoundNumber));
            Assert.Equal((1, 2m), (main.currentRoundNumber, Window.Get<NumericUpDown>(main, "roundUpDown").Maximum));
            // Each round: ceil(7 / 3) groups from the starting group A, sized 3/2/2, winches from 1, all Ready.
            Assert.All(new[] { 1, 2 }, round => Assert.Equal("A1,A2,A3,B1,B2,C1,C2", Seats(main, round)));
            Assert.All(Flights(main, 2), f => Assert.Equal("Ready", Status(f)));
            // All seven pilots lack times and all three groups lack scores, since nothing has been
            // flown.
            Assert.Equal("7 pilots in 3 groups/7 pilots needing times/3 groups needing scores", RoundStatus(main));
            main.Close();
        }

        // A small field over many rounds: Ames and Bell met in nine rounds, each of them in eight with Cruz. With one try a draw,
        // a generated round never pairs Ames and Bell again, whichever pilot is drawn first; the round is deleted after each look.
        [Fact]
        public void GeneratedGroupsKeepApartThePilotsWhoMetMostOften()
        {
            ESLScoreForm main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Normalized, 2, Pilots("Ames", "Bell", "Cruz"));
            // Pilot ids are sorted by last name, so `ids[0..2]` are the three pilots
            // alphabetically.
            int[] ids = main.pilotTableAdapter.GetData().OrderBy(p => p.LastName).Select(p => p.PilotID).ToArray();
            for (int round = 1; round <= 25; round++)
            {
                main.roundTableAdapter.Insert(round, 10, 0, "Scored");
                // The first two pilots of `order` share group A at winches 0 and 1, and the third
                // is alone in B. Rounds 1–9 pair `ids` 0 and 1, rounds 10–17 pair 0 and 2, and
                // rounds 18–25 pair 1 and 2, giving the counts 9, 8 and 8.
                int[] order = round <= 9 ? new[] { 0, 1, 2 } : round <= 17 ? new[] { 0, 2, 1 } : new[] { 1, 2, 0 };
                for (int i = 0; i < 3; i++)
                    main.flightTableAdapter.InsertFlight(ids[order[i]], round, i < 2 ? "A" : "B", i % 2, "Scored");
            }
            int tries = com.ZenleTo.ESLScore.Properties.Settings.Default.DistributedGroupMaxIterations;
            // One iteration gives the generator a single draw. The shared setting is restored in
            // `finally` so later tests get the old value.
            com.ZenleTo.ESLScore.Properties.Settings.Default.DistributedGroupMaxIterations = 1;
            try
            {
                for (int look = 0; look < 6; look++)
                {
                    Generate(main, 1);
                    // Round 26 is the generated one. Its group A names, sorted, must not be the
                    // most-met pair.
                    Assert.NotEqual("Ames,Bell", string.Join(",", Group(main, 26, "A").OrderBy(n => n)));
                    Answering(() => Window.Click(main, "deleteRoundToolStripMenuItem"), Say(DialogResult.OK));
                }
            }
            finally
            {
                com.ZenleTo.ESLScore.Properties.Settings.Default.DistributedGroupMaxIterations = tries;
            }
            main.Close();
        }

        [Fact]
        public void StartsAndPreviewsSeededRoundsWithTheLeadersFlyingLast()
        {
            ESLScoreForm main = Window.StartWithContest(Contest.Format.SeededMOM, Contest.LandingFormat.Normalized, 2, Pilots("Kemp", "Lane", "Moss", "Nash"));
            // Opening the Round menu first runs `DropDownOpening`, which sets which items are
            // enabled and their text, before the item is clicked and its dialog confirmed.
            Action<string> pick = item => { Window.Run(main, "roundToolStripMenuItem_DropDownOpening"); Answering(() => Window.Click(main, item), Ok); };

            pick("startNewRoundToolStripMenuItem");
            string[] a = Group(main, 1, "A"), b = Group(main, 1, "B");
            Assert.Equal((2, 2), (a.Length, b.Length));
            // In each group the first pilot scores 600+100 = 700 and wins, while the second scores
            // 540 or 480 seconds with no landing.
            Enter(main, a[0] + " 10:00 100", a[1] + " 9:00 0", b[0] + " 10:00 100", b[1] + " 8:00 0");
            pick("startNewRoundToolStripMenuItem");
            Assert.Equal(2, main.currentRoundNumber);
            // The two group winners lead the standings shown and fly together in the last group.
            Assert.Equal(new[] { 1000d, 1000d }, Window.Get<DataGridView>(main, "pilotStandingsDataGridView").Rows.Cast<DataGridViewRow>().Take(2).Select(r => Math.Round((double)r.Cells["SumOfNormalizedScore"].Value)));
            Assert.Equal(new[] { a[0], b[0] }.OrderBy(n => n), Group(main, 2, "B").OrderBy(n => n));

            // While round 2 is flown, round 3 can only be previewed: stored locked, and started as it was shown.
            Window.Run(main, "roundToolStripMenuItem_DropDownOpening");
            var (start, preview) = (Window.Get<ToolStripMenuItem>(main, "startNewRoundToolStripMenuItem"), Window.Get<ToolStripMenuItem>(main, "previewSeededRoundToolStripMenuItem"));
            // With round 2 not yet flown, Start is disabled and Preview offers the next round
            // number.
            Assert.Equal((false, true, "Preview Seeded Round # 3"), (start.Enabled, preview.Enabled, preview.Text));
            pick("previewSeededRoundToolStripMenuItem");
            Assert.Equal("Preview", Round(main, 3)["RoundStatus"]);
            Assert.All(Flights(main, 3), f => Assert.Equal("Locked", Status(f)));
            // The previewed round's order of group and pilot pairs is kept to compare after the
            // real start.
            var previewed = Flights(main, 3).Select(f => (f["GroupCode"], f["PilotID"])).ToList();
            // Moving the spinner back to round 2 shows its flights so they can be entered.
            Window.Get<NumericUpDown>(main, "roundUpDown").Value = 2;
            Enter(main, "Kemp 10:00 0", "Lane 10:00 0", "Moss 10:00 0", "Nash 10:00 0");
            pick("startNewRoundToolStripMenuItem");
            Assert.Equal("Ready", Round(main, 3)["RoundStatus"]);
            // Starting round 3 keeps the previewed seating unchanged and only turns round and
            // flights from locked to Ready.
            Assert.Equal(previewed, Flights(main, 3).Select(f => (f["GroupCode"], f["PilotID"])));
            Assert.All(Flights(main, 3), f => Assert.Equal("Ready", Status(f)));
            main.Close();
        }

        [Fact]
        public void MovesBetweenRoundsAndDeletesTheLastOrAllRounds()
        {
            ESLScoreForm main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Normalized, 2, Pilots("Oria", "Pike", "Quin"));
            Generate(main, 3);
            NumericUpDown spinner = Window.Get<NumericUpDown>(main, "roundUpDown");
            // Setting the spinner shows that round's flights and reports it on the status strip.
            spinner.Value = 2;
            Assert.Equal((2, "Flights for round 2 are displayed"), (main.currentRoundNumber, Message(main)));
            // The dataset's FlightsByRound table holds only the shown round's rows.
            Assert.All(Window.Get<ESLScoreDB>(main, "ESLScoreDB").FlightsByRound.Rows.Cast<DataRow>(), f => Assert.Equal(2, f["RoundNumber"]));

            // Cancel at the confirm dialog leaves all three rounds.
            Answering(() => Window.Click(main, "deleteRoundToolStripMenuItem"), Say(DialogResult.Cancel));
            Assert.Equal(3, main.roundTableAdapter.GetData().Count);
            // Confirming deletes the last round, round 3, although round 2 is the one shown.
            Answering(() => Window.Click(main, "deleteRoundToolStripMenuItem"), Say(DialogResult.OK));
            Assert.Equal(new[] { 1, 2 }, main.roundTableAdapter.GetData().Select(r => r.RoundNumber));
            // Round 3 has no flights left. The spinner maximum drops to 2, and the shown round
            // stays 2.
            Assert.Equal((0, 2m, 2), (Flights(main, 3).Length, spinner.Maximum, main.currentRoundNumber));

            // No dialog is answered here; deleting all rounds empties both tables, resets the
            // spinner and round to 0, and hides the flights panel.
            Window.Click(main, "deleteAllRoundsToolStripMenuItem");
            Assert.Equal((0, 0, 0m, 0, false), (main.roundTableAdapter.GetData().Count, main.flightTableAdapter.GetData().Count, spinner.Maximum,
                main.currentRoundNumber, Window.Get<Panel>(main, "flightsByRoundPanel").Visible));
            main.Close();
        }

        [Fact]
        public void ChangingTheTaskTimeRescoresTheRoundOnlyWhenConfirmed()
        {
            ESLScoreForm main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Normalized, 2, Pilots("Rand", "Shaw"));
            // Set before generating so the new round's task is 10 minutes.
            com.ZenleTo.ESLScore.Properties.Settings.Default.DefaultTaskMinutes = 10;
            Generate(main, 1);
            Enter(main, "Rand 10:00 0", "Shaw 9:00 0");
            // 9:00 is 540 of the winner's 600 seconds, so 540/600×1000 = 900.
            Assert.Equal(900, Score(main, "Shaw"));
            DateTimePicker picker = Window.Get<DateTimePicker>(main, "roundTaskPicker");

            // A click on the down arrow, minutes selected, asks once however long the button is held.
            var arrow = new MouseEventArgs(MouseButtons.Left, 1, picker.Width - 5, picker.Height - 4, 0);
            Assert.Equal(1, Answering(() =>
            {
                // The first press, near the left, selects the minutes field. The second press is
                // on the down arrow at the right edge.
                Window.Run(picker, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 6, 6, 0));
                Window.Run(picker, "OnMouseDown", arrow);
                // The arrow is held for a second with messages pumped, the time in which a
                // repeating spin could ask more than once.
                for (DateTime start = DateTime.Now; DateTime.Now < start.AddSeconds(1);)
                    Application.DoEvents();
                Window.Run(picker, "OnMouseUp", arrow);
            }, Say(DialogResult.No)));
            // Answering No leaves the picker at 10 minutes, the stored task at 10 and the score at
            // 900.
            Assert.Equal((10, 10, 900), (picker.Value.Minute, (int)Round(main, 1)["TaskMinutes"], Score(main, "Shaw")));
            // The picker is one minute down, and answering Yes stores the new task and rescores.
            Answering(() => picker.Value = picker.Value.AddMinutes(-1), Say(DialogResult.Yes));
            // Task 9:00: Shaw's 9:00 now scores 540 and wins; Rand's 10:00 scores 480.
            Assert.Equal((9, 1000, 888.89), ((int)Round(main, 1)["TaskMinutes"], Score(main, "Shaw"), Score(main, "Rand")));
            main.Close();
        }

        [Fact]
        public void TypedScoresAreStoredAndAGroupIsScoredOnceAllItsFlightsAreIn()
        {
            // Five pilots in groups of at most three make two groups, sized 3 and 2, so the test
            // pilot's group has two or three members.
            ESLScoreForm main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Normalized, 3, Pilots("Tate", "Ueda", "Vance", "Wolf", "Xu"));
            Generate(main, 1);
            string group = (string)Flight(main, "Tate")["GroupCode"];
            string[] mates = Group(main, 1, group);
            int groupSize = mates.Length;

            // Every member of the group but the last is entered.
            Enter(main, mates.Take(groupSize - 1).Select(n => n + " 9:30 40").ToArray());
            // An incomplete group stays unscored: its entered flights are Flown, the others Ready and shown blank.
            // Leaving a row goes on to the next one.
            Assert.Equal(Row(main, mates[groupSize - 2]) + 1, Grid(main).CurrentCell.RowIndex);
            DataRow entered = Flight(main, mates[0]);
            Assert.Equal(("Flown", 0, 9, 30, 40), (Status(entered), (int)entered["FlightIsScored"], (int)entered["FlightMinutes"], (int)entered["FlightSeconds"], (int)entered["LandingScore"]));
            Assert.Equal("", Grid(main).Rows[Row(main, mates[groupSize - 1])].Cells["FlightMinutes"].FormattedValue);
            // Pilots needing times are those of the other group plus the one not yet entered: with
            // group size 3 that is 2+1 = 3, or 6−3. With size 2 it is 3+1 = 4, or 6−2.
            Assert.Equal($"5 pilots in 2 groups/{6 - groupSize} pilots needing times/2 groups needing scores", RoundStatus(main));

            Enter(main, mates[groupSize - 1] + " 10:00 50");
            Assert.All(Flights(main, 1).Where(f => (string)f["GroupCode"] == group), f => Assert.Equal(("Scored", 1), (Status(f), (int)f["FlightIsScored"])));
            // The last entry scores 600+50 = 650 against 570+40 = 610 for the others, so it takes
            // 1000.
            Assert.Equal(1000, Score(main, mates[groupSize - 1]));
            Assert.Equal($"5 pilots in 2 groups/{5 - groupSize} pilots needing times/1 groups needing scores", RoundStatus(main));
            // The round stays Ready while the other group is unscored.
            Assert.Equal("Ready", Round(main, 1)["RoundStatus"]);
            main.Close();
        }

        [Fact]
        public void WhatIsTypedAfterAClickOnAnotherRowGoesIntoTheClickedCell()
        {
            // One group of four holds every pilot, so all rows share one group and winner.
            ESLScoreForm main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Normalized, 4, Pilots("Ann", "Bob", "Cal", "Dee"));
            Generate(main, 1);
            DataGridView grid = Grid(main);
            string[] pilots = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["FlightShortName"].Value.ToString().Split(',')[0]).ToArray();
            Enter(main, pilots.Select(n => n + " 3:15 50").ToArray());
            Action<int, string> click = (row, column) => Click(grid, row, column, MouseButtons.Left);
            // Types into the current cell without ending the edit, leaving the commit to the next
            // click.
            Action<string> type = text => { grid.BeginEdit(true); grid.EditingControl.Text = text; };

            // All four pilots start at 3:15 with landing 50, so any changed value shows which cell
            // got the typing.
            click(0, "LandingScore");
            type("55");
            click(3, "FlightMinutes");
            // Clicking another row commits the pending 55 to the row where it was typed, not to
            // the clicked row.
            Assert.Equal(55, (int)Flight(main, pilots[0])["LandingScore"]);
            // Afterwards the selection and current cell are the clicked cell only.
            Assert.Equal(new[] { grid.Rows[3].Cells["FlightMinutes"] }, grid.SelectedCells.Cast<DataGridViewCell>().Append(grid.CurrentCell).Distinct());
            type("7");
            click(0, "FlightMinutes");
            // The 7 went into row 3's minutes, and row 1 keeps its 3.
            Assert.Equal((7, 3), ((int)Flight(main, pilots[3])["FlightMinutes"], (int)Flight(main, pilots[1])["FlightMinutes"]));
            main.Close();
        }

        [Theory]
        [InlineData("FlightMinutes", "59", null)]
        [InlineData("FlightMinutes", "60", "Flight minutes must be between 0 and 59")]
        [InlineData("FlightSeconds", "-1", "Flight seconds must be between 0 and 59")]
        [InlineData("LandingScore", "100", null)]
        [InlineData("LandingScore", "101", "Landing score must be between 0 and 100")]
        public void TypedValuesOutsideTheirRangeAreRefused(string column, string text, string refusal)
        {
            ESLScoreForm main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Normalized, 2, Pilots("Yale", "Zorn"));
            Generate(main, 1);
            // A refused value makes `EndEdit` return false and puts the refusal text in the status
            // strip. The rows with null are the edges that are allowed.
            Assert.Equal(refusal == null, Type(Grid(main), 0, column, text));
            if (refusal != null)
                Assert.Equal(refusal, Message(main));
            main.Close();
        }

        // Worked examples, task 10:00: the scores of one group in each landing format, and in a raw
        // contest, whose open-winch round has a 10:00 task and every pilot in group " " at winches 0..n-1.
        [Theory]
        [InlineData(Contest.Format.MOM, Contest.LandingFormat.Normalized, new[] { "10:00 50", "9:30 30", "10:30 50" }, new[] { 1000, 923.08, 953.85 })]
        [InlineData(Contest.Format.MOM, Contest.LandingFormat.Bonus, new[] { "10:00 50", "9:30 30", "10:30 50" }, new[] { 1050, 980, 1000d })]
        [InlineData(Contest.Format.MOM, Contest.LandingFormat.CDelta, new[] { "10:00 100", "9:00 50" }, new[] { 1000, 855d })]
        [InlineData(Contest.Format.Raw, Contest.LandingFormat.Normalized, new[] { "10:00 50", "9:30 30", "10:30 50" }, new[] { 650, 600, 620d })]
        public void EachLandingFormatScoresAGroupAsTheRulesSay(Contest.Format format, Contest.LandingFormat landing, string[] flights, double[] scores)
        {
            string[] names = { "Abel", "Boyd", "Cobb" };
            // The contest's group size equals the number of flights, so all pilots fly in one
            // group.
            ESLScoreForm main = Window.StartWithContest(format, landing, flights.Length, Pilots(names.Take(flights.Length).ToArray()));
            com.ZenleTo.ESLScore.Properties.Settings.Default.DefaultTaskMinutes = 10;
            if (format == Contest.Format.Raw)
                Window.Click(main, "startOpenWinchRoundToolStripMenuItem");
            else
                Generate(main, 1);
            if (format == Contest.Format.Raw)
                Assert.Equal(" 0, 1, 2", Seats(main, 1));
            Enter(main, flights.Select((f, i) => names[i] + " " + f).ToArray());

            // In Raw, 600+50 = 650, 570+30 = 600 and, at 30 seconds over, 600−30+50 = 620.
            // Normalized divides by 650, giving 600/650×1000 = 923.08 and 620/650×1000 = 953.85.
            // Bonus scales flight time alone by 600 and adds the landing: 1000+50, 950+30 and
            // 950+50.
            Assert.Equal(scores, flights.Select((f, i) => Score(main, names[i])));
            // A single complete group scores the whole round.
            Assert.Equal("Scored", Round(main, 1)["RoundStatus"]);
            main.Close();
        }

        // Raw rounds of 600/400/500 for Fish and Gish, 540 each for Hume; ties share a place.
        [Theory]
        [InlineData(0, 0, 3, 1500, 2, 1)]
        [InlineData(3, 0, 3, 1100, 1, 3)]
        [InlineData(3, 0, 2, 1000, 2, 1)]
        [InlineData(2, 3, 3, 600, 1, 3)]
        public void DropRoundsDropTheLowestRoundsAndTiesSharePlaces(int firstDrop, int secondDrop, int asOfRound, double fishTotal, int fishPlace, int humePlace)
        {
            // A group size of 8 puts all three pilots in one open-winch group per round.
            ESLScoreForm main = Window.StartWithContest(Contest.Format.Raw, Contest.LandingFormat.Normalized, 8, Pilots("Fish", "Gish", "Hume"));
            foreach (string time in new[] { "10:00", "6:40", "8:20" })
            {
                Window.Click(main, "startOpenWinchRoundToolStripMenuItem");
                // Fish and Gish fly the same times, 600, 400 and 500 seconds, so they always tie.
                // Hume flies 540 each round.
                Enter(main, "Fish " + time + " 0", "Gish " + time + " 0", "Hume 9:00 0");
            }
            main.currentContest.FirstDropRound = firstDrop;
            main.currentContest.SecondDropRound = secondDrop;
            // Showing round 1 first makes the spinner's value change, so the standings are
            // recomputed even when `asOfRound` is the round already shown.
            foreach (int round in new[] { 1, asOfRound })
                Window.Get<NumericUpDown>(main, "roundUpDown").Value = round;

            var standings = Window.Get<DataGridView>(main, "pilotStandingsDataGridView").Rows.Cast<DataGridViewRow>().Select(r => (StandingsSummary)r.DataBoundItem);
            Assert.Equal(fishTotal, standings.First(s => s.ShortName.StartsWith("Fish,")).SumOfNormalizedScore, 2);
            // The standings' scoring details are read as of `asOfRound`.
            var places = (List<ScoringDetail>)typeof(ESLScoreForm).Assembly.GetType("com.ZenleTo.ESLScore.Standings").GetMethod("getScoringDetails")
                .Invoke(null, new object[] { main.currentContest, asOfRound, 8, true, false, false });
            var place = places.Where(d => d.RoundNumber == asOfRound).ToDictionary(d => d.ShortName.Split(',')[0], d => d.Place);
            // For (0,0,3), Hume's 1620 beats 1500, putting Fish and Gish 2nd. For (3,0,3), one
            // drop gives Fish 1100 against 1080. For (3,0,2), the drop has not begun, so 1000
            // trails 1080. For (2,3,3), two drops leave 600 against 540.
            Assert.Equal((fishPlace, fishPlace, humePlace), (place["Fish"], place["Gish"], place["Hume"]));
            main.Close();
        }

        [Fact]
        public void ContextMenuRemovesAScoreAndMovesFlightsToOtherOrNewGroups()
        {
            // Six pilots in groups of three make groups A and B of three each.
            ESLScoreForm main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Normalized, 3, Pilots("Ivey", "Jory", "Kirk", "Lomb", "Mraz", "Nunn"));
            Generate(main, 1);
            string[] groupA = Group(main, 1, "A");
            Enter(main, groupA.Select(n => n + " 10:00 0").ToArray());
            Assert.Equal("Scored", Status(Flight(main, groupA[0])));

            Pick(main, groupA[0], "Remove flight score");
            // Removing one score sends that flight back to Ready. Group A is no longer complete,
            // so its other flights drop to Flown and the round stays Ready.
            Assert.Equal(("Ready", "Flown", "Ready"), (Status(Flight(main, groupA[0])), Status(Flight(main, groupA[1])), (string)Round(main, 1)["RoundStatus"]));
            // Three pilots of B plus the cleared flight need times, and both groups need scores.
            Assert.Equal("6 pilots in 2 groups/4 pilots needing times/2 groups needing scores", RoundStatus(main));

            Pick(main, groupA[0], "Move to B", Say(DialogResult.Yes));
            // Both groups' winches are renumbered from 1; group A's two remaining flights are all in, so it is scored again.
            Assert.Equal(("B", "Scored"), ((string)Flight(main, groupA[0])["GroupCode"], Status(Flight(main, groupA[1]))));
            // A keeps two flights at winches 1 and 2, and B gains a fourth at winch 4.
            Assert.Equal("A1,A2,B1,B2,B3,B4", Seats(main, 1));

            // A new group C holds the moved flight alone at winch 1.
            Pick(main, groupA[1], "Create group C", Say(DialogResult.Yes));
            Assert.Equal(("C", 1), ((string)Flight(main, groupA[1])["GroupCode"], (int)Flight(main, groupA[1])["WinchNumber"]));
            Assert.Equal("6 pilots in 3 groups", RoundStatus(main).Split('/')[0]);
            main.Close();
        }

        [Fact]
        public void ContextMenuRemovesAFlightAndGivesAReflightGroupsDroneFlightToAPilot()
        {
            ESLScoreForm main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Normalized, 3, Pilots("Oste", "Pahl", "Rusk", "Sand"));
            Generate(main, 1);
            // Two confirmations are answered; afterwards the flight is gone from round 1 and the
            // pilot is marked dropped.
            Pick(main, "Oste", "Remove from round", Say(DialogResult.Yes), Say(DialogResult.Yes));
            Assert.DoesNotContain("Oste", Flights(main, 1).Select(Name));
            Assert.True(main.pilotTableAdapter.GetData().First(p => p.LastName == "Oste").StatusDropped);

            Pick(main, "Pahl", "Create reflight group", Say(DialogResult.Yes));
            // Pahl flies again in new group C, the other places taken by drone placeholders.
            Assert.Equal(new[] { "C1<Pilot", "C2<Pilot", "C3Pahl" }, Flights(main, 1).Where(f => (string)f["GroupCode"] == "C").Select(f => "C" + f["WinchNumber"] + Name(f)));

            string[] offered = null;
            // Picks the first drone row, and in the dialog selects the first offered pilot and
            // confirms.
            Pick(main, "<Pilot", "Assign to actual pilot", f =>
            {
                ListBox pilots = Window.Get<ListBox>(f, "pilotListBox");
                offered = pilots.Items.Cast<ESLScoreDB.PilotRow>().Select(p => p.ShortName).ToArray();
                pilots.SelectedIndex = 0;
                Ok(f);
            });
            // Only pilots without a flight in the round are offered.
            Assert.Equal(new[] { "Oste, Pilot0" }, offered);
            // The chosen pilot takes over the drone's flight in group C.
            Assert.Equal("C", Flight(main, "Oste")["GroupCode"]);
            // One of the two drone placeholders in group C remains.
            Assert.Single(Flights(main, 1), f => f["ShortName"].ToString() == "<Pilot, Drone>");
            main.Close();
        }
    }
}
