using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using com.ZenleTo.ESLScore;
using com.ZenleTo.ESLScore.ESLScoreDBTableAdapters;
using com.ZenleTo.ESLScore.Properties;
using Xunit;
using Master = com.ZenleTo.ESLScore.ESLMasterDataSetTableAdapters.WebProviderTableAdapter;

namespace ESLScore.Tests
{
    // The contest web site jobs, from the main window against the stand-in site (stubs/ContestSite, built beside the tests) on loopback.
    public class WebTests : IDisposable
    {
        const string TestSite = "Test site ";
        ESLScoreForm main;
        Process site;
        int port;

        public void Dispose()
        {
            if (site != null && !site.HasExited)
                site.Kill();
            if (main == null)
                return;
            // a new row still being edited would be saved as the window closes
            Window.Get<BindingSource>(main, "webProviderBindingSource").CancelEdit();
            main.Close();
            ESLMasterDataSet saved = new ESLMasterDataSet();
            Providers().Fill(saved.WebProvider);
            saved.WebProvider.Where(r => (r.DisplayName ?? "").StartsWith(TestSite)).ToList().ForEach(r => r.Delete());
            Providers().Update(saved.WebProvider);
        }

        // The web providers of the master database, reached as the program reaches them
        static Master Providers()
        {
            Master master = new Master();
            master.Connection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                + Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\ESLScore\\ESLMaster.mdb";
            return master;
        }

