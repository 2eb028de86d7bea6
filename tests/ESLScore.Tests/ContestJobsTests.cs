/*
 * Drives the main window's contest, pilot, standings, test-menu, tools and help jobs the way a
 * user would, then checks what was saved to disk, the table adapters and the grids. Tests that
 * open dialogs wrap the job in Answer, which polls for modal forms on a UI timer and answers them
 * in the order given, so a job runs unchanged while its dialogs are handled. Grid helpers find
 * rows by pilot last name or AMA number. Master pilots that a test creates are registered with
 * Forget, and Dispose deletes them. FileExitEndsTheProgram instead starts the program as its own
 * process and clicks its menus with xdotool.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using com.ZenleTo.ESLScore;
using com.ZenleTo.ESLScore.Properties;
using Xunit;

namespace ESLScore.Tests
{
    /// <summary>Contest, pilot, standings, test-menu, tools and help jobs of the main window, run through its menus and grids.</summary>
    public class ContestJobsTests : IDisposable
    {
        /// <summary>
        /// Actions that Dispose runs in the order they were added; Forget adds one for each master
        /// pilot a test creates or expects to create.
        /// </summary>
        readonly List<Action> cleanUp = new List<Action>();

        /// <summary>Master pilots made by the test leave the shared master list; windows left open are closed.</summary>
        public void Dispose()
        {
            cleanUp.ForEach(a => a());
            // The list is copied before any form is closed, because closing a form removes it from
            // Application.OpenForms while the loop would still be going through it.
            Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.Close());
        }

        // ---- dialogs: each job runs as clicked; the dialogs it opens are answered in turn once they show.

        static void Answer(Action job, params (string dialog, Action<Form> act)[] answers)
        {
            // next is the index of the answer to give next. idle counts the ticks since the last
            // answer on which the top dialog was not the expected one; ticks with no modal form
            // showing are not counted.
            int next = 0, idle = 0;
            Exception error = null;
            // Forms whose answer is still running. An answer can open a nested modal dialog, such
            // as OK bringing up a refusal box. The form underneath must not be answered again
            // while its act is blocked waiting for that box.
            var running = new HashSet<Form>();
            // A WinForms timer ticks on the UI thread. It still fires while a modal dialog pumps
            // its own message loop, so it can see the dialogs that job() opens before job returns.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The last visible modal form in OpenForms is taken to be the one on top, meaning
                // the one the user would be answering.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (top == null || running.Contains(top))
                    return;
                if (next < answers.Length && top.GetType().Name == answers[next].dialog)
                {
                    Action<Form> act = answers[next++].act;
                    running.Add(top);
                    idle = 0;
                    // The act is posted rather than run inside the tick. That way the tick returns
                    // at once, and the act runs inside the dialog's own message loop, where it can
                    // press buttons that close the dialog or open further ones.
                    top.BeginInvoke((Action)(() =>
                    {
                        try { act(top); }
                        catch (Exception x) { error = error ?? x; top.Close(); }
                        // Once a nested dialog has closed, the outer form becomes answerable
                        // again. In NewContestRefusesAnInvalidValue, the settings form is answered
                        // with OK, the refusal box is answered while that act is still blocked,
                        // and then the settings form is answered a second time with Cancel.
                        running.Remove(top);
                    }));
                }
                else if (++idle > 30)
                {
                    error = error ?? new Exception("Unexpected dialog '" + top.Text + "' " + Text(top));
                    top.Close();
                }
            };
            timer.Start();
            // DoEvents lets any answer that is still posted run before the timer is disposed.
            try { job(); Application.DoEvents(); }
            finally { timer.Dispose(); }
            if (error != null) throw error;
            // Every answer given must have been used. A dialog that never showed fails here, even
            // when no error was raised.
            Assert.Equal(answers.Length, next);
        }

        /// <summary>
        /// Pairs an answer with the dialog's type name, which Answer compares against the top
        /// form's type, and casts the form so the act can use its typed members.
        /// </summary>
        static (string, Action<Form>) On<T>(Action<T> act) where T : Form => (typeof(T).Name, f => act((T)f));

        /// <summary>A message box saying <paramref name="says"/>, answered with the button <paramref name="button"/>.</summary>
        static (string, Action<Form>) Box(string says, string button = "OK") => ("MessageBoxForm", f => { Assert.Contains(says, Text(f)); Press(f, button); });

        /// <summary>
        /// Reads the message text from the box form's private msgbox_text field. On a form without
        /// that field it returns null, so Box's Assert.Contains would fail.
        /// </summary>
        static string Text(Form box) => box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) as string;

        /// <summary>
        /// Button captions are compared with the mnemonic ampersands removed, so "&amp;OK" matches
        /// "OK". Only the direct children of the control are searched, and First throws when no
        /// button matches.
        /// </summary>
        static void Press(Control f, string button) => f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();

        /// <summary>
        /// fieldValues alternates control name and value, so an odd count would run past the end of
        /// the array.
        /// </summary>
        static void Set(Form f, params object[] fieldValues)
        {
            for (int i = 0; i < fieldValues.Length; i += 2)
            {
                object c = Window.Get<object>(f, (string)fieldValues[i]), v = fieldValues[i + 1];
                // The checks are tried in order, and the kind of value picks the property for a
                // ComboBox. An int sets SelectedIndex: for example, "formatComboBox", 1 selects
                // its second item. A string such as "channelComboBox", "10" falls through to Text.
                if (c is NumericUpDown n) n.Value = Convert.ToDecimal(v);
                else if (c is ComboBox cb && v is int index) cb.SelectedIndex = index;
                else if (c is TrackBar t) t.Value = (int)v;
                else if (c is CheckBox x) x.Checked = (bool)v;
                else ((Control)c).Text = (string)v;
            }
        }

        // ---- grids

        static DataGridView Standings(ESLScoreForm main) => Window.Get<DataGridView>(main, "pilotStandingsDataGridView");

        /// <summary>
        /// Reads the contest's pilot table afresh. First throws when no pilot has that last name,
        /// and when several share it the first one is used.
        /// </summary>
        static int PilotId(ESLScoreForm main, string last) => main.pilotTableAdapter.GetData().First(p => p.LastName == last).PilotID;

        /// <summary>Right-clicks the pilot's standings row, as the user does to open its context menu.</summary>
        static DataGridViewRow RightClick(ESLScoreForm main, string last)
        {
            DataGridView grid = Standings(main);
            // The row is matched by pilot ID rather than by display text, so renamed or re-sorted
            // rows are still found.
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (int)r.Cells["PilotID"].Value == PilotId(main, last));
            // Clicking 5 pixels inside the ShortName cell's shown rectangle gives the handler a
            // point that lies on that row.
            var cell = grid.GetCellDisplayRectangle(grid.Columns["ShortName"].Index, row.Index, false);
            Window.Run(main, "pilotStandingsDataGridView_MouseUp", grid, new MouseEventArgs(MouseButtons.Right, 1, cell.X + 5, cell.Y + 5, 0));
            // The menu the handler opened is closed so it does not stay showing; its items keep
            // whatever state the handler gave them for this row, and the tests read them
            // afterwards.
            Window.Get<ContextMenuStrip>(main, "pilotStandingsDataGridViewContextMenuStrip").Close();
            return row;
        }

        /// <summary>Times the pilot's flight in the open-winch round (task 10:00) and scores the round.</summary>
        static void Fly(ESLScoreForm main, int round, string last, int minutes, int landing)
        {
            // Picks the pilot's flight from that round's flights by pilot ID.
            var flight = main.flightsByRoundTableAdapter.GetData(round).First(f => (int)f["PilotId"] == PilotId(main, last));
            // Sets the flight to Flown with the given minutes, zero seconds and the landing
            // points, then scores the round so standings reflect it.
            main.flightsByRoundTableAdapter.UpdateFlightStatusTimeAndLanding("Flown", minutes, 0, landing, flight.FlightID);
            main.scoreRoundIfPossible(" ", round);
        }

        static ESLScoreForm RawContestWithRound(params string[] pilots)
        {
            // The pilots get class 0 and channels from their order: the first gets "10", the
            // second "20", the third "30".
            ESLScoreForm main = Window.StartWithContest(Contest.Format.Raw, Contest.LandingFormat.Normalized, 10, pilots.Select((p, i) => (p, 0, (10 * i + 10).ToString())).ToArray());
            // Starts round 1, which the Fly calls and round-1 checks rely on.
            Window.Click(main, "startOpenWinchRoundToolStripMenuItem");
            return main;
        }

        // ---- File and Contest menus

        static readonly object[] newContest = { "nameTextBox", "New Job", "descriptionTextBox", "Fun fly", "formatComboBox", 1, "landingComboBox", 2,
            "cDeltaMaxUpDown", 40, "groupSizeUpDown", 5, "startingGroupTextBox", "c", "minLandingUpDown", 10, "maxLandingUpDown", 90,
            "firstDropUpDown", 3, "secondDropUpDown", 6, "clubTextBox", "Hill Club", "cdTextBox", "Ann CD", "onlineEntryCheckBox", true };

        [Fact]
        public void NewContestIsSavedInTheDefaultFolderAndShown()
        {
            string dir = Window.NewFolder();
            ESLScoreForm main = Window.Start();
            Answer(() => Window.Click(main, "newContestToolStripMenuItem"), On<ContestSettingsForm>(f => { Set(f, newContest); Press(f, "OK"); }));
            Contest c = new Contest(Path.Combine(dir, "New Job.ESLScore"));
            // The newContest values come back from the saved file. Format index 1 is saved as MOM,
            // landing index 2 as CDelta, and the starting group typed as "c" is saved as "C". The
            // file is found in the folder made by Window.NewFolder, named after the contest with
            // ".ESLScore" appended.
            Assert.Equal(("Fun fly", Contest.Format.MOM, Contest.LandingFormat.CDelta, 40, 5, "C"), (c.description, c.contestFormat, c.landingFormat, c.cDeltaMax, c.maxGroupSize, c.startingGroup));
            Assert.Equal((10, 90, 3, 6, "Hill Club", "Ann CD", true), (c.minLanding, c.maxLanding, c.FirstDropRound, c.SecondDropRound, c.ClubName, c.CDName, c.OnlineEntryAllowed));
            Assert.Equal(("New Job", "Fun fly"), (Window.Get<Label>(main, "contestName").Text, Window.Get<Label>(main, "contestDescription").Text));
        }

        [Theory]
        [InlineData("must not be blank", "nameTextBox", " ")]
        [InlineData("file name", "nameTextBox", "a/b")]
        [InlineData("starting group", "startingGroupTextBox", "-")]
        [InlineData("minimum landing", "minLandingUpDown", 100, "maxLandingUpDown", 50)]
        [InlineData("C-Delta max", "landingComboBox", 2, "cDeltaMaxUpDown", 0)]
        [InlineData("second drop", "firstDropUpDown", 0, "secondDropUpDown", 2)]
        public void NewContestRefusesAnInvalidValue(string message, params object[] fieldValues)
        {
            string dir = Window.NewFolder();
            ESLScoreForm main = Window.Start();
            // Each case first fills in the valid newContest values and then overrides only the
            // pairs it is testing; for example, min landing 100 and max landing 50. The refusal
            // box shows while OK's act is running, and the same settings form is then answered
            // with Cancel.
            Answer(() => Window.Click(main, "newContestToolStripMenuItem"),
                On<ContestSettingsForm>(f => { Set(f, newContest); Set(f, fieldValues); Press(f, "OK"); }),
                Box(message),
                On<ContestSettingsForm>(f => Press(f, "Cancel")));
            // A refused contest leaves no file behind and no contest open.
            Assert.Empty(Directory.GetFiles(dir));
            Assert.Null(main.currentContest);
        }

        [Fact]
        public void NewContestSavesADigitTypedOverTheSelectedNumber()
        {
            string dir = Window.NewFolder();
            ESLScoreForm main = Window.Start();
            Answer(() => Window.Click(main, "newContestToolStripMenuItem"), On<ContestSettingsForm>(f =>
            {
                Set(f, "nameTextBox", "Typed Job");
                // Checks that the number box's Value follows text typed over a selection, rather
                // than keeping the number that was selected.
                NumericUpDown box = Window.Get<NumericUpDown>(f, "firstDropUpDown");
                box.Focus();
                // The whole current text is selected, so the typed digit replaces it the way a
                // user's key would.
                box.Select(0, box.Text.Length);
                // the key press as the window system hands it to the focused text box
                Window.Run(box.Controls.OfType<TextBox>().Single(), "WndProc", Message.Create(IntPtr.Zero, 0x0102, (IntPtr)'3', IntPtr.Zero));
                Press(f, "OK");
            }));
            // FirstDropRound reads 3 only if the typed digit, not the previous number, reached
            // Value before OK saved the contest.
            Assert.Equal(3, new Contest(Path.Combine(dir, "Typed Job.ESLScore")).FirstDropRound);
        }

        [Fact]
        public void OpenContestShowsTheChosenFileAndRemembersItsFolder()
        {
            string dir = Window.NewFolder();
            string file = new Contest(dir, "Opened Job", DateTime.Today, "Evening", Contest.Format.Raw, 6, Contest.LandingFormat.Bonus, "A", 100, 0, 100, false, "C", "D").getFullyQualifiedName();
            Settings.Default.DefaultFileDirectory = Path.GetTempPath();
            ESLScoreForm main = Window.Start();
            Answer(() => Window.Click(main, "openContestToolStripMenuItem"), ("DialogForm", f =>
            {
                // The file name is typed into the dialog's first combo box with empty text, as a
                // full path.
                f.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = file;
                Press(f, "Open");
            }));
            Assert.Equal(("Opened Job", "Evening"), (main.currentContest.getName(), Window.Get<Label>(main, "contestDescription").Text));
            Assert.Equal(dir, Settings.Default.DefaultFileDirectory);
        }

        [Fact]
        public void ChangeContestInfoIsSavedAndShown()
        {
            ESLScoreForm main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Bonus, 4, ("Ames", 0, "10"));
            Answer(() => Window.Click(main, "changeContestInfoToolStripMenuItem"),
                On<ContestSettingsForm>(f => { Set(f, "descriptionTextBox", "Rained out", "firstDropUpDown", 4, "cdTextBox", "Bo"); Press(f, "OK"); }));
            Contest saved = new Contest(main.currentContest.getFullyQualifiedName());
            Assert.Equal(("Rained out", 4, "Bo"), (saved.description, saved.FirstDropRound, saved.CDName));
            Assert.Equal("Rained out", Window.Get<Label>(main, "contestDescription").Text);
        }

        [Fact]
        public void AddRemovePilotsEntersANewPilotInTheMasterListAndTheContestAndRemovesOne()
        {
            ESLScoreForm main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Bonus, 4, ("Ames", 0, "10"), ("Bell", 1, "20"));
            string ama = "N" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Answer(() => Window.Click(main, "addRemovePilotsToolStripMenuItem"),
                On<EditPilotListForm>(f =>
                {
                    // New Pilot opens its form modally inside this act; Answer fills that form in
                    // as the second answer before the act goes on.
                    Press(f, "New Pilot ...");
                    // a double click on either list's column header moves no pilot
                    foreach (string list in new[] { "pilotDataGridView", "contestPilotDataGridView" })
                        Window.Run(f, list + "_CellDoubleClick", Window.Get<DataGridView>(f, list), new DataGridViewCellEventArgs(0, -1));
                    DataGridView contest = Window.Get<DataGridView>(f, "contestPilotDataGridView");
                    // The row with contest AMA number T0 is removed by the double click. The
                    // assertions show that this is Ames, leaving Bell and the new Cole.
                    contest.CurrentCell = contest.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["ContestAMANumber"].Value == "T0").Cells["ContestShortName"];
                    Window.Run(f, "contestPilotDataGridView_CellDoubleClick", contest, new DataGridViewCellEventArgs(0, contest.CurrentRow.Index));
                    Press(f, "Done");
                }),
                On<NewPilotForm>(f => { Set(f, "firstNameTextBox", "Cy", "lastNameTextBox", "Cole", "amaTextBox", ama, "classComboBox", 2); Press(f, "OK"); }));
            Assert.NotNull(main.ESLMasterTableAdapter.GetPilotIDByAMANumber(Forget(main, ama)));
            Assert.Equal(new[] { "Bell", "Cole" }, main.pilotTableAdapter.GetData().Select(p => p.LastName).OrderBy(n => n));
            Assert.Equal(2, Standings(main).Rows.Count);
        }

        // ---- Pilots tab: the master list

        string Forget(ESLScoreForm main, string ama)
        {
            // The pilot ID is looked up only at cleanup time, so a number whose pilot is added
            // later, for example through the UI, is also removed. When no pilot has the number, -1
            // is passed.
            cleanUp.Add(() => main.ESLMasterTableAdapter.DeleteByPilotID(Convert.ToInt32(main.ESLMasterTableAdapter.GetPilotIDByAMANumber(ama) ?? -1)));
            return ama;
        }

        string MasterPilot(ESLScoreForm main, string last, int flightClass)
        {
            // The AMA number is "M" and 8 hex digits, so tests sharing the master list never share
            // a pilot.
            string ama = "M" + Guid.NewGuid().ToString("N").Substring(0, 8);
            DataTable master = new ESLMasterDataSet().Pilot;
            DataRow r = master.NewRow();
            // PilotID -1 only fills the column before the insert; Update then writes the row,
            // which is in the Added state.
            foreach (var (col, v) in new (string, object)[] { ("PilotID", -1), ("LastName", last), ("FirstName", "Mo"), ("AMANumber", ama), ("FlightClass", flightClass), ("Channel", "2.4G"), ("ShortName", last + ", Mo"), ("AvgContestScore", 0d) })
                r[col] = v;
            master.Rows.Add(r);
            main.ESLMasterTableAdapter.Update(r);
            return Forget(main, ama);
        }

        /// <summary>The master pilot's row on the Pilots tab, opened as the user opens it.</summary>
        static DataGridViewRow MasterRow(ESLScoreForm main, string ama)
        {
            TabControl tabs = Window.Get<TabControl>(main, "tabControl1");
            // The Pilots tab is selected before its grid is read, as the user opens it.
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(t => t.Text == "Pilots");
            DataGridView grid = Window.Get<DataGridView>(main, "masterPilotDataGridView");
            return grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["AMANumber"].Value == ama);
        }

        /// <summary>Changes cells of the master pilot's row, then leaves the row as the user does.</summary>
        static DataGridView EditMasterPilot(ESLScoreForm main, string ama, params (string column, string value)[] edits)
        {
            DataGridViewRow row = MasterRow(main, ama);
            DataGridView grid = row.DataGridView;
            foreach (var (column, value) in edits)
            {
                grid.CurrentCell = row.Cells[column];
                if (value == null)
                    grid.CurrentCell.Value = DBNull.Value;
                else
                {
                    // typed, as the user types it
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = value;
                }
            }
            // Moving to another row is what makes the grid validate and save the edited row: row 1
            // if the current row is row 0, otherwise row 0. The grid therefore needs at least two
            // rows.
            grid.CurrentCell = grid.Rows[grid.CurrentRow.Index == 0 ? 1 : 0].Cells["LastName"];
            return grid;
        }

        /// <summary>
        /// The (int) cast throws when no master pilot has the AMA number.
        /// </summary>
        static DataRow Master(ESLScoreForm main, string ama) => main.ESLMasterTableAdapter.GetDataByPilotID((int)main.ESLMasterTableAdapter.GetPilotIDByAMANumber(ama)).Rows[0];

        [Fact]
        public void EditingAMasterPilotSavesItAndReachesTheContestCopy()
        {
            ESLScoreForm main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Bonus, 4, ("Ames", 0, "10"));
            // The new number is registered with Forget before it exists, because after the edit
            // the pilot is found only under it.
            string ama = MasterPilot(main, "Dunn", 1), newAma = Forget(main, ama + "X");
            // A contest copy sharing the master AMA number lets the test check that master edits
            // reach the contest's pilot and its standings row.
            main.pilotTableAdapter.Insert("Mo", "Dunn", "2.4G", false, 1, 0d, ama);
            EditMasterPilot(main, ama, ("FirstName", "Moe"), ("AMANumber", newAma), ("MasterChannel", "50"));
            Assert.Equal(("Moe", "50"), ((string)Master(main, newAma)["FirstName"], (string)Master(main, newAma)["Channel"]));
            Assert.Equal(("Moe", newAma, "50"), main.pilotTableAdapter.GetData().Where(p => p.LastName == "Dunn").Select(p => (p.FirstName, p.AMANumber, p.Channel)).Single());
            Assert.Contains(Standings(main).Rows.Cast<DataGridViewRow>(), r => (string)r.Cells["ShortName"].Value == "Dunn, Moe" && (string)r.Cells["Channel"].Value == "50");
        }

        [Fact]
        public void AClassPickedForAMasterPilotIsSavedAndReachesTheContestCopy()
        {
            ESLScoreForm main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Bonus, 4, ("Ames", 0, "10"));
            string ama = MasterPilot(main, "Dunn", 1);
            main.pilotTableAdapter.Insert("Mo", "Dunn", "2.4G", false, 1, 0d, ama);
            // Picking Expert saves class 2 both in the master list and in the contest copy.
            EditMasterPilot(main, ama, ("FlightClass", "Expert"));
            Assert.Equal((2, 2), ((int)Master(main, ama)["FlightClass"], main.pilotTableAdapter.GetData().Single(p => p.LastName == "Dunn").FlightClass));
        }

        [Theory]
        [InlineData("LastName", "", "Last name must not be blank")]
        [InlineData("FirstName", "", "First name must not be blank")]
        [InlineData("AMANumber", "taken", "is already in use")]
        [InlineData("AMANumber", "", "AMA number must not be blank")]
        [InlineData("FlightClass", null, "Flight Class is required")]
        public void AMasterPilotEditIsRefusedWhenInvalid(string column, string value, string message)
        {
            ESLScoreForm main = Window.Start();
            string ama = MasterPilot(main, "Eddy", 0);
            if (value == "taken")
                value = MasterPilot(main, "Ford", 0);
            DataGridView grid = null;
            // The refusal box shows while the row is being left, so the edit runs inside Answer.
            Answer(() => grid = EditMasterPilot(main, ama, (column, value)), Box(message));
            // The user stays on the row, with the value typed.
            Assert.Equal(value ?? "", Convert.ToString(grid.CurrentRow.Cells[column].Value));
            // The master record keeps all of its original values after the refused edit.
            Assert.Equal(("Eddy", "Mo", ama, 0), ((string)Master(main, ama)["LastName"], (string)Master(main, ama)["FirstName"], (string)Master(main, ama)["AMANumber"], (int)Master(main, ama)["FlightClass"]));
        }

        [Fact]
        public void DeletingAMasterPilotFromItsContextMenuRemovesIt()
        {
            ESLScoreForm main = Window.Start();
            string ama = MasterPilot(main, "Gray", 2);
            DataGridViewRow row = MasterRow(main, ama);
            DataGridView grid = row.DataGridView;
            // The row is scrolled into view first, since GetCellDisplayRectangle gives an empty
            // rectangle for a cell that isn't shown.
            grid.FirstDisplayedScrollingRowIndex = row.Index;
            var cell = grid.GetCellDisplayRectangle(grid.Columns["LastName"].Index, row.Index, false);
            // The right-click handler runs with a point inside the pilot's Last name cell before
            // the context menu's Delete item is clicked.
            Window.Run(main, "masterPilotDataGridView_MouseUp", grid, new MouseEventArgs(MouseButtons.Right, 1, cell.X + 5, cell.Y + 5, 0));
            Window.Click(main, "deletePilotToolStripMenuItem");
            Window.Get<ContextMenuStrip>(main, "masterPilotContextMenuStrip").Close();
            Assert.Null(main.ESLMasterTableAdapter.GetPilotIDByAMANumber(ama));
            Assert.DoesNotContain(grid.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells["AMANumber"].Value == ama);
        }

        // ---- Standings grid

        [Fact]
        public void StandingsAreAsOfTheSelectedRoundAndSortable()
        {
            ESLScoreForm main = RawContestWithRound("Ames", "Bell");
            Fly(main, 1, "Ames", 10, 50);
            Fly(main, 1, "Bell", 9, 0);
            // A second round is started so that the standings can be compared as of round 2 and as
            // of round 1.
            Window.Click(main, "startOpenWinchRoundToolStripMenuItem");
            Fly(main, 2, "Ames", 5, 0);
            Fly(main, 2, "Bell", 10, 100);
            Func<(string, double)> leader = () => ((string)Standings(main).Rows[0].Cells["ShortName"].Value, (double)Standings(main).Rows[0].Cells["SumOfNormalizedScore"].Value);
            Assert.Equal(("Bell, Pilot1", 1240d), leader());
            // Setting the round box to 1 shows the standings as they stood after round 1.
            Window.Get<NumericUpDown>(main, "roundUpDown").Value = 1;
            Assert.Equal(("Ames, Pilot0", 650d), leader());
            // An ascending sort puts the lowest total in row 0, so Bell leads here.
            Standings(main).Sort(Standings(main).Columns["SumOfNormalizedScore"], System.ComponentModel.ListSortDirection.Ascending);
            Assert.Equal(("Bell, Pilot1", 540d), leader());
        }

        [Fact]
        public void DroppingAPilotFliesHisReadyFlightsAndUndroppingRestoresHim()
        {
            ESLScoreForm main = RawContestWithRound("Ames", "Bell");
            Fly(main, 1, "Bell", 9, 0);
            RightClick(main, "Ames");
            Assert.Equal("Drop pilot", Window.Get<ToolStripItem>(main, "pilotStandingsDataGridViewStatusToggle").Text);
            // Ames still has a Ready flight in round 1; after the drop, every round-1 flight is
            // Scored.
            Window.Click(main, "pilotStandingsDataGridViewStatusToggle");
            Assert.True(main.pilotTableAdapter.GetData().First(p => p.LastName == "Ames").StatusDropped);
            Assert.All(main.flightsByRoundTableAdapter.GetData(1), f => Assert.Equal("Scored", f["FlightStatus"]));
            RightClick(main, "Ames");
            Assert.Equal("Un-drop pilot", Window.Get<ToolStripItem>(main, "pilotStandingsDataGridViewStatusToggle").Text);
            Window.Click(main, "pilotStandingsDataGridViewStatusToggle");
            Assert.False(main.pilotTableAdapter.GetData().First(p => p.LastName == "Ames").StatusDropped);
        }

        [Fact]
        public void ChangingAChannelToOneInUseShowsTheConflict()
        {
            // Ames, Bell and Cobb start on channels 10, 20 and 2.4G, so no channel is shared.
            ESLScoreForm main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Bonus, 4, ("Ames", 0, "10"), ("Bell", 1, "20"), ("Cobb", 2, "2.4G"));
            RightClick(main, "Ames");
            Assert.False(main.channelHasConflict("10"));
            RightClick(main, "Bell");
            Window.Click(main, "pilotStandingsDataGridViewChangeChannel");
            // The channel dialog is found among the open forms once Click has returned, without
            // going through Answer.
            ChangePilotChannel dialog = Application.OpenForms.OfType<ChangePilotChannel>().Single();
            Set(dialog, "channelComboBox", "10");
            Press(dialog, "OK");
            Assert.Equal("10", main.pilotTableAdapter.GetData().First(p => p.LastName == "Bell").Channel);
            Assert.True(main.channelHasConflict("10"));
            // Refresh repaints the grid so its cell styles are set before the back color is read.
            Standings(main).Refresh();
            Assert.Equal(System.Drawing.Color.Black, Standings(main).Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["ShortName"].Value == "Ames, Pilot0").Cells["Channel"].Style.BackColor);
        }

        [Fact]
        public void APilotIsAddedToTheCurrentRound()
        {
            ESLScoreForm main = RawContestWithRound("Ames", "Bell");
            // Cobb joins the contest after round 1 has started, so he has no flight in it yet.
            main.pilotTableAdapter.Insert("Cy", "Cobb", "30", false, 0, 0d, "T9");
            main.refreshPilotStandingsView(true);
            RightClick(main, "Bell");
            // Bell already flies in round 1, so his menu offers no item for adding him.
            Assert.DoesNotContain(Window.Get<ContextMenuStrip>(main, "pilotStandingsDataGridViewContextMenuStrip").Items.Cast<ToolStripItem>(), i => i.Text.StartsWith("Add pilot"));
            RightClick(main, "Cobb");
            Window.Get<ContextMenuStrip>(main, "pilotStandingsDataGridViewContextMenuStrip").Items.Cast<ToolStripItem>().Single(i => i.Text == "Add pilot to Round # 1").PerformClick();
            Assert.Equal("Ready", main.flightsByRoundTableAdapter.GetData(1).Single(f => (int)f["PilotId"] == PilotId(main, "Cobb"))["FlightStatus"]);
        }

        [Fact]
        public void APilotWithoutScoreIsRemovedAndOneWithAScoreIsNot()
        {
            ESLScoreForm main = RawContestWithRound("Ames", "Bell");
            Fly(main, 1, "Ames", 10, 0);
            Fly(main, 1, "Bell", 9, 0);
            main.pilotTableAdapter.Insert("Cy", "Cobb", "30", false, 0, 0d, "T9");
            main.refreshPilotStandingsView(true);
            RightClick(main, "Bell");
            // Bell has a flight time in the round, so Remove is disabled for him.
            Assert.False(Window.Get<ToolStripItem>(main, "removePilotFromContestToolStripMenuItem").Enabled);
            RightClick(main, "Cobb");
            // Cobb has no flight time yet; the Yes answer to his confirmation box removes him.
            Answer(() => Window.Click(main, "removePilotFromContestToolStripMenuItem"), Box("Remove Cobb", "Yes"));
            Assert.Equal(new[] { "Ames", "Bell" }, main.pilotTableAdapter.GetData().Select(p => p.LastName).OrderBy(n => n));
            Assert.Equal(2, Standings(main).Rows.Count);
        }

        [Fact]
        public void RenamingAPilotRenamesHimInTheStandings()
        {
            ESLScoreForm main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Bonus, 4, ("Ames", 0, "10"));
            RightClick(main, "Ames");
            Answer(() => Window.Click(main, "renamePilotToolStripMenuItem"), On<RenamePilotForm>(f => { Set(f, "firstNameTextBox", "Al", "lastNameTextBox", "Amis"); Press(f, "OK"); }));
            Assert.Equal(("Al", "Amis"), main.pilotTableAdapter.GetData().Select(p => (p.FirstName, p.LastName)).Single());
            Assert.Equal("Amis, Al", Standings(main).Rows[0].Cells["ShortName"].Value);
        }

        // ---- Test menu, Tools tab, Help, Exit

        [Fact]
        public void AddRandomPilotsEntersTheChosenNumberOfMasterPilots()
        {
            ESLScoreForm main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Bonus, 4, ("Ames", 0, "10"));
            // Master pilots of classes 0 and 1 are added, so the random picks can find one pilot
            // of each class.
            MasterPilot(main, "Hale", 0);
            MasterPilot(main, "Hale", 1);
            Answer(() => Window.Click(main, "addRandomPilotsToolStripMenuItem"), On<AddRandomPilotsForm>(f => { Set(f, "novicesTrackBar", 1, "sportsmenTrackBar", 1); Press(f, "OK"); }));
            // Ames (class 0) plus the two pilots picked give classes 0, 0 and 1.
            Assert.Equal(new[] { 0, 0, 1 }, main.pilotTableAdapter.GetData().Select(p => (int)p["FlightClass"]).OrderBy(c => c));
            Assert.Equal(3, Standings(main).Rows.Count);
        }

        [Fact]
        public void AddRandomScoresTimesEveryFlightOfTheShownRoundAndScoresIt()
        {
            ESLScoreForm main = RawContestWithRound("Ames", "Bell", "Cobb");
            Window.Click(main, "addRandomScoresToolStripMenuItem");
            var flights = main.flightsByRoundTableAdapter.GetData(1);
            Assert.All(flights, f =>
            {
                Assert.Equal("Scored", f["FlightStatus"]);
                // Each flight time lies between 480 and 604 seconds, that is from 8:00 to 10:04.
                Assert.InRange((int)f["FlightMinutes"] * 60 + (int)f["FlightSeconds"], 480, 604);
                Assert.Equal((int)f["RawFlightScore"] + (int)f["LandingScore"], (double)f["NormalizedScore"]);
            });
            // After one round, the leader's total equals the highest normalized flight score.
            Assert.Equal(flights.Max(f => (double)f["NormalizedScore"]), (double)Standings(main).Rows[0].Cells["SumOfNormalizedScore"].Value);
        }

        [Fact]
        public void ToolsTabShowsAndOpensTheFoldersAndSavesTheGroupGenerationIterations()
        {
            string dir = Window.NewFolder();
            ESLScoreForm main = Window.Start();
            TabControl tabs = Window.Get<TabControl>(main, "tabControl1");
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(t => t.Text == "Tools");
            Assert.Equal(dir, Window.Get<Label>(main, "contestLocation").Text);
            Assert.EndsWith("ESLMaster.mdb", Window.Get<Label>(main, "masterLocation").Text);
            Assert.Equal(Path.GetDirectoryName(typeof(ESLScoreForm).Assembly.Location), Window.Get<Label>(main, "programLocation").Text);
            Assert.Equal(Settings.Default.DistributedGroupMaxIterations, (int)Window.Get<NumericUpDown>(main, "distributedGroupMaxIterationsUpDown").Value);
            int iterations = Settings.Default.DistributedGroupMaxIterations;
            Window.Get<NumericUpDown>(main, "distributedGroupMaxIterationsUpDown").Value = iterations + 1;
            // Reload reads the settings back from storage, which shows the new iteration count was
            // saved and not only held in memory.
            Settings.Default.Reload();
            Assert.Equal(iterations + 1, Settings.Default.DistributedGroupMaxIterations);
            // The original count is restored so that later runs start from it.
            Window.Get<NumericUpDown>(main, "distributedGroupMaxIterationsUpDown").Value = iterations;
            // The folders go to the desktop's file manager.
            Window.Click(main, "browseMaster");
            Window.Click(main, "browseContest");
        }

        [Fact]
        public void HelpItemsHandTheirTargetsOnAndAboutShowsTheVersion()
        {
            ESLScoreForm main = Window.Start();
            // Only About shows a box. A dialog from either of the other two items would count as
            // unexpected and fail the test.
            Answer(() => { Window.Click(main, "supportWebsiteToolStripMenuItem"); Window.Click(main, "checkForNewVersionToolStripMenuItem"); Window.Click(main, "aboutToolStripMenuItem"); },
                Box("Version 2.08"));
            // Mono hands the user guide to its help viewer and says so when none is installed.
            Answer(() => Window.Click(main, "userGuideToolStripMenuItem"), Box("ESLScore.chm"));
        }

        [Fact]
        public void FileExitEndsTheProgram()
        {
            // A random name makes the window search below match only this program's window.
            string name = "Exit" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string file = new Contest(Window.NewFolder(), name, DateTime.Today, "", Contest.Format.MOM, 6, Contest.LandingFormat.Bonus, "A", 100, 0, 100, false, "", "").getFullyQualifiedName();
            // The program runs as its own process under mono, opening the contest file. Its window
            // title is then the contest name.
            Process program = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(ESLScoreForm).Assembly.Location + "\" \"" + file + "\"") { UseShellExecute = false });
            try
            {
                string window = "";
                // Polls every 500 ms, up to 60 times (about 30 seconds), for a visible top-level
                // window whose title is exactly the name.
                for (int i = 0; i < 60 && window == ""; i++)
                {
                    Thread.Sleep(500);
                    window = Xdotool("search --onlyvisible --maxdepth 1 --name ^" + name + "$");
                }
                // The clicks are at fixed pixel offsets inside the window: first on the File menu,
                // then on Exit.
                Xdotool("mousemove --window " + window + " 30 12 click 1");  // File
                Thread.Sleep(1000);
                Xdotool("mousemove --window " + window + " 62 154 click 1"); // Exit, its last item
                // The program must exit within 10 seconds and return 0.
                Assert.True(program.WaitForExit(10000));
                Assert.Equal(0, program.ExitCode);
            }
            finally
            {
                // The process is killed if it is still running after a failure, so it cannot
                // outlive the test.
                if (!program.HasExited) program.Kill();
            }
        }

        static string Xdotool(string args)
        {
            Process p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true });
            // The whole output is read before WaitForExit, so a full output pipe cannot block the
            // process.
            string output = p.StandardOutput.ReadToEnd().Trim();
            p.WaitForExit();
            // A search can print several window IDs, one per line, and only the first is used.
            return output.Split('\n')[0];
        }
    }
}
