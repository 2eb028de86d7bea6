using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using com.ZenleTo.ESLScore.Properties;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Reads contest and pilot workbooks (.xlsx/.xlsm). A "Contest" sheet holds name/value rows in
    /// columns A and B; a "Pilots" sheet and an optional "Rounds" sheet are tables whose first row
    /// names the columns. Everything is read and checked before anything is written, and a sheet
    /// that lacks what is needed throws with a message for the status line.
    /// </summary>
    public static class SpreadsheetImport
    {
        /// <summary>
        /// Creates a contest in the default file directory with the workbook's settings, pilots
        /// and, where the workbook has a Rounds sheet, its rounds and group assignments. The
        /// pilots are also added to or updated in the master pilot list.
        /// </summary>
        public static Contest ProcessSpreadsheet(string path, OleDbConnection masterConn)
        {
            Dictionary<string, string> settings;
            List<Dictionary<string, string>> pilots;
            List<Dictionary<string, string>> rounds;
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(path, false))
            {
                settings = readSettings(document.WorkbookPart);
                pilots = readPilots(document.WorkbookPart);
                rounds = readTable(document.WorkbookPart, "Rounds", false, "Round", "Group", "AMANumber");
            }

            string name = setting(settings, "Name", true);
            // The name is also the contest's file name, so it may hold no path separator.
            if (name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/' }).ToArray()) >= 0)
            {
                throw new Exception("Name must be usable as a file name, not '" + name + "'.");
            }
            DateTime date = toDate(setting(settings, "Date", true));
            Contest.Format format = toEnum(setting(settings, "Format", true), "Format",
                new Dictionary<string, Contest.Format> { { "SMOM", Contest.Format.SeededMOM }, { "MOM", Contest.Format.MOM }, { "Raw", Contest.Format.Raw } });
            Contest.LandingFormat landingFormat = toEnum(setting(settings, "LandingFormat", true), "LandingFormat",
                new Dictionary<string, Contest.LandingFormat> { { "bonus", Contest.LandingFormat.Bonus }, { "normal", Contest.LandingFormat.Normalized }, { "cdelta", Contest.LandingFormat.CDelta } });
            int groupSize = toInt(setting(settings, "GroupSize", true), "GroupSize");
            string startingGroup = setting(settings, "StartingGroup", true);
            int maxLanding = toInt(setting(settings, "MaxLanding", true), "MaxLanding");
            int minLanding = toInt(setting(settings, "MinLanding", true), "MinLanding");
            int cDeltaMax = toInt(setting(settings, "CDeltaMax", true), "CDeltaMax");
            // Drop rounds are optional; 0 means no drop, as for any new contest.
            int firstDropRound = toInt(setting(settings, "FirstDropRound", false) ?? "0", "FirstDropRound");
            int secondDropRound = toInt(setting(settings, "SecondDropRound", false) ?? "0", "SecondDropRound");

            HashSet<string> amaNumbers = new HashSet<string>(pilots.Select(p => p["AMANumber"]), StringComparer.OrdinalIgnoreCase);
            if (rounds != null)
            {
                foreach (Dictionary<string, string> flight in rounds)
                {
                    if (toInt(required(flight, "Round", "Rounds"), "Rounds row " + flight["#"] + " Round") < 1)
                    {
                        throw new Exception("Rounds row " + flight["#"] + ": Round must be 1 or more.");
                    }
                    if (!amaNumbers.Contains(required(flight, "AMANumber", "Rounds")))
                    {
                        throw new Exception("Rounds row " + flight["#"] + ": AMA number " + flight["AMANumber"] + " is not on the Pilots sheet.");
                    }
                }
            }

            Dictionary<string, DataRow> masterPilots = updateMasterPilots(pilots, masterConn);

            Contest created = new Contest(Settings.Default.DefaultFileDirectory, name, date, setting(settings, "Description", false) ?? "",
                format, groupSize, landingFormat, startingGroup, maxLanding, minLanding, cDeltaMax, false,
                setting(settings, "ClubName", false) ?? "", setting(settings, "CDName", false) ?? "");
            // Opening the new file brings its tables up to the current version before they are filled.
            Contest contest = new Contest(created.getFullyQualifiedName());
            contest.FirstDropRound = firstDropRound;
            contest.SecondDropRound = secondDropRound;
            contest.UpdateContest();

            ESLScoreDBTableAdapters.PilotTableAdapter pilotTableAdapter = new ESLScoreDBTableAdapters.PilotTableAdapter();
            pilotTableAdapter.Connection.ConnectionString = contest.getConnectionString();
            // Channel and average score come from the pilot's master row.
            foreach (Dictionary<string, string> pilot in pilots)
            {
                DataRow masterPilot = masterPilots[pilot["AMANumber"]];
                pilotTableAdapter.Insert(pilot["FirstName"], pilot["LastName"], (string)masterPilot["Channel"], false,
                    int.Parse(pilot["FlightClass"]), Convert.ToDouble(masterPilot["AvgContestScore"]), pilot["AMANumber"]);
            }

            if (rounds != null)
            {
                Dictionary<string, int> pilotIds = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                foreach (ESLScoreDB.PilotRow row in pilotTableAdapter.GetData())
                {
                    pilotIds[row.AMANumber] = row.PilotID;
                }

                ESLScoreDBTableAdapters.RoundTableAdapter roundTableAdapter = new ESLScoreDBTableAdapters.RoundTableAdapter();
                roundTableAdapter.Connection.ConnectionString = contest.getConnectionString();
                ESLScoreDBTableAdapters.FlightTableAdapter flightTableAdapter = new ESLScoreDBTableAdapters.FlightTableAdapter();
                flightTableAdapter.Connection.ConnectionString = contest.getConnectionString();

                // Pilots fly in the order of the sheet within their group; a blank group is the
                // single group " " of an open-winch round.
                foreach (var round in rounds.GroupBy(f => toInt(f["Round"], "Round")).OrderBy(r => r.Key))
                {
                    roundTableAdapter.Insert(round.Key, Settings.Default.DefaultTaskMinutes, 0, "Ready");
                    foreach (var group in round.GroupBy(f => f["Group"].Length == 0 ? " " : f["Group"]))
                    {
                        int winchNumber = 1;
                        foreach (Dictionary<string, string> flight in group)
                        {
                            flightTableAdapter.InsertFlight(pilotIds[flight["AMANumber"]], round.Key, group.Key, winchNumber++, "Ready");
                        }
                    }
                }
            }

            return contest;
        }

        /// <summary>
        /// Adds the pilots of the workbook's Pilots sheet to the master pilot list, or updates
        /// the pilot already there with the same AMA number.
        /// </summary>
        public static void ProcessMasterPilotSpreadsheet(string path, OleDbConnection masterConn)
        {
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(path, false))
            {
                updateMasterPilots(readPilots(document.WorkbookPart), masterConn);
            }
        }

        /// <summary>
        /// Writes the pilots into the master Pilot table and returns their master rows, keyed by
        /// AMA number. A blank channel keeps the pilot's channel, or gives a new pilot the default
        /// channel "2.4G".
        /// </summary>
        private static Dictionary<string, DataRow> updateMasterPilots(List<Dictionary<string, string>> pilots, OleDbConnection masterConn)
        {
            ESLMasterDataSetTableAdapters.PilotTableAdapter adapter = new ESLMasterDataSetTableAdapters.PilotTableAdapter();
            adapter.Connection = masterConn;
            ESLMasterDataSet masterDataSet = new ESLMasterDataSet();
            adapter.Fill(masterDataSet.Pilot);

            Dictionary<string, DataRow> masterPilots = new Dictionary<string, DataRow>(StringComparer.OrdinalIgnoreCase);
            foreach (Dictionary<string, string> pilot in pilots)
            {
                // AMANumber is the table's primary key.
                DataRow row = masterDataSet.Pilot.Rows.Find(pilot["AMANumber"]);
                if (row == null)
                {
                    row = masterDataSet.Pilot.NewRow();
                    row["AMANumber"] = pilot["AMANumber"];
                    row["AvgContestScore"] = 0d;
                    masterDataSet.Pilot.Rows.Add(row);
                }
                row["FirstName"] = pilot["FirstName"];
                row["LastName"] = pilot["LastName"];
                row["FlightClass"] = int.Parse(pilot["FlightClass"]);
                if (pilot["Channel"].Length > 0 || row["Channel"].ToString().Length == 0)
                {
                    row["Channel"] = pilot["Channel"].Length > 0 ? pilot["Channel"] : "2.4G";
                }
                adapter.Update(row);
                masterPilots[pilot["AMANumber"]] = row;
            }
            return masterPilots;
        }

        /// <summary>
        /// Reads the Pilots sheet. FlightClass may be Novice, Sportsman, Expert or 0-2 and is
        /// returned as the number.
        /// </summary>
        private static List<Dictionary<string, string>> readPilots(WorkbookPart workbookPart)
        {
            List<Dictionary<string, string>> pilots = readTable(workbookPart, "Pilots", true, "FirstName", "LastName", "AMANumber", "FlightClass");
            HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (Dictionary<string, string> pilot in pilots)
            {
                required(pilot, "FirstName", "Pilots");
                required(pilot, "LastName", "Pilots");
                if (!seen.Add(required(pilot, "AMANumber", "Pilots")))
                {
                    throw new Exception("Pilots row " + pilot["#"] + ": AMA number " + pilot["AMANumber"] + " is listed twice.");
                }
                FlightClass flightClass;
                if (!Enum.TryParse(required(pilot, "FlightClass", "Pilots"), true, out flightClass) || !Enum.IsDefined(typeof(FlightClass), flightClass))
                {
                    throw new Exception("Pilots row " + pilot["#"] + ": FlightClass must be Novice, Sportsman or Expert.");
                }
                pilot["FlightClass"] = ((int)flightClass).ToString();
                if (!pilot.ContainsKey("Channel"))
                {
                    pilot["Channel"] = "";
                }
            }
            if (pilots.Count == 0)
            {
                throw new Exception("The Pilots sheet lists no pilots.");
            }
            return pilots;
        }

        /// <summary>
        /// Reads the Contest sheet: the setting's name in column A and its value in column B.
        /// </summary>
        private static Dictionary<string, string> readSettings(WorkbookPart workbookPart)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (KeyValuePair<uint, Dictionary<int, string>> row in readRows(workbookPart, "Contest", true))
            {
                string key;
                string value;
                if (row.Value.TryGetValue(0, out key) && row.Value.TryGetValue(1, out value) && value.Length > 0)
                {
                    settings[key] = value;
                }
            }
            return settings;
        }

        private static string setting(Dictionary<string, string> settings, string key, bool isRequired)
        {
            string value;
            if (settings.TryGetValue(key, out value))
            {
                return value;
            }
            if (isRequired)
            {
                throw new Exception("The Contest sheet has no " + key + ".");
            }
            return null;
        }

        private static string required(Dictionary<string, string> row, string column, string sheetName)
        {
            if (row[column].Length == 0)
            {
                throw new Exception(sheetName + " row " + row["#"] + ": " + column + " is blank.");
            }
            return row[column];
        }

        /// <summary>
        /// Reads a sheet whose first row names the columns. Each later row that is not blank
        /// becomes a dictionary from column name to text, with its row number under "#". Returns
        /// null for a missing sheet that is not required.
        /// </summary>
        private static List<Dictionary<string, string>> readTable(WorkbookPart workbookPart, string sheetName, bool isRequired, params string[] columns)
        {
            List<KeyValuePair<uint, Dictionary<int, string>>> rows = readRows(workbookPart, sheetName, isRequired);
            if (rows == null)
            {
                return null;
            }
            Dictionary<int, string> header = rows.Count > 0 ? rows[0].Value : new Dictionary<int, string>();
            foreach (string column in columns)
            {
                if (!header.Values.Contains(column, StringComparer.OrdinalIgnoreCase))
                {
                    throw new Exception("The " + sheetName + " sheet has no " + column + " column.");
                }
            }

            List<Dictionary<string, string>> table = new List<Dictionary<string, string>>();
            foreach (KeyValuePair<uint, Dictionary<int, string>> row in rows.Skip(1))
            {
                Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (KeyValuePair<int, string> column in header)
                {
                    string value;
                    values[column.Value] = row.Value.TryGetValue(column.Key, out value) ? value : "";
                }
                values["#"] = row.Key.ToString();
                table.Add(values);
            }
            return table;
        }

        /// <summary>
        /// Returns the sheet's rows that have some text, each as its row number and a map from
        /// column index (A = 0) to the trimmed text of the cell.
        /// </summary>
        private static List<KeyValuePair<uint, Dictionary<int, string>>> readRows(WorkbookPart workbookPart, string sheetName, bool isRequired)
        {
            Sheet sheet = workbookPart.Workbook.Descendants<Sheet>().FirstOrDefault(s => string.Equals(s.Name, sheetName, StringComparison.OrdinalIgnoreCase));
            if (sheet == null)
            {
                if (isRequired)
                {
                    throw new Exception("The spreadsheet has no " + sheetName + " sheet.");
                }
                return null;
            }
            WorksheetPart worksheetPart = (WorksheetPart)workbookPart.GetPartById(sheet.Id);
            SharedStringTablePart sharedStrings = workbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();

            List<KeyValuePair<uint, Dictionary<int, string>>> rows = new List<KeyValuePair<uint, Dictionary<int, string>>>();
            uint rowNumber = 0;
            foreach (Row row in worksheetPart.Worksheet.Descendants<Row>())
            {
                rowNumber = row.RowIndex != null ? row.RowIndex.Value : rowNumber + 1;
                Dictionary<int, string> cells = new Dictionary<int, string>();
                int columnIndex = -1;
                foreach (Cell cell in row.Elements<Cell>())
                {
                    columnIndex = cell.CellReference != null ? toColumnIndex(cell.CellReference.Value) : columnIndex + 1;
                    string text = cellText(cell, sharedStrings).Trim();
                    if (text.Length > 0)
                    {
                        cells[columnIndex] = text;
                    }
                }
                if (cells.Count > 0)
                {
                    rows.Add(new KeyValuePair<uint, Dictionary<int, string>>(rowNumber, cells));
                }
            }
            return rows;
        }

        private static string cellText(Cell cell, SharedStringTablePart sharedStrings)
        {
            if (cell.DataType != null && cell.DataType.Value == CellValues.InlineString)
            {
                return cell.InlineString != null ? cell.InlineString.InnerText : "";
            }
            if (cell.CellValue == null)
            {
                return "";
            }
            if (cell.DataType != null && cell.DataType.Value == CellValues.SharedString)
            {
                return sharedStrings.SharedStringTable.Elements<SharedStringItem>().ElementAt(int.Parse(cell.CellValue.Text)).InnerText;
            }
            return cell.CellValue.Text;
        }

        /// <summary>
        /// "A1" gives 0, "B7" gives 1, "AA3" gives 26.
        /// </summary>
        private static int toColumnIndex(string cellReference)
        {
            int index = 0;
            foreach (char c in cellReference.TakeWhile(char.IsLetter))
            {
                index = index * 26 + char.ToUpperInvariant(c) - 'A' + 1;
            }
            return index - 1;
        }

        private static int toInt(string text, string what)
        {
            double value;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) || value != Math.Floor(value))
            {
                throw new Exception(what + " must be a whole number, not '" + text + "'.");
            }
            return (int)value;
        }

        /// <summary>
        /// A date cell holds its serial number; a text cell holds the date as text.
        /// </summary>
        private static DateTime toDate(string text)
        {
            double serial;
            DateTime date;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out serial))
            {
                return DateTime.FromOADate(serial);
            }
            if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return date;
            }
            throw new Exception("Date must be a date, not '" + text + "'.");
        }

        private static T toEnum<T>(string text, string what, Dictionary<string, T> values)
        {
            foreach (KeyValuePair<string, T> value in values)
            {
                if (string.Equals(value.Key, text, StringComparison.OrdinalIgnoreCase))
                {
                    return value.Value;
                }
            }
            throw new Exception(what + " must be " + string.Join(", ", values.Keys) + ", not '" + text + "'.");
        }
    }
}