        // Starts the site on a free port (or the given one) and waits until it answers
        void StartSite(int onPort = 0)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, onPort);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(WebTests).Assembly.CodeBase).LocalPath), "ContestSite.exe");
            site = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --port " + port) { UseShellExecute = false, RedirectStandardOutput = true });
            site.BeginOutputReadLine();
            WaitFor(() => { try { return Site("/site/state") != null; } catch (WebException) { return false; } });
        }

        string Site(string pathAndQuery) => new WebClient().DownloadString("http://127.0.0.1:" + port + pathAndQuery);
        // Elements of the site's state with this name, at any depth
        IEnumerable<XElement> State(string name) => XDocument.Parse(Site("/site/state")).Descendants().Where(e => e.Name.LocalName == name);
        string Field(XElement e, string name) => e.Elements().Single(c => c.Name.LocalName == name).Value;
        // A table of the last upload (pilotDataTableAsXml, flightDataTableAsXml)
        DataTable Uploaded(string table)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(new StringReader(State(table).Single().Value), XmlReadMode.ReadSchema);
            return ds.Tables[0];
        }

        bool EntryAllowed() => Field(State("SiteInstance").Single(), "OnlineEntryAllowed") == "true";

        static void WaitFor(Func<bool> done, [CallerLineNumber] int line = 0)
        {
            for (DateTime end = DateTime.Now.AddSeconds(20); !done(); Thread.Sleep(50))
            {
                Assert.True(DateTime.Now < end, "timed out waiting at line " + line);
                Application.DoEvents();
            }
        }

        // Runs open, which shows a modal form (a T matching match), and act on it from a timer ticking in its modal loop.
        static void Drive<T>(Action open, Action<T> act, Func<Form, bool> match = null) where T : Form
        {
            Exception error = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && !f.IsDisposed && (match == null || match(f)));
                if (form == null)
                    return;
                timer.Stop();
                try { act(form); } catch (Exception ex) { error = ex; }
                form.Close();
            };
            timer.Start();
            try { open(); } finally { timer.Dispose(); }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        static void Answer(Action open, string caption, DialogResult answer) =>
            Drive<Form>(open, f => f.DialogResult = answer, f => f.GetType().Name == "MessageBoxForm" && f.Text == caption);
        string Message() => Window.Get<StatusStrip>(main, "statusStrip1").Items["Message"].Text;

        // A contest of four pilots with round 1 drawn in two MOM groups of two (Round > Generate MOM groups)
        void StartWithRound()
        {
            main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Normalized, 2,
                ("Web1", 0, "1"), ("Web2", 0, "2"), ("Web3", 0, "3"), ("Web4", 0, "4"));
            GenerateRound();
        }

        // Round > Generate MOM groups: the next round
        void GenerateRound()
        {
            Drive<Form>(() => Window.Run(main, "generateRandomMOMGroupsToolStripMenuItem_Click"), f =>
            {
                Window.Get<NumericUpDown>(f, "numberOfRoundsUpDown").Value = 1;
                Window.Run(f, "okButton_Click");
            }, f => f.GetType().Name == "GenerateMomGroupsForm");
        }

        void SyncMenu(string item) => Window.Run(main, "SyncSplitButton_DropDownItemClicked", Window.Get<ToolStripSplitButton>(main, "SyncSplitButton"),
            new ToolStripItemClickedEventArgs(Window.Get<ToolStripItem>(main, item)));

        // Starts a site with a contest on the contest's day and one on another, adds a provider (Host with the port) and links
        // the open contest through Web sync > Configure: log in, list the contests, link the picked one; waits for the upload.
        List<string> Link(string implName = "ESLLinkProvider1")
        {
            StartSite();
            Site("/site/adduser?login=cd&password=secret");
            Site("/site/addcontest?name=Spring%20ESL&start=2026-05-16&moduleId=7");
            Site("/site/addcontest?name=Other%20day&start=2026-06-20&moduleId=7");
            bool ales = implName == "ALESLinkProvider1";
            DataRow provider = main.ESLMasterDB.WebProvider.Rows.Add(null, 1, implName, TestSite + implName, "localhost:" + port,
                ales ? "/api/ales/contests" : "ContestAPI.aspx", ales ? "/api/ales/createcontest" : "", "", "");
            main.webProviderTableAdapter.Update(provider);
            Settings.Default.ContestSitePasswordSaveOption = false;
            List<string> listed = null;
            Drive<LinkToWebForm>(() => SyncMenu("ConfigureSyncToWebMenuItem"), f =>
            {
                Window.Get<ComboBox>(f, "cbSite").SelectedValue = provider["ProviderId"];
                Window.Get<TextBox>(f, "ContestSiteUserId").Text = "cd";
                Window.Get<TextBox>(f, "ContestSitePassword").Text = "secret";
                Window.Run(f, "ListContests_Click");
                List<DataGridViewRow> rows = Window.Get<DataGridView>(f, "contestGridView").Rows.Cast<DataGridViewRow>().ToList();
                listed = rows.Select(r => ((LinkContest)r.DataBoundItem).Name).ToList();
                // an ALES site creates the contest picked as "Create new contest"
                rows.First(r => ((LinkContest)r.DataBoundItem).ContestId == (ales ? -1 : 1)).Selected = true;
                Window.Run(f, "OkButton_Click");
            });
            WaitFor(() => main.currentContest.remoteContest.ESLScoreInstanceId > 0);
            return listed;
        }

        List<ESLScoreDB.FlightRow> Flights(string group) =>
            Window.Get<FlightTableAdapter>(main, "flightTableAdapter").GetData().Where(f => f.GroupCode == group).ToList();
        // A timer's online score entry for a flight, made on the site
        void EnterOnline(ESLScoreDB.FlightRow flight, int minutes, int seconds, int landing) =>
            Site(string.Format("/site/addflightaudit?instanceId={0}&pilotId={1}&roundNumber={5}&minutes={2}&seconds={3}&landing={4}&userLastName=Timer",
                main.currentContest.remoteContest.ESLScoreInstanceId, flight.PilotID, minutes, seconds, landing, flight.RoundNumber));
        ESLScoreDB.FlightAuditDataTable Audits() => Window.Get<FlightAuditTableAdapter>(main, "flightAuditTableAdapter").GetData();
        System.Windows.Forms.Timer CheckTimer => Window.Get<System.Windows.Forms.Timer>(main, "onlineScoreCheckTimer");
        void OnlineScores(string mode, int timerInterval = 30000)
        {
            Window.Run(main, mode + "ToolStripMenuItem_Click");
            CheckTimer.Interval = timerInterval;
            WaitFor(() => EntryAllowed() == (mode != "disabled"));
        }

        // The main window with its Admin tab shown, as /admin shows it: the providers grid, and how many providers are saved
        DataGridView AdminTab(out int before)
        {
            main = Window.Start(); // (the first start makes the master database)
            before = Providers().Fill(new ESLMasterDataSet().WebProvider);
            TabControl tabs = Window.Get<TabControl>(main, "tabControl1");
            tabs.TabPages.Add(Window.Get<TabPage>(main, "tabAdmin"));
            tabs.SelectedTab = Window.Get<TabPage>(main, "tabAdmin");
            Application.DoEvents();
            return Window.Get<DataGridView>(main, "dgProvider");
        }

        [Fact]
        public void AdminTabAddsAndEditsWebProviders()
        {
            DataGridView grid = AdminTab(out int before);
            ESLMasterDataSet saved = new ESLMasterDataSet();
            BindingSource providers = Window.Get<BindingSource>(main, "webProviderBindingSource");
            // what the user types into the grid's new row is saved as he leaves it, and so is an edit of it
            DataRowView added = (DataRowView)providers.AddNew();
            providers.Position = providers.Count - 1; // the new row is the current one
            foreach (var value in new[] { ("ProviderType", "1"), ("ImplName", "ESLLinkProvider1"), ("DisplayName", TestSite + "admin"), ("Host", "localhost:8080") })
                added[value.Item1] = value.Item2;
            Window.Run(main, "dgProvider_RowValidated", grid, new DataGridViewCellEventArgs(0, 0));
            added["Host"] = "localhost:8081";
            Window.Run(main, "dgProvider_RowValidated", grid, new DataGridViewCellEventArgs(0, 0));
            Providers().Fill(saved.WebProvider);
            Assert.Equal(before + 1, saved.WebProvider.Count);
            Assert.Equal("localhost:8081", saved.WebProvider.Single(r => r.DisplayName == TestSite + "admin").Host);
        }

        [Fact]
        public void AdminTabSavesARowTypedIntoTheNewRowAndNothingOfACancelledOne()
        {
            DataGridView grid = AdminTab(out int before);
            ESLMasterDataSet saved = new ESLMasterDataSet();
            // types into the new row from its ProviderType cell, each value ended by a key
            void TypeNewRow(params (string text, Keys key)[] cells)
            {
                grid.CurrentCell = grid[1, grid.NewRowIndex];
                foreach (var cell in cells)
                {
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = cell.text;
                    Window.Run(grid, "ProcessDataGridViewKey", new KeyEventArgs(cell.key));
                }
                grid.CurrentCell = grid[3, 0];
            }
            // a ProviderType that is no number stays in its cell; Escape cancels it and the row left saves nothing
            TypeNewRow(("x", Keys.Tab), ("x", Keys.Escape));
            Assert.Equal(before, Providers().Fill(saved.WebProvider));
            TypeNewRow(("1", Keys.Tab), ("ESLLinkProvider1", Keys.Tab), (TestSite + "typed", Keys.Tab));
            Providers().Fill(saved.WebProvider);
            Assert.Equal(before + 1, saved.WebProvider.Count);
            Assert.Equal("ESLLinkProvider1", saved.WebProvider.Single(r => r.DisplayName == TestSite + "typed").ImplName);
        }

        [Theory]
        [InlineData("ESLLinkProvider1", "Spring ESL", new[] { "Spring ESL" })]
        [InlineData("ALESLinkProvider1", "Test MOM", new[] { "Spring ESL", "Create new contest" })]
        public void ConfigureLinksTheContestToASiteContest(string implName, string linked, string[] listed)
        {
            StartWithRound();
            Assert.Equal(listed, Link(implName));
            string contestId = Field(State("SiteContest").Single(c => Field(c, "Name") == linked), "ContestId");
            Contest saved = new Contest(main.currentContest.getFullyQualifiedName());
            Assert.Equal((contestId, 7), (saved.ContestId.ToString(), saved.ContestAdminModuleId));
            Assert.Equal(contestId, State("ContestID").Single().Value);
            Assert.Equal(4, Uploaded("pilotDataTableAsXml").Rows.Count);
            Assert.Equal(4, Uploaded("flightDataTableAsXml").Rows.Count);
            Assert.Equal("Remove web sync", Window.Get<ToolStripItem>(main, "ConfigureSyncToWebMenuItem").Text);
        }

        [Fact]
        public void SyncUploadsOnDemandAndUnlinksOnFailure()
        {
            StartWithRound();
            Link();
            // automatic: the sync button pushes the changed contest; manual: changes wait for the push
            main.pilotTableAdapter.Insert("Late", "Pilot", "5", false, 0, 0d, "T8");
            SyncMenu("AutomaticSyncToWebMenuItem");
            WaitFor(() => Uploaded("pilotDataTableAsXml").Rows.Count == 5);
            SyncMenu("ManualSyncToWebMenuItem");
            main.pilotTableAdapter.Insert("Later", "Pilot", "6", false, 0, 0d, "T9");
            Thread.Sleep(300);
            Assert.Equal(5, Uploaded("pilotDataTableAsXml").Rows.Count);
            SyncMenu("ManualSyncToWebMenuItem");
            WaitFor(() => Uploaded("pilotDataTableAsXml").Rows.Count == 6);
            // a failed upload shows the failure and unlinks
            site.Kill();
            site.WaitForExit();
            SyncMenu("AutomaticSyncToWebMenuItem");
            WaitFor(() => main.currentContest.remoteContest.syncStatus == RemoteContest.SyncStatus.Off);
            Assert.StartsWith("Exception updating remote contest:", Message());
            Assert.DoesNotContain(Window.Get<TabPage>(main, "OnlineScoresTab"), Window.Get<TabControl>(main, "tabControl1").TabPages.Cast<TabPage>());
        }

        [Fact]
        public void OnlineScoresManualCancelCheckAcceptDeleteAndFilter()
        {
            StartWithRound();
            GenerateRound();
            Link();
            OnlineScores("manual");
            // the cancel dialog stops a check under way
            Window.Run(main, "CheckNowButton_Click");
            Thread.Sleep(500);
            Window.Run(Application.OpenForms.OfType<FlightAuditCancelForm>().Single(), "cancelButton_Click");
            WaitFor(() => Message() == "Check for online scores has been cancelled");
            ESLScoreDB.FlightRow first = Flights("A")[0], second = Flights("A").Last(f => f.RoundNumber == 2);
            EnterOnline(first, 5, 30, 90);
            EnterOnline(second, 4, 10, 70);
            // check now fetches the entries behind the cancel dialog, and the site lets them go
            Window.Run(main, "CheckNowButton_Click");
            Assert.Single(Application.OpenForms.OfType<FlightAuditCancelForm>());
            WaitFor(() => Audits().Count == 2 && !Application.OpenForms.OfType<FlightAuditCancelForm>().Any());
            Assert.Empty(State("ESLScoreFlightAudit"));
            // the tab shows the unprocessed entries: the first is accepted, then the second deleted
            Window.Get<TabControl>(main, "tabControl1").SelectedTab = Window.Get<TabPage>(main, "OnlineScoresTab");
            DataGridView grid = Window.Get<DataGridView>(main, "flightAuditGridView");
            ToolStripItem status = Window.Get<ToolStripItem>(main, "filterStatusLabel");
            // the Round header's button lists the rounds: picking round 2 shows its entry only, (All) both again
            void PickRound(string round)
            {
                var header = grid.GetCellDisplayRectangle(1, -1, false);
                Window.Run(grid, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, header.Right - 5, header.Top + 5, 0));
                Window.Get<ContextMenuStrip>(grid.Columns[1].HeaderCell, "list").Items.Cast<ToolStripItem>().Single(i => i.Text == round).PerformClick();
            }
            Window.Run(main, "OnlineScoresTab_Enter");
            PickRound("2");
            Assert.Equal((1, "2", "Filtered: 1 of 2 records"), (grid.Rows.Count, grid[1, 0].FormattedValue, status.Text));
            PickRound("(All)");
            Assert.Equal(2, grid.Rows.Count);
            foreach (int shown in new[] { 2, 1 })
            {
                Window.Run(main, "OnlineScoresTab_Enter");
                Assert.Equal(shown, grid.Rows.Count);
                grid.CurrentCell = grid[1, 0];
                Window.Run(main, "flightAuditGridView_SelectionChanged");
                if (shown == 2)
                    Window.Run(main, "flightAuditAcceptButton_Click");
                else
                    Answer(() => Window.Run(main, "flightAuditDeleteButton_Click"), "Delete online flight?", DialogResult.Yes);
            }
            Assert.Equal("Filtered: 0 of 1 records", status.Text);
            ESLScoreDB.FlightRow accepted = Flights("A").Single(f => f.FlightID == first.FlightID);
            Assert.Equal((5, 30, 90, "Flown"), (accepted.FlightMinutes, accepted.FlightSeconds, accepted.LandingScore, accepted.FlightStatus));
            Assert.Equal(0, Flights("A").Single(f => f.FlightID == second.FlightID).FlightMinutes);
            Assert.True(Audits().Single().ProcessedFlag);
            // the filter hides processed entries, show all lifts it
            Window.Run(main, "OnlineScoresTab_Enter");
            Assert.Equal(0, grid.Rows.Count);
            Window.Run(main, "showAllLabel_Click");
            Assert.Equal(1, grid.Rows.Count);
            OnlineScores("disabled");
        }

        [Fact]
        public void OnlineScoresAutomaticAndAutopilotApplyAndRescore()
        {
            StartWithRound();
            Link();
            OnlineScores("automatic", 200);
            List<ESLScoreDB.FlightRow> groupA = Flights("A");
            // an entry fetched for a flight no longer in the contest waits, and keeps no other from being applied
            Window.Get<FlightAuditTableAdapter>(main, "flightAuditTableAdapter").InsertFlightAudit(main.currentContest.remoteContest.ESLScoreInstanceId,
                999, "Gone", "Pilot", "Timer", "", 9, 0, 0, 0, 1, 0, 0, false, groupA[1].PilotID);
            EnterOnline(groupA[0], 5, 30, 90);
            // the timer fetches, the button applies
            WaitFor(() => Audits().Count == 2);
            CheckTimer.Interval = 30000;
            Thread worker = (Thread)typeof(ESLScoreForm).Assembly.GetType("com.ZenleTo.ESLScore.FlightAuditController").GetField("singleWorkerThread").GetValue(null);
            WaitFor(() => !worker.IsAlive);
            Assert.All(Audits(), a => Assert.False(a.ProcessedFlag));
            Window.Run(main, "OnlineScoresSplitButton_ButtonClick");
            WaitFor(() => Audits().Single(a => a.RoundNumber == 1).ProcessedFlag);
            Assert.False(Audits().Single(a => a.RoundNumber == 9).ProcessedFlag);
            Assert.Equal("1 online scores available for processing", Message());
            Assert.Equal("Flown", Flights("A").Single(f => f.FlightID == groupA[0].FlightID).FlightStatus);
            // the autopilot applies what the timer fetches, rescoring, pushing and logging the groups and the round it completes
            CheckTimer.Interval = 200;
            Window.Run(main, "OnlineScoresSplitButton_DropDownOpening");
            Assert.True(Window.Get<ToolStripMenuItem>(main, "autopilotToolStripMenuItem").Enabled);
            List<string> log = null;
            Drive<AutopilotForm>(() => Window.Run(main, "autopilotToolStripMenuItem_Click"), autopilot =>
            {
                log = autopilot.log;
                EnterOnline(groupA[1], 5, 40, 80);
                WaitFor(() => log.Contains("Round 1 group A scored, scores pushed"));
                Flights("B").ForEach(f => EnterOnline(f, 6, 0, 80));
                WaitFor(() => log.Contains("Round 1 scored, contest pushed"));
            });
            Assert.Null(main.autopilotForm);
            Assert.Equal(3, log.Count(l => l.StartsWith("Round 1 Group ")));
            WaitFor(() => State("FlightScore").Count() == 2);
            WaitFor(() => Uploaded("flightDataTableAsXml").Select("FlightIsScored = 1").Length == 4);
        }

        [Fact]
        public void LoadContestFromInternetMakesAContestPerDayWithItsAttendees()
        {
            StartSite(80); // the download provider builds its addresses without a port
            main = Window.Start();
            string dir = Window.NewFolder(), ama = "W" + DateTime.Now.Ticks % 1000000000;
            Site("/site/addcontest?name=Weekend%20ESL&start=2026-07-18&end=2026-07-19&location=Field");
            Site("/site/addcontest?name=Other%20ESL&start=2026-08-01");
            Site("/site/addpilot?ama=" + ama + "&first=Dora&last=Download&flightClass=Expert&channel=5&contest=1&primaryChannel=7");
            Settings.Default.ContestSitePasswordSaveOption = false;
            Answer(() => Drive<CreateContestFromInternetForm>(() => Window.Run(main, "loadContestFromInternetToolStripMenuItem_Click"), f =>
            {
                Window.Get<ComboBox>(f, "cbSite").SelectedItem = main.ESLMasterDB.WebProvider.First(r => r.ImplName == "ELRALIXWebProvider1");
                Window.Get<TextBox>(f, "ContestSiteUserId").Text = "cd";
                Window.Run(f, "ListContests_Click");
                DataGridView grid = Window.Get<DataGridView>(f, "contestGridView");
                Assert.Equal(2, grid.Rows.Count);
                grid.Rows[0].Cells["SelectColumn"].Value = true;
                Window.Run(f, "CreateContests_Click");
            }), "Download successful", DialogResult.Yes);
            string[] files = Directory.GetFiles(dir).OrderBy(f => f).ToArray();
            Assert.Equal(2, files.Length);
            Assert.Equal(files[0], main.currentContest.getFullyQualifiedName());
            Assert.Equal(new DateTime(2026, 7, 19), new Contest(files[1]).date);
            Assert.All(files, file => Assert.Equal(("Download", "7"), new PilotTableAdapter { Connection = { ConnectionString = new Contest(file).getConnectionString() } }
                .GetData().Select(p => (p.LastName, p.Channel)).Single()));
            DataRow master = main.ESLMasterDB.Pilot.Rows.Find(ama);
            Assert.Equal(("Dora", "5"), ((string)master["FirstName"], (string)master["Channel"]));
        }

        [Fact]
        public void NewRoundKeepsTheLinkAndIsPushed()
        {
            main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Normalized, 2, ("Web1", 0, "1"), ("Web2", 0, "2"));
            Link();
            GenerateRound();
            WaitFor(() => Uploaded("flightDataTableAsXml").Rows.Count == 2);
            Assert.Equal(RemoteContest.SyncStatus.Automatic, main.currentContest.remoteContest.syncStatus);
            Assert.Contains(Window.Get<TabPage>(main, "OnlineScoresTab"), Window.Get<TabControl>(main, "tabControl1").TabPages.Cast<TabPage>());
        }

        [Fact]
        public void ContestSiteAnswersEveryRequestOfASession()
        {
            StartSite(80); // the download provider builds its addresses without a port
            main = Window.Start();
            Window.NewFolder();
            Site("/site/addcontest?name=Spring%20ESL&start=2026-05-16");
            ESLMasterDataSet.WebProviderRow link = main.ESLMasterDB.WebProvider.First(r => r.ImplName == "ESLLinkProvider1"),
                download = main.ESLMasterDB.WebProvider.First(r => r.ImplName == "ELRALIXWebProvider1");
            string message;
            for (int i = 0; i < 4; i++)
            {
                // as in a long session: once collected, XML's download manager forgets the replies still open, so each one left open holds one of the two connections Mono allows
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Assert.Single(new LinkProviderESL1().GetEventList(link, "", out message));
                Assert.Single(new WebProviderELRALIX1().GetEventList(download, "", out message));
                Assert.Single(new WebProviderELRALIX1().GetSelectedContests(new CreateContestFromInternetForm(main), download, "", "1", out message));
            }
        }
    }
}
