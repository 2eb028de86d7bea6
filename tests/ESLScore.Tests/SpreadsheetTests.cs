/*
 * Tests building a contest or master pilot list from an xlsx workbook, exporting standings to
 * three workbooks, and refusing bad workbooks. Workbook writes the sheets described by
 * ContestSheets or a test into a new file, and SpreadsheetImport reads them against the master
 * database connection. ScoredContestFromSpreadsheet is the shared setup: it imports, shows the
 * contest and scores round 1. Read opens the exported files to check cells by reference. Each test
 * instance's AMA prefix marks the master pilots it adds, and Dispose deletes them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.ZenleTo.ESLScore;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Xunit;

namespace ESLScore.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test and calls Dispose after it, so every test gets its
    /// own AMA prefix and its own cleanup.
    /// </summary>
    public class SpreadsheetTests : IDisposable
    {
        // Unique AMA numbers per run, since tests share the master pilot list.
        readonly string ama = "SJ" + Guid.NewGuid().ToString("N").Substring(0, 6);

        // The master pilots a test imported leave the shared master list with it.
        public void Dispose()
        {
            // The LIKE pattern is the prefix plus '%', so it matches every number made from it,
            // such as prefix+"1" through prefix+"3".
            using (var master = new Mono.Data.Sqlite.SqliteConnection("Data Source=/usr/share/ESLScore/ESLMaster.mdb"))
            {
                master.Open();
                var delete = new Mono.Data.Sqlite.SqliteCommand("DELETE FROM Pilot WHERE AMANumber LIKE ?", master);
                delete.Parameters.AddWithValue("ama", ama + "%");
                delete.ExecuteNonQuery();
            }
        }

        /// <summary>A contest workbook as sheets of rows, cells split by '|'.</summary>
        Dictionary<string, List<string>> ContestSheets(string name) => new Dictionary<string, List<string>>
        {
            ["Contest"] = new List<string> { "Name|" + name, "Date|46158", "Format|MOM", "GroupSize|6", "LandingFormat|bonus", "StartingGroup|A",
                "MaxLanding|100", "MinLanding|0", "CDeltaMax|100", "Description|From a sheet", "ClubName|Sheet Club", "CDName|Sheet CD" },
            ["Pilots"] = new List<string> { "firstname|LastName|AMANumber|FlightClass|Channel",
                "Ann|Alpha|" + ama + "1|Expert|7", "Bob|Bravo|" + ama + "2|1|", "Cy|Charlie|" + ama + "3|novice|2.4G" },
            ["Rounds"] = new List<string> { "Round|Group|AMANumber", "1|A|" + ama + "1", "1|A|" + ama + "2", "1|A|" + ama + "3" },
        };

        /// <summary>
        /// Each cell text is parsed with the invariant culture. For example "46158" and "6" become
        /// number cells, while "Expert" or "" become inline strings. A test therefore cannot make a
        /// numeric-looking value into text.
        /// </summary>
        static string Workbook(string dir, Dictionary<string, List<string>> sheets)
        {
            // A GUID file name keeps several workbooks in one folder apart; the refusal test
            // relies on the folder holding only this file.
            string path = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".xlsx");
            using (SpreadsheetDocument document = SpreadsheetDocument.Create(path, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart workbook = document.AddWorkbookPart();
                workbook.Workbook = new Workbook(new Sheets());
                foreach (var sheet in sheets)
                {
                    WorksheetPart part = workbook.AddNewPart<WorksheetPart>();
                    // Numbers as number cells (a date as its serial, as Excel keeps it), text as inline strings.
                    part.Worksheet = new Worksheet(new SheetData(sheet.Value.Select(r => new Row(r.Split('|').Select(v => double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out _)
                        ? new Cell { CellValue = new CellValue(v) } : new Cell { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(v)) })))));
                    // SheetId counts the sheets already appended plus one, so the sheets are
                    // numbered 1, 2, 3 in dictionary order.
                    workbook.Workbook.Sheets.Append(new Sheet { Name = sheet.Key, SheetId = (uint)workbook.Workbook.Sheets.Count() + 1, Id = workbook.GetIdOfPart(part) });
                }
            }
            return path;
        }

        /// <summary>The first sheet's name and its cells' text by reference.</summary>
        static (string sheet, Dictionary<string, string> cells) Read(string path)
        {
            // Opened read-only; used only on the exported files, not on ones made by Workbook.
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(path, false))
            {
                Sheet sheet = document.WorkbookPart.Workbook.Descendants<Sheet>().First();
                SharedStringTable strings = document.WorkbookPart.SharedStringTablePart?.SharedStringTable;
                // Only cells with a CellValue are kept, so inline-string cells are skipped.
                // Shared-string cells are looked up by the index held in their value, and all
                // other cells give their raw value text. A shared string table is assumed whenever
                // such a cell exists.
                return (sheet.Name, ((WorksheetPart)document.WorkbookPart.GetPartById(sheet.Id)).Worksheet.Descendants<Cell>().Where(c => c.CellValue != null).ToDictionary(c => c.CellReference.Value,
                    c => c.DataType?.Value == CellValues.SharedString ? strings.Elements<SharedStringItem>().ElementAt(int.Parse(c.CellValue.Text)).InnerText : c.CellValue.Text));
            }
        }

        /// <summary>
        /// Fills a fresh table through the form's master adapter, so it shows what the imports
        /// committed, not what the form has cached.
        /// </summary>
        static ESLMasterDataSet.PilotDataTable MasterPilots(ESLScoreForm main)
        {
            ESLMasterDataSet.PilotDataTable pilots = new ESLMasterDataSet().Pilot;
            main.ESLMasterTableAdapter.Fill(pilots);
            return pilots;
        }

        /// <summary>File > Create contest from spreadsheet after its file dialog, then round 1 flown (Alpha longest) and scored.</summary>
        ESLScoreForm ScoredContestFromSpreadsheet(string name)
        {
            // Creates a new contest folder for the workbook. The contest is built in place of
            // whatever the window had open.
            ESLScoreForm main = Window.Start();
            string path = Workbook(Window.NewFolder(), ContestSheets(name));
            main.closeContest();
            // closeContest runs first so the imported contest replaces the open one before it is
            // shown.
            main.currentContest = SpreadsheetImport.ProcessSpreadsheet(path, main.ESLMasterTableAdapter.Connection);
            main.showCurrentContest();
            // Round-1 flights are marked Flown with a time of 50, 40 or 30 by last name and the
            // other values zero. Scoring then has distinct times to rank.
            foreach (ESLScoreDB.FlightsByRoundRow flight in main.flightsByRoundTableAdapter.GetData(1))
                main.flightsByRoundTableAdapter.UpdateFlightStatusTimeAndLanding("Flown", 0, flight.ShortName.Contains("Alpha") ? 50 : flight.ShortName.Contains("Bravo") ? 40 : 30, 0, flight.FlightID);
            // The current round must be 1 before the rescore, which works on that round.
            main.setCurrentRound(1);
            Window.Run(main, "rescoreCurrentRound");
            // Refreshes the standings grid that the first and third tests read.
            main.refreshPilotStandingsView(true);
            return main;
        }

        [Fact]
        public void CreatesAContestFromASpreadsheetThatThenRuns()
        {
            string name = "Sheet " + ama;
            ESLScoreForm main = ScoredContestFromSpreadsheet(name);
            Assert.Equal(name, Window.Get<Label>(main, "contestName").Text);
            // The Date cell is stored as a number and read back as an OLE Automation date serial.
            Assert.Equal(DateTime.FromOADate(46158), main.currentContest.date);
            Assert.Equal(Contest.Format.MOM, main.currentContest.contestFormat);
            Assert.Equal("Sheet CD", main.currentContest.CDName);
            ESLScoreDB.PilotDataTable pilots = main.pilotTableAdapter.GetData();
            // The imported FlightClass text maps to a number, whatever its case: "Expert" gives 2,
            // "1" stays 1, "novice" gives 0. A blank or non-numeric Channel keeps Ann's 7 but
            // becomes "2.4G" for the other two.
            Assert.Equal(new[] { "Alpha 2 7", "Bravo 1 2.4G", "Charlie 0 2.4G" }, pilots.Select(p => p.LastName + " " + p.FlightClass + " " + p.Channel).OrderBy(s => s));
            Assert.Equal(new[] { "Scored", "Scored", "Scored" }, main.flightsByRoundTableAdapter.GetData(1).Select(f => f["FlightStatus"]));
            DataGridView standings = Window.Get<DataGridView>(main, "pilotStandingsDataGridView");
            // The expected scores scale flight time so the longest gives 1000. Bravo's 40 against
            // Alpha's 50 gives 40/50×1000 = 800, and Charlie's 30 gives 600.
            Assert.Equal(new[] { "Alpha, Ann 1000", "Bravo, Bob 800", "Charlie, Cy 600" }, standings.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["ShortName"].Value + " " + r.Cells["SumOfNormalizedScore"].Value));
            main.Close();
        }

        [Fact]
        public void ImportsMasterPilotsAddingAndUpdatingByAMANumber()
        {
            ESLScoreForm main = Window.Start();
            string dir = Window.NewFolder();
            // The lower-case sheet name "pilots" is accepted here, while the second import uses
            // "Pilots".
            SpreadsheetImport.ProcessMasterPilotSpreadsheet(Workbook(dir, new Dictionary<string, List<string>> { ["pilots"] = new List<string>
                { "FirstName|LastName|AMANumber|FlightClass|Channel", "Dee|Delta|" + ama + "1|Sportsman|5", "Eve|Echo|" + ama + "2|Novice|" } }), main.ESLMasterTableAdapter.Connection);
            // Second sheet: pilot 1 renamed and moved up a class, channel blank (kept); pilot 3 new.
            SpreadsheetImport.ProcessMasterPilotSpreadsheet(Workbook(dir, new Dictionary<string, List<string>> { ["Pilots"] = new List<string>
                { "FirstName|LastName|AMANumber|FlightClass", "Dee|Dalton|" + ama + "1|Expert", "Fay|Foxtrot|" + ama + "3|0" } }), main.ESLMasterTableAdapter.Connection);
            // Dee keeps channel 5 because the second sheet has no Channel column, yet her class is
            // updated to 2. Eve's blank channel and Fay's missing one both become "2.4G", and
            // class "0" stays 0.
            Assert.Equal(new[] { "Dee Dalton 2 5", "Eve Echo 0 2.4G", "Fay Foxtrot 0 2.4G" }, MasterPilots(main).Where(p => p["AMANumber"].ToString().StartsWith(ama))
                .Select(p => p["FirstName"] + " " + p["LastName"] + " " + p["FlightClass"] + " " + p["Channel"]).OrderBy(s => s));
            main.Close();
        }

        [Fact]
        public void ExportsStandingsToESLALESAndAMAWorkbooks()
        {
            ESLScoreForm main = ScoredContestFromSpreadsheet("Export " + ama);
            string dir = Path.GetDirectoryName(main.currentContest.getFullyQualifiedName());
            // A stand-in xdg-open on the PATH records what the export opens, so no desktop program starts.
            File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\necho \"$1\" >> \"" + Path.Combine(dir, "opened") + "\"\n");
            // The script must be executable to be run from PATH.
            Process.Start("chmod", "+x \"" + Path.Combine(dir, "xdg-open") + "\"").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Prepending the folder makes this script found before any system xdg-open. The
            // finally block restores PATH even if the form fails.
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try
            {
                ExportStandingsToSpreadsheetForm form = new ExportStandingsToSpreadsheetForm(main.currentContest, main);
                Window.Get<TextBox>(form, "exportDirectory").Text = dir;
                Assert.Equal("Export " + ama + ".xlsx", Window.Get<TextBox>(form, "exportFilename").Text);
                foreach (string box in new[] { "cbESL", "cbALES", "cbAMA" })
                    Window.Get<CheckBox>(form, box).Checked = true;
                Window.Run(form, "okButton_Click");
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
            string file = Path.Combine(dir, "Export " + ama), opened = Path.Combine(dir, "opened");
            // The files may be opened asynchronously, so this polls up to 50 times 100 ms for
            // three logged paths.
            for (int i = 0; i < 50 && (!File.Exists(opened) || File.ReadAllLines(opened).Length < 3); i++)
                System.Threading.Thread.Sleep(100);
            // An ordinal sort puts "-ALES" before "-AMA" ('L' < 'M') and both before "-ESL".
            Assert.Equal(new[] { "-ALES", "-AMA", "-ESL" }.Select(s => file + s + ".xlsx"), File.ReadAllLines(opened).OrderBy(f => f, StringComparer.Ordinal));

            var esl = Read(file + "-ESL.xlsx");
            // The ESL workbook's first sheet is named from the contest date.
            Assert.Equal("May_16_2026", esl.sheet);
            Assert.Equal(new[] { "Expert", "Ann", "Alpha", "1000", "100", "1", ama + "1" }, "ABCDEFG".Select(c => esl.cells[c + "2"]));
            // Row 4 is Charlie, third place. Column E's 60 against Alpha's 100 tracks 600 against
            // 1000.
            Assert.Equal(new[] { "Novice", "Charlie", "600", "60", "3" }, "ACDEF".Select(c => esl.cells[c + "4"]));
            var ales = Read(file + "-ALES.xlsx");
            Assert.Equal(new[] { "Sheet Club", "Export " + ama, "Sheet CD", "46158" }, "ACFH".Select(c => ales.cells[c + "15"]));
            Assert.Equal(new[] { "Bravo", "Bob", ama + "2", "800" }, "ABCE".Select(c => ales.cells[c + "21"]));
            var amaBook = Read(file + "-AMA.xlsx");
            Assert.Equal(new[] { "From a sheet", "46158", "Sheet CD" }, new[] { "A5", "C5", "A8" }.Select(c => amaBook.cells[c]));
            Assert.Equal(new[] { "3", "Charlie", "Cy", ama + "3", "600" }, "ABCDE".Select(c => amaBook.cells[c + "15"]));
            // the workbook is whole: what was set on it before the copy, such as recalculation on load, is in the file
            foreach (string book in new[] { "-ALES", "-AMA" })
                using (SpreadsheetDocument document = SpreadsheetDocument.Open(file + book + ".xlsx", false))
                    Assert.True(document.WorkbookPart.Workbook.CalculationProperties.FullCalculationOnLoad?.Value);
            main.Close();
        }

        /// <summary>
        /// Each case either removes a whole sheet (when the line names a sheet), removes one row
        /// (null replacement) or replaces it. In every case the given message must be thrown, with
        /// {0} filled by the test's AMA prefix.
        /// </summary>
        [Theory]
        [InlineData(false, "Contest", null, "The spreadsheet has no Contest sheet.")]
        [InlineData(false, "Date|46158", null, "The Contest sheet has no Date.")]
        [InlineData(false, "Name|Refused {0}", "Name|VD/Bad5", "Name must be usable as a file name, not 'VD/Bad5'.")]
        [InlineData(false, "Format|MOM", "Format|Team", "Format must be SMOM, MOM, Raw, not 'Team'.")]
        [InlineData(false, "GroupSize|6", "GroupSize|six", "GroupSize must be a whole number, not 'six'.")]
        [InlineData(false, "firstname|LastName|AMANumber|FlightClass|Channel", "FirstName|LastName|AMANumber|Class", "The Pilots sheet has no FlightClass column.")]
        [InlineData(false, "Bob|Bravo|{0}2|1|", "Bob|Bravo|{0}1|1|", "Pilots row 3: AMA number {0}1 is listed twice.")]
        [InlineData(false, "Cy|Charlie|{0}3|novice|2.4G", "Cy|Charlie|{0}3|Master|", "Pilots row 4: FlightClass must be Novice, Sportsman or Expert.")]
        [InlineData(false, "1|A|{0}3", "1|A|{0}9", "Rounds row 4: AMA number {0}9 is not on the Pilots sheet.")]
        [InlineData(true, "Pilots", null, "The spreadsheet has no Pilots sheet.")]
        [InlineData(true, "Bob|Bravo|{0}2|1|", "Bob||{0}2|1|", "Pilots row 3: LastName is blank.")]
        public void RefusesASheetLackingWhatItNeedsAndWritesNothing(bool masterImport, string line, string replacement, string message)
        {
            ESLScoreForm main = Window.Start();
            string dir = Window.NewFolder();
            var sheets = ContestSheets("Refused " + ama);
            // The line is formatted first so that pilot rows containing {0} match the rows
            // ContestSheets built.
            line = string.Format(line, ama);
            // A sheet named by the line is dropped; otherwise the line is dropped or replaced.
            if (!sheets.Remove(line))
            {
                // Finds the first sheet holding the line. The Name, Date and Format rows are only
                // on Contest; pilot and round rows carry unique AMA numbers.
                List<string> rows = sheets.Values.First(s => s.Contains(line));
                if (replacement == null)
                    rows.Remove(line);
                else
                    rows[rows.IndexOf(line)] = string.Format(replacement, ama);
            }
            string path = Workbook(dir, sheets);
            Exception refusal = Assert.ThrowsAny<Exception>(() =>
            {
                if (masterImport)
                    SpreadsheetImport.ProcessMasterPilotSpreadsheet(path, main.ESLMasterTableAdapter.Connection);
                else
                    SpreadsheetImport.ProcessSpreadsheet(path, main.ESLMasterTableAdapter.Connection);
            });
            // The exact message is compared, so wording changes in the import break these cases.
            Assert.Equal(string.Format(message, ama), refusal.Message);
            // Nothing else is created in the folder, such as a contest file for a refused import.
            Assert.Equal(new[] { path }, Directory.GetFiles(dir));
            // No master pilot with this run's prefix remains, so a refusal writes no partial pilot
            // list.
            Assert.DoesNotContain(MasterPilots(main).Rows.Cast<DataRow>(), p => p["AMANumber"].ToString().StartsWith(ama));
            main.Close();
        }
    }
}
