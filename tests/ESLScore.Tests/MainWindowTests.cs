/*
 * Checks the main window at start-up with no contest, with a contest file passed on the command
 * line, and after each menu dialog has been cancelled. The command-line test starts the program as
 * a separate mono process and finds its window by title with xdotool. It then repeats the contest
 * display in-process so the labels can be read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using com.ZenleTo.ESLScore;
using Xunit;

namespace ESLScore.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartsWithNoContestAndAsksForOne()
        {
            ESLScoreForm main = Window.Start();
            Assert.Null(main.currentContest);
            // The status strip item named Message carries the prompt while no contest is open.
            Assert.Equal("Use the File menu to create or open a contest", Window.Get<StatusStrip>(main, "statusStrip1").Items["Message"].Text);
            // The round menu stays disabled while there is no contest.
            Assert.False(Window.Get<ToolStripMenuItem>(main, "roundToolStripMenuItem").Enabled);
            main.Close();
        }

        [Fact]
        public void StartedWithAContestFileShowsIt()
        {
            string dir = Window.NewFolder();
            string file = new Contest(dir, "Start Test", new DateTime(2026, 6, 20), "Club day", Contest.Format.MOM, 6, Contest.LandingFormat.Normalized,
                "A", 100, 0, 100, false, "Club", "CD").getFullyQualifiedName();

            // The program's own start: ESLScore.exe <contest file>; its window title is the contest name.
            Process program = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(ESLScoreForm).Assembly.Location + "\" \"" + file + "\"") { UseShellExecute = false });
            try
            {
                string found = "";
                // Polls up to 60 times, 500 ms apart, which is about 30 seconds in all, and stops
                // as soon as a window is found.
                for (int i = 0; i < 60 && found == ""; i++)
                {
                    Thread.Sleep(500);
                    // xdotool prints the ids of top-level windows whose name is exactly "Start
                    // Test"; empty output means no such window is shown yet.
                    Process search = Process.Start(new ProcessStartInfo("xdotool", "search --maxdepth 1 --name \"^Start Test$\"") { UseShellExecute = false, RedirectStandardOutput = true });
                    found = search.StandardOutput.ReadToEnd().Trim();
                    search.WaitForExit();
                }
                Assert.NotEqual("", found);
            }
            finally
            {
                // Ends the separate program whether or not its window appeared.
                program.Kill();
            }

            ESLScoreForm main = Window.Start();
            main.setCurrentContest(new Contest(file));
            Assert.Equal("Start Test", Window.Get<Label>(main, "contestName").Text);
            // Compared with the contest's own formatting, so the test does not fix any date or
            // format text.
            Assert.Equal(new Contest(file).getDate(), Window.Get<Label>(main, "contestDate").Text);
            Assert.Equal(new Contest(file).getContestFormat(), Window.Get<Label>(main, "contestFormat").Text);
            Assert.Equal("Club day", Window.Get<Label>(main, "contestDescription").Text);
            main.Close();
        }

        /// <summary>Mono disposes a closed dialog left undisposed on its finalizer thread, which lays out the main window there and ends the program.</summary>
        [Fact]
        public void ClosedDialogsAreDisposed()
        {
            ESLScoreForm main = Window.StartWithContest(Contest.Format.MOM, Contest.LandingFormat.Normalized, 6, ("Ace", 1, "2.4G"), ("Bee", 1, "2.4G"));
            var shown = new List<Form>();
            // Seven menu handlers, each expected to show one dialog.
            string[] handlers = { "changeContestInfoToolStripMenuItem_Click", "addRemovePilotsToolStripMenuItem_Click", "contestStandingsToolStripMenuItem_Click",
                "scoringWorksheetsToolStripMenuItem_Click", "pilotReportCardsToolStripMenuItem_Click", "standingsToSpreadsheetToolStripMenuItem_Click", "addRandomPilotsToolStripMenuItem_Click" };
            // Every dialog handed to the callback is recorded and given Cancel as its result.
            foreach (string handler in handlers)
                RoundJobsTests.Answering(() => Window.Run(main, handler), f => { shown.Add(f); f.DialogResult = DialogResult.Cancel; });
            // Exactly one recorded form per handler.
            Assert.Equal(handlers.Length, shown.Count);
            // The form's type name is the failure message, so it names any dialog left undisposed.
            Assert.All(shown, f => Assert.True(f.IsDisposed, f.GetType().Name));
            main.Close();
        }
    }
}
