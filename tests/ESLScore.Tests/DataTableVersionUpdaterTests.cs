/*
 * Creates contest files in older table layouts directly through SQLite and opens each with new
 * Contest(file), so the program's version updater runs on it. It then reads pilots, rounds,
 * flights and audit rows back through the generated table adapters. makeContestFile writes a
 * layout script into the shared temporary folder, and assertContestReadable holds the checks that
 * both upgraded files must pass. The 0.0 test first adds a pilot to the master database so the
 * file's Ann can be matched there, and deletes that row afterwards. A third test opens a file
 * created at 0.9 and compares its bytes before and after.
 */
using System;
using System.IO;
using System.Linq;
using com.ZenleTo.ESLScore;
using com.ZenleTo.ESLScore.ESLScoreDBTableAdapters;
using Mono.Data.Sqlite;
using Xunit;
using MasterPilotTableAdapter = com.ZenleTo.ESLScore.ESLMasterDataSetTableAdapters.PilotTableAdapter;

// DataTableVersionUpdater (run by every new Contest(file)) keeps its connection in a static field:
// one upgrade at a time, so tests that open contests must not run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ESLScore.Tests
{
    /// <summary>Contest files in older Jet layouts are opened as the program opens them: new Contest(file).</summary>
    public class DataTableVersionUpdaterTests
    {
        /// <summary>
        /// Evaluated once, when the class is first used; the Guid gives each test run its own
        /// folder under the temp path, so the fixed names old00, old06 and new09 are new files
        /// there.
        /// </summary>
        static readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ESLScoreTests-" + Guid.NewGuid().ToString("N"))).FullName;

        // Jet layout before 0.1: PilotID is the AutoNumber key (index PilotID too), flights refer to it by PilotFlight.
        const string Layout00 = @"
            CREATE TABLE Contest (Name TEXT(255), ContestDate DATETIME, Description MEMO, Format TEXT(8), GroupSize LONG, NormalizeLanding YESNO);
            CREATE TABLE Pilot (PilotID INTEGER PRIMARY KEY AUTOINCREMENT, FirstName TEXT(50), LastName TEXT(50), Channel TEXT(50),
                StatusDropped YESNO, FlightClass LONG, AvgContestScore DOUBLE);
            CREATE UNIQUE INDEX PilotID ON Pilot (PilotID);
            CREATE TABLE Round (RoundNumber LONG PRIMARY KEY, TaskMinutes LONG, TaskSeconds LONG, RoundStatus TEXT(50));
            CREATE TABLE Flight (FlightID INTEGER PRIMARY KEY AUTOINCREMENT, PilotID LONG, RoundNumber LONG, GroupCode TEXT(50), WinchNumber LONG,
                FlightMinutes LONG, FlightSeconds LONG, LandingScore LONG, FlightStatus TEXT(50), FlightIsScored LONG, RawFlightScore LONG,
                RawCombinedScore LONG, NormalizedScore DOUBLE, CONSTRAINT PilotFlight FOREIGN KEY (PilotID) REFERENCES Pilot (PilotID));
            INSERT INTO Contest VALUES ('old', '2012-05-06 00:00:00', 'club day', 'MOM', 8, 1);
            INSERT INTO Pilot VALUES (@ann, 'Ann', 'Bee', '2.4G', 0, 2, 0), (@cid, 'Cid', 'Dee', NULL, 0, 1, 0);
            INSERT INTO Round VALUES (1, 10, 0, '');
            INSERT INTO Flight VALUES (1, @cid, 1, 'A', 1, 5, 30, 80, 'Scored', 1, 330, 410, 1000),
                                      (2, @ann, 1, 'A', 2, 7, 0, 90, 'Scored', 1, 420, 510, 1000);";

        // Jet layout 0.6: AMANumber is the pilots' key, PilotID a plain AutoNumber; no FlightAudit yet.
        const string Layout06 = @"
            CREATE TABLE Contest (Name TEXT(255), ContestDate DATETIME, Description MEMO, Format TEXT(8), GroupSize LONG, StartingGroup TEXT(2),
                MinLanding LONG, MaxLanding LONG, Version TEXT(8), LandingFormat TEXT(8), CDeltaMax LONG, ContestAdminModuleId INTEGER,
                ContestId INTEGER, ESLScoreInstanceId INTEGER);
            CREATE TABLE Pilot (FirstName TEXT(50), LastName TEXT(50), Channel TEXT(50), StatusDropped YESNO, FlightClass LONG,
                AvgContestScore DOUBLE, AMANumber CHAR(10) UNIQUE NOT NULL, PilotID INTEGER PRIMARY KEY AUTOINCREMENT);
            CREATE TABLE Round (RoundNumber LONG PRIMARY KEY, TaskMinutes LONG, TaskSeconds LONG, RoundStatus TEXT(50));
            CREATE TABLE Flight (FlightID INTEGER PRIMARY KEY AUTOINCREMENT, PilotID LONG, RoundNumber LONG, GroupCode TEXT(50), WinchNumber LONG,
                FlightMinutes LONG, FlightSeconds LONG, LandingScore LONG, FlightStatus TEXT(50), FlightIsScored LONG, RawFlightScore LONG,
                RawCombinedScore LONG, NormalizedScore DOUBLE, CDeltaLandingScore DOUBLE, NormalizedFlightScore DOUBLE, NormalizedLandingScore DOUBLE);
            INSERT INTO Contest VALUES ('old', '2015-05-06 00:00:00', 'club day', 'MOM', 8, 'A', 0, 100, '0.6', 'normal', 100, -1, -1, -1);
            INSERT INTO Pilot VALUES ('Ann', 'Bee', '2.4G', 0, 2, 0, '77', 1), ('Cid', 'Dee', NULL, 1, 1, 0, '88', 2);
            INSERT INTO Round VALUES (1, 10, 0, 'Scored');
            INSERT INTO Flight VALUES (1, 2, 1, 'A', 1, 5, 30, 80, 'Scored', 1, 330, 410, 1000, 0, 1000, 1000),
                                      (2, 1, 1, 'A', 2, 7, 0, 90, 'Scored', 1, 420, 510, 1000, 0, 1000, 1000);";

        static string makeContestFile(string name, string layout, int annId = 1, int cidId = 2)
        {
            string file = Path.Combine(dir, name + ".ESLScore");
            // SQLite creates the database file on open when it does not exist yet.
            using (var cn = new SqliteConnection("Data Source=" + file))
            {
                cn.Open();
                var cmd = new SqliteCommand(layout, cn);
                cmd.Parameters.AddWithValue("@ann", annId);
                cmd.Parameters.AddWithValue("@cid", cidId);
                // The whole script, with its tables, index and rows, runs in this one call on the
                // open connection.
                cmd.ExecuteNonQuery();
            }
            return file;
        }

        /// <summary>Pilots, rounds and flights of the upgraded file as the program reads them.</summary>
        static void assertContestReadable(Contest contest, string annAMANumber)
        {
            // Neither old layout has columns for online entry or a first drop round; after the
            // upgrade they read as false and 0.
            Assert.Equal("0.9", contest.Version);
            Assert.False(contest.OnlineEntryAllowed);
            Assert.Equal(0, contest.FirstDropRound);

            var pilots = new PilotTableAdapter();
            pilots.Connection.ConnectionString = contest.getConnectionString();
            ESLScoreDB.PilotDataTable pilotTable = pilots.GetData();
            // ShortName reads as last name, comma, first name, so Ann Bee becomes "Bee, Ann".
            Assert.Equal(new[] { "Bee, Ann", "Dee, Cid" }, pilotTable.Select(p => (string)p["ShortName"]));
            // Ann is the first pilot read, so her row carries the AMA number the caller expects:
            // the master's test number for 0.0, or the stored "77" for 0.6.
            Assert.Equal(annAMANumber, pilotTable.First().AMANumber);
            // Layout00 stores an empty RoundStatus and Layout06 stores "Scored", yet both files
            // must read back "Scored".
            Assert.Equal("Scored", new RoundTableAdapter { Connection = pilots.Connection }.GetData().Single().RoundStatus);

            // each flight still belongs to its pilot, now by the pilot's new PilotID
            var flights = new FlightsByRoundTableAdapter { Connection = pilots.Connection }.GetData(1);
            // In both layouts FlightID 1 is Cid's and FlightID 2 is Ann's, and round 1 is expected
            // to list them in that order.
            Assert.Equal(new[] { "Dee, Cid", "Bee, Ann" }, flights.Select(f => f.ShortName));
            // Landing scores 80 and 90 must stay with Cid and Ann respectively.
            Assert.Equal(new[] { 80, 90 }, flights.Select(f => (int)f["LandingScore"]));
            // Ann's flight is the last one, and its PilotID must match her pilot row, whatever id
            // that row has after the upgrade.
            Assert.Equal(pilotTable.First().PilotID, flights.Last().PilotID);
            // Neither layout has a FlightAudit table; after the upgrade the adapter can read it
            // and finds no rows.
            Assert.Empty(new FlightAuditTableAdapter { Connection = pilots.Connection }.GetData());
        }

        [Fact]
        public void FileAtVersion00IsBroughtTo09WithItsData()
        {
            // The 0.3 step finds each pilot's AMA number in the master database by old PilotID and name.
            var master = new MasterPilotTableAdapter();
            // Jet OLEDB connection to ESLMaster.mdb in the ESLScore folder of the common
            // application data directory.
            master.Connection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                + Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\ESLScore\\ESLMaster.mdb";
            // The master database is brought to its current layout before any row is written to
            // it.
            MasterTableVersionUpdater.UpdateToCurrentVersion(master.Connection);
            var masterPilots = new ESLMasterDataSet().Pilot;
            // "T" plus eight hex characters of a new Guid gives an AMA number that no other master
            // row is likely to hold, so the lookup below finds this row.
            string amaNumber = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // A null key leaves the PilotID to the master table; the names, 2 and "2.4G" match
            // Ann's row in Layout00.
            masterPilots.Rows.Add(null, "Ann", "Bee", amaNumber, 2, "2.4G", 0d);
            master.Update(masterPilots.Rows[0]);
            // The master's PilotID for this row becomes Ann's old PilotID in the contest file, so
            // both the id and the name match.
            int annId = (int)master.GetPilotIDByAMANumber(amaNumber);
            try
            {
                // Cid gets annId + 7, an id for which this test wrote no master row; for example,
                // annId 12 gives Cid 19.
                string file = makeContestFile("old00", Layout00, annId, annId + 7);
                assertContestReadable(new Contest(file), amaNumber);
            }
            finally
            {
                // Runs even when the checks fail, so the test pilot does not stay in the master
                // database.
                master.DeleteByPilotID(annId);
            }
        }

        /// <summary>
        /// No master lookup is involved: the 0.6 file already carries AMA numbers, and Ann's "77"
        /// must survive the upgrade.
        /// </summary>
        [Fact]
        public void FileAtVersion06IsBroughtTo09WithItsData()
        {
            assertContestReadable(new Contest(makeContestFile("old06", Layout06)), "77");
        }

        [Fact]
        public void FileAtVersion09IsLeftAsItIs()
        {
            // The full constructor writes new09.ESLScore into the test folder at the current
            // layout.
            var created = new Contest(dir, "new09", new DateTime(2020, 6, 1), "d", Contest.Format.MOM, 8, Contest.LandingFormat.Bonus,
                "A", 100, 0, 100, false, "club", "cd");
            string file = Path.Combine(dir, "new09.ESLScore");
            // Snapshot of the file's bytes before it is opened again.
            byte[] before = File.ReadAllBytes(file);
            Assert.Equal("0.9", new Contest(file).Version);
            // Equal bytes show that opening a current file writes nothing to it.
            Assert.Equal(before, File.ReadAllBytes(file));
        }
    }
}
