/*
 * Exports a contest's final standings to as many as three .xlsx workbooks, one for each checked
 * format. okButton_Click builds a one-table DataSet with createExportDataset, adds one row per
 * pilot from the last round of the standings detail, and passes the same DataSet to each selected
 * writer. The template writers load an embedded workbook into a MemoryStream, fill fixed cells
 * through SetCellValue, which relies on InsertSharedStringItem and InsertCellInWorksheet, and then
 * copy the stream to the target file. The export directory and the checkbox choices are saved to
 * application settings as soon as the user changes them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using System.Diagnostics;
using System.Globalization;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace com.ZenleTo.ESLScore
{
    public partial class ExportStandingsToSpreadsheetForm : Form
    {
        /// <summary>
        /// Contest whose description, name, club, contest director and date fill the header cells;
        /// its fully qualified name also gives the default file name.
        /// </summary>
        private Contest currentContest;
        /// <summary>
        /// Owning form; it supplies the table adapters for the round check and the currentContest
        /// used to build the standings.
        /// </summary>
        private ESLScoreForm eslScoreForm;

        /// <summary>
        /// Builds the controls only. currentContest and eslScoreForm stay null, so okButton_Click
        /// needs the other constructor.
        /// </summary>
        public ExportStandingsToSpreadsheetForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the fields from the saved export directory, a file name taken from the contest,
        /// and the three saved format choices.
        /// </summary>
        public ExportStandingsToSpreadsheetForm(Contest currentContest, ESLScoreForm eslScoreForm)
        {
            InitializeComponent();

            this.currentContest = currentContest;
            this.eslScoreForm = eslScoreForm;
            exportDirectory.Text = Properties.Settings.Default.ExportDirectory;
            // GetFileNameWithoutExtension drops both the directory and the last extension, so only
            // the bare contest name gets ".xlsx" added.
            exportFilename.Text = Path.GetFileNameWithoutExtension(currentContest.getFullyQualifiedName()) + ".xlsx";

            // Setting Checked raises CheckedChanged when the value changes, and that handler saves
            // the same value back to settings.
            cbALES.Checked = Properties.Settings.Default.SpreadsheetExportALES;
            cbESL.Checked = Properties.Settings.Default.SpreadsheetExportESL;
            cbAMA.Checked = Properties.Settings.Default.SpreadsheetExportAMA;
        }

        /// <summary>
        /// Checks the latest round for unscored flights, turns the standings into DataSet rows,
        /// writes each checked format next to the chosen base name and opens it, then closes the
        /// dialog with OK.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // If the filename box holds a rooted path, Path.Combine returns that path and the
            // directory box is ignored.
            String spreadsheet = Path.Combine(exportDirectory.Text, exportFilename.Text);
            // Each export puts its own suffix before ".xlsx", so a name typed without it gets it.
            if (!spreadsheet.EndsWith(".xlsx")) spreadsheet += ".xlsx";

            Cursor.Current = Cursors.WaitCursor;

            // An empty table with the eight export columns; the loop below fills it.
            DataSet dataSet = createExportDataset(currentContest);

            // With no rounds the scalar is null and round 0 is used for the unscored-flight check.
            object maxRoundNumber = eslScoreForm.roundTableAdapter.GetMaxRoundNumber();
            int maxRoundNumberInt = 0;
            if (maxRoundNumber != null)
            {
                maxRoundNumberInt = (int)maxRoundNumber;
            }
            var currentRoundData = new ESLScoreDB.FlightsByRoundDataTable();
            // Loads every flight of the highest-numbered round so its status can be checked before
            // export.
            eslScoreForm.flightsByRoundTableAdapter.Fill(currentRoundData, maxRoundNumberInt);

            // DataTable.Select with a filter expression; any flight whose FlightStatus is not
            // exactly 'Scored' triggers the prompt.
            if (currentRoundData.Select("FlightStatus <> 'Scored'").Count() > 0)
            {
                Cursor.Current = Cursors.Default;
                if (MessageBox.Show("Unscored flights exist!\n" +
                    "Export standings anyway?",
                    "Unscored flights exist",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                {
                    // Answering No leaves the dialog open and writes nothing, so the user can
                    // cancel or retry after scoring.
                    return;
                }
            }

            // Standings are built from the owning form's currentContest rather than this form's
            // field.
            StandingsDetail detail = Standings.getStandingsDetail(eslScoreForm.currentContest, true, -1, true, true);
            // The last entry of roundDictionary is used as the final standings; its
            // CumNormalizedScore values are cumulative totals.
            List<StandingsFlight> flyoffFlights = detail.roundDictionary.Last().Value;
            // The top cumulative score scales Overall Score. Max needs at least one flight, so an
            // empty last round throws here.
            double maxFinalScore = flyoffFlights.Max(p => p.CumNormalizedScore);

            foreach (StandingsFlight row in flyoffFlights)
            {
                var dataRow = dataSet.Tables[0].NewRow();

                // Overall is the place as Standings computed it; Place below is recomputed from
                // scores alone.
                dataRow["Overall"] = row.Place;

                // Any FlightClass other than the three listed leaves Class as DBNull, which the
                // writers turn into an empty string through ToString.
                switch ((FlightClass)detail.pilotDictionary[row.PilotId].FlightClass)
                {
                    case FlightClass.Novice:
                        dataRow["Class"] = "Novice";
                        break;
                    case FlightClass.Sportsman:
                        dataRow["Class"] = "Sportsman";
                        break;
                    case FlightClass.Expert:
                        dataRow["Class"] = "Expert";
                        break;
                }

                dataRow["First Name"] = detail.pilotDictionary[row.PilotId].FirstName;
                dataRow["Last Name"] = detail.pilotDictionary[row.PilotId].LastName;
                dataRow["AMA Number"] = detail.pilotDictionary[row.PilotId].AMANumber;

                dataRow["Contest Score"] = row.CumNormalizedScore;
                // Percentage of the best score: with a best of 1000, a score of 850 gives 85.
                dataRow["Overall Score"] = row.CumNormalizedScore / maxFinalScore * 100;
                // Competition ranking: one plus the number of strictly higher scores. Scores 950,
                // 900, 900, 800 give places 1, 2, 2, 4.
                dataRow["Place"] = (
                    from p in flyoffFlights
                    where p.CumNormalizedScore > row.CumNormalizedScore
                    select p).Count() + 1;

                // Row order follows flyoffFlights, so every writer lists pilots in that order.
                dataSet.Tables[0].Rows.Add(dataRow);
            }

            // Each format is handled on its own; checking none writes no file but still closes
            // with OK.
            if (cbESL.Checked == true)
            {
                // Replace acts on every ".xlsx" in the full path, not only the extension.
                String eslSpreadsheet = spreadsheet.Replace(".xlsx", "-ESL.xlsx");
                // An existing output file is removed first, so each export replaces its earlier
                // copy.
                if (File.Exists(eslSpreadsheet)) File.Delete(eslSpreadsheet);
                // The ESL format uses the blank-template writer; the OLE DB and from-scratch
                // writers below are not called here.
                saveAsESLSpreadsheet3(dataSet, eslSpreadsheet);
                // Opens the written file with the desktop's program for .xlsx.
                ESLScoreForm.openOnDesktop(eslSpreadsheet);
            }
            if (cbALES.Checked == true) 
            {
                String alesSpreadsheet = spreadsheet.Replace(".xlsx", "-ALES.xlsx");
                if (File.Exists(alesSpreadsheet)) File.Delete(alesSpreadsheet);
                saveAsALESSpreadsheet(dataSet, alesSpreadsheet);
                ESLScoreForm.openOnDesktop(alesSpreadsheet);
            }
            if (cbAMA.Checked == true) 
            {
                String amaSpreadsheet = spreadsheet.Replace(".xlsx", "-AMA.xlsx");
                if (File.Exists(amaSpreadsheet)) File.Delete(amaSpreadsheet);
                saveAsAMASpreadsheet(dataSet, amaSpreadsheet);
                ESLScoreForm.openOnDesktop(amaSpreadsheet);
            }

            Cursor.Current = Cursors.Default;
            // Setting DialogResult to OK tells a caller using ShowDialog that the export ran.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Builds a DataSet named after the contest, holding one table named by the contest date
        /// (three-letter month, day and year joined by hyphens) with eight typed columns and no
        /// rows.
        /// </summary>
        private DataSet createExportDataset(Contest currentContest)
        {
            DataSet dataset = new DataSet(currentContest.getName());

            DataTable dataTable = new DataTable(currentContest.date.ToString("MMM-dd-yyyy"));
            dataset.Tables.Add(dataTable);

            // Column order matters to saveAsESLSpreadsheet, which builds its CREATE and INSERT
            // statements in this order.
            dataTable.Columns.Add(new DataColumn("Class", typeof(string)));
            dataTable.Columns.Add(new DataColumn("First Name", typeof(string)));
            dataTable.Columns.Add(new DataColumn("Last Name", typeof(string)));
            dataTable.Columns.Add(new DataColumn("Contest Score", typeof(double)));
            dataTable.Columns.Add(new DataColumn("Overall Score", typeof(double)));
            dataTable.Columns.Add(new DataColumn("Overall", typeof(int)));
            dataTable.Columns.Add(new DataColumn("AMA Number", typeof(string)));
            dataTable.Columns.Add(new DataColumn("Place", typeof(int)));

            return dataset;
        }

        /// <summary>
        /// Opens a folder picker at the current directory; only OK updates the text box and saves
        /// the choice.
        /// </summary>
        private void browseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.SelectedPath = exportDirectory.Text;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                exportDirectory.Text = dialog.SelectedPath;
                // Saved at once, so the next export defaults to this folder even if this dialog is
                // cancelled.
                Properties.Settings.Default.ExportDirectory = exportDirectory.Text;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Reads the rest of the input stream into a new byte array; the input stream itself is
        /// left open.
        /// </summary>
        private static byte[] getStreamBytes(Stream input)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                input.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Fills the embedded AMA template: contest description, date and director in the header,
        /// then one row per pilot from row 13 with place, last and first name, AMA number and
        /// contest score.
        /// </summary>
        private void saveAsAMASpreadsheet(DataSet dataSet, String filename)
        {
            try
            {
                // The template is copied into memory so that the embedded resource is never
                // written to.
                Byte[] bytes = getStreamBytes(Contest.GetEmbeddedFile("com.ZenleTo.ESLScore.ama.xlsx"));

                // A MemoryStream built with no arguments can grow, which the SDK needs when it
                // saves the changed package back into it.
                using (MemoryStream mem = new MemoryStream())
                {
                    mem.Write(bytes, 0, bytes.Length);
                    using (SpreadsheetDocument document = SpreadsheetDocument.Open(mem, true))
                    {
                        WorkbookPart workbookPart = document.WorkbookPart;
                        Workbook workbook = workbookPart.Workbook;

                        // Looks for a sheet named "ALES League" and otherwise falls back to
                        // "Sheet1".
                        Sheet sheet = (from sht in workbook.Descendants<Sheet>()
                                       where sht.Name == "ALES League" // Hate that this sheet is hardcoded.  Create a template that has all of this information and then we don't care where it is.
                                       select sht).FirstOrDefault();

                        if (sheet == null)
                        {
                            // First throws if neither name exists; the catch below then reports
                            // the error and no file is written.
                            sheet = (from sht in workbook.Descendants<Sheet>()
                                     where sht.Name == "Sheet1"
                                     select sht).First(); // Now things really break down.
                        }

                        WorksheetPart worksheetPart = (WorksheetPart)(workbookPart.GetPartById(sheet.Id));
                        // Cells go into the first SheetData of the chosen worksheet.
                        SheetData sheetData = worksheetPart.Worksheet.Elements<SheetData>().FirstOrDefault();

                        // The string overload of SetCellValue adds text to this part, so the
                        // template must already contain a shared string table.
                        SharedStringTablePart sharedStringTablePart = workbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();

                        // Insert values
                        SetCellValue("A", (uint)5, sheetData, sharedStringTablePart, currentContest.getDescription()); // "Name"
                        // Dates are stored as OLE Automation serial numbers (days since 30 Dec
                        // 1899, with the time of day as a fraction), which the template's cell
                        // format shows as a date.
                        SetCellValue("C", (uint)5, sheetData, sharedStringTablePart, currentContest.date.ToOADate()); // "Date"
                        SetCellValue("A", (uint)8, sheetData, sharedStringTablePart, currentContest.CDName); // "Contest Director"

                        // Row 13 is the first data row of this template's layout; each pilot takes
                        // the next row down.
                        uint currentRow = 13;
                        foreach (DataRow rowData in dataSet.Tables[0].Rows)
                        {
                            // The cell holds a boxed int, so it is unboxed to int first; casting
                            // it straight to Double would throw InvalidCastException.
                            SetCellValue("A", currentRow, sheetData, sharedStringTablePart, (Double)(int)rowData["Place"]); // "Place"
                            SetCellValue("B", currentRow, sheetData, sharedStringTablePart, rowData["Last Name"].ToString()); // "LastName"
                            SetCellValue("C", currentRow, sheetData, sharedStringTablePart, rowData["First Name"].ToString()); // "FirstName"
                            SetCellValue("D", currentRow, sheetData, sharedStringTablePart, rowData["AMA Number"].ToString()); // "AMANumber"
                            SetCellValue("E", currentRow, sheetData, sharedStringTablePart, (Double)rowData["Contest Score"]); // "Total"
                            ++currentRow;
                        }

                        // This Formula section annoys me.  Somehow the formulas get converted to values in the Openxml load/save. Go thru the sheet and remove the values of any cells with formulas in them.
                        foreach (var row in worksheetPart.Worksheet.GetFirstChild<SheetData>())
                        {
                            foreach (var cell in row.Elements<Cell>())
                            {
                                // Dropping the cached result leaves only the formula, so the stale
                                // values are not shown before Excel recalculates.
                                if (cell.CellFormula != null && cell.CellValue != null)
                                {
                                    cell.CellValue.Remove();
                                }
                            }
                        }

                        // This bit allows the new values to be recalculated in Excel when loaded.
                        document.WorkbookPart.Workbook.CalculationProperties.ForceFullCalculation = true;
                        // Together with ForceFullCalculation this makes Excel recompute every
                        // formula when the file is opened, so totals reflect the new cells.
                        document.WorkbookPart.Workbook.CalculationProperties.FullCalculationOnLoad = true;

                        // Save mem to file
                        worksheetPart.Worksheet.Save();

                        // Closing the document writes the whole package into mem. After that the
                        // stream position is not at the start; rewinding here makes CopyTo write it all.
                        document.Close();
                        // Any exception in this method is caught below and shown as a message;
                        // okButton_Click then goes on to the next format.
                        mem.Seek(0, SeekOrigin.Begin);
                        using (var fileStream = File.Create(filename))
                            mem.CopyTo(fileStream);
                    }
                }
            }
            catch (Exception e)
            {
                Status.Show("Message", string.Format("ALES Spreadsheet failed: {0}", e.Message));
            }
        }


        /// <summary>
        /// Fills the embedded ALES template: club, contest name, director and date in row 15, then
        /// one row per pilot from row 20 with last and first name, AMA number, MAAC number and
        /// contest score.
        /// </summary>
        private void saveAsALESSpreadsheet(DataSet dataSet, String filename)
        {
            try
            {
                // Same load-modify-copy pattern as the AMA writer, using a different embedded
                // template.
                Byte[] bytes = getStreamBytes(Contest.GetEmbeddedFile("com.ZenleTo.ESLScore.alesleaguesub.xlsx"));
 
                using (MemoryStream mem = new MemoryStream())
                {
                    mem.Write(bytes, 0, bytes.Length);
                    using (SpreadsheetDocument document = SpreadsheetDocument.Open(mem, true))
                    {
                        WorkbookPart workbookPart = document.WorkbookPart;
                        Workbook workbook = workbookPart.Workbook;

                        Sheet sheet = (from sht in workbook.Descendants<Sheet>()
                                       where sht.Name == "ALES League" // Hate that this sheet is hardcoded.  Create a template that has all of this information and then we don't care where it is.
                                       select sht).FirstOrDefault();

                        if (sheet == null)
                        {
                            sheet = (from sht in workbook.Descendants<Sheet>()
                                     where sht.Name == "Sheet1"
                                     select sht).First(); // Now things really break down.
                        }

                        WorksheetPart worksheetPart = (WorksheetPart)(workbookPart.GetPartById(sheet.Id));
                        SheetData sheetData = worksheetPart.Worksheet.Elements<SheetData>().FirstOrDefault();

                        SharedStringTablePart sharedStringTablePart = workbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();

                        // Insert new values
                        SetCellValue("A", (uint)15, sheetData, sharedStringTablePart, currentContest.ClubName); // "ClubName"
                        SetCellValue("C", (uint)15, sheetData, sharedStringTablePart, currentContest.getName()); // "ContestName"
                        SetCellValue("F", (uint)15, sheetData, sharedStringTablePart, currentContest.CDName); // "ContestDirector"
                        // Stored as an OLE Automation serial number, like the AMA header date.
                        SetCellValue("H", (uint)15, sheetData, sharedStringTablePart, currentContest.date.ToOADate()); // "Date"

                        // Row 20 is the first data row of this template; each pilot takes the next
                        // row down.
                        uint currentRow = 20;
                        foreach (DataRow rowData in dataSet.Tables[0].Rows)
                        {
                            // has MAAC - trim it off and push memberID numbers into the next column
                            String amaNumber = rowData["AMA Number"].ToString();
                            String maacNumber = "";
                            // Case-insensitive prefix test: "maac 12345" gives a MAAC number of
                            // "12345" and an empty AMA number, while any other value stays in the
                            // AMA column with an empty MAAC column.
                            if (amaNumber.ToUpper().StartsWith("MAAC "))
                            {
                                // Substring(5) skips the five characters "MAAC " exactly, so the
                                // number begins right after the space.
                                maacNumber = amaNumber.Substring(5);
                                amaNumber = "";
                            }

                            SetCellValue("A", currentRow, sheetData, sharedStringTablePart, rowData["Last Name"].ToString()); // "LastName"
                            SetCellValue("B", currentRow, sheetData, sharedStringTablePart, rowData["First Name"].ToString()); // "FirstName"
                            SetCellValue("C", currentRow, sheetData, sharedStringTablePart, amaNumber); // "AMANumber"
                            SetCellValue("D", currentRow, sheetData, sharedStringTablePart, maacNumber);
                            // Contest Score is stored as a double column, so the cast unboxes it
                            // directly.
                            SetCellValue("E", currentRow, sheetData, sharedStringTablePart, (Double)rowData["Contest Score"]); // "Total"
                            ++currentRow;
                        }

                        // This Formula section annoys me.  Somehow the formulas get converted to values in the Openxml load/save. Go thru the sheet and remove the values of any cells with formulas in them.
                        foreach (var row in worksheetPart.Worksheet.GetFirstChild<SheetData>())
                        {
                            foreach (DocumentFormat.OpenXml.Spreadsheet.Cell cell in row.Elements<DocumentFormat.OpenXml.Spreadsheet.Cell>())
                            {
                                if (cell.CellFormula != null && cell.CellValue != null)
                                {
                                    cell.CellValue.Remove();
                                }
                            }
                        }

                        // This bit allows the new values to be recalculated in Excel when loaded.
                        document.WorkbookPart.Workbook.CalculationProperties.ForceFullCalculation = true;
                        document.WorkbookPart.Workbook.CalculationProperties.FullCalculationOnLoad = true;

                        // Save mem to file
                        worksheetPart.Worksheet.Save();

                        // Closing the document writes the whole package into mem.
                        document.Close();
                        mem.Seek(0, SeekOrigin.Begin);
                        using (var fileStream = File.Create(filename))
                            mem.CopyTo(fileStream);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are reported here and not rethrown, as in the other template writers.
                Status.Show("Message", string.Format("ALES Spreadsheet failed: {0}", e.Message));
            }

        }

        /// <summary>
        /// Writes every table of the DataSet as a worksheet through the ACE OLE DB provider,
        /// creating it with CREATE TABLE and filling it with one parameterized INSERT per row.
        /// </summary>
        private void saveAsESLSpreadsheet(DataSet dataSet, String filename)
        {
            // HDR=YES makes the first sheet row hold the column names, which is how CREATE TABLE
            // records them and INSERT finds them.
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;" +
               "Data Source=" + filename + ";" +
               "Extended Properties=" +
               "\"Excel 12.0 Xml;" +
               "READONLY=FALSE;" +
               "HDR=YES;\"");

            conn.Open();

            string create = "";
            string insert = "";
            string valueList = "";
            foreach (DataTable dataTable in dataSet.Tables)
            {
                // The table name becomes the worksheet name.
                create = "CREATE TABLE [" + dataTable.TableName + "](";  // or sheet name $ 
                insert = "INSERT INTO [" + dataTable.TableName + "](";
                valueList = "";
                int i = 0;
                foreach (DataColumn dataColumn in dataTable.Columns)
                {
                    if (i > 0)
                    {
                        create += ", ";
                        insert += ", ";
                        valueList += ", ";
                    }

                    create += "[" + dataColumn.ColumnName + "] ";
                    insert += "[" + dataColumn.ColumnName + "] ";
                    valueList += "?";

                    // Column types map string to VARCHAR and Int32 to INT; any other type uses its
                    // CLR name, so a double column is declared as Double.
                    if (dataColumn.DataType == typeof(String))
                    {
                        create += "VARCHAR";
                    }
                    else if (dataColumn.DataType == typeof(System.Int32))
                    {
                        create += "INT";
                    }
                    else
                    {
                        // For Contest Score this adds "Double", giving "[Contest Score] Double
                        // NULL".
                        create += dataColumn.DataType.Name;
                    }
                    create += " NULL";
                    ++i;
                }
                create += ")";
                // For two columns this yields "INSERT INTO [t]([Class] , [First Name] ) VALUES (?,
                // ?)".
                insert += ") VALUES (" + valueList + ")";

                OleDbCommand table = new OleDbCommand(create, conn);
                table.ExecuteNonQuery();

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // OLE DB binds '?' markers by position, not by name, so parameters must be
                    // added in the same column order as the INSERT list.
                    OleDbCommand cmd = new OleDbCommand(insert, conn);
                    foreach (DataColumn dataColumn in dataTable.Columns)
                    {
                        cmd.Parameters.Add(new OleDbParameter(dataColumn.ColumnName, dataRow[dataColumn.ColumnName]));
                    }

                    cmd.ExecuteNonQuery();
                }
            }

            // Closing the connection finishes the write to the workbook file.
            conn.Close();
            conn.Dispose();
        }
 

        /// <summary>
        /// Builds a workbook from scratch with one sheet and a new shared string table, writing a
        /// header row and then one row per pilot.
        /// </summary>
        private void saveAsESLSpreadsheet2(DataSet dataSet, String filename)
        {
            // SpreadsheetDocument.Create writes straight to the file path, and Close below
            // completes the package.
            SpreadsheetDocument document = SpreadsheetDocument.Create(filename, SpreadsheetDocumentType.Workbook);
            WorkbookPart workbookPart = document.AddWorkbookPart();
            workbookPart.Workbook = new Workbook();

            //add a new worksheet and use custom prop for id
            WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
            worksheetPart.Worksheet = new Worksheet(new SheetData());

            //  custom file prop
            var documentProperties = document.AddCustomFilePropertiesPart();
            documentProperties.Properties = new DocumentFormat.OpenXml.CustomProperties.Properties();

            // The sheet uses the relationship id the SDK gave the worksheet part.
            var relationId = workbookPart.GetIdOfPart(worksheetPart);

            //Add Sheets to the Workbook.
            String sheetName = dataSet.Tables[0].TableName.Replace('-', '_');
            // The sheet gets SheetId 1 and links to the worksheet part through its relationship
            // id; hyphens in the date-based name become underscores.
            var newSheet = new Sheet() { Id = relationId, SheetId = 1, Name = sheetName };
            Sheets sheets = document.WorkbookPart.Workbook.AppendChild(new Sheets());
            sheets.Append(newSheet);

            SheetData sheetData = worksheetPart.Worksheet.Elements<SheetData>().FirstOrDefault();

            //Prep for Shared Strings Part by creating a new string table
            var shareStringTable = new SharedStringTable();
            SharedStringTablePart sharedStringTablePart = workbookPart.AddNewPart<SharedStringTablePart>();
            //setup the string table with empty table
            SharedStringTable sharedStringTable = new SharedStringTable() { Count = 1, UniqueCount = 1 };
            sharedStringTablePart.SharedStringTable = sharedStringTable;

            // Seven of the eight DataSet columns get headers here; Place is not written.
            SetCellValue("A", (uint)1, sheetData, sharedStringTablePart, "Class");
            SetCellValue("B", (uint)1, sheetData, sharedStringTablePart, "First Name");
            SetCellValue("C", (uint)1, sheetData, sharedStringTablePart, "Last Name");
            SetCellValue("D", (uint)1, sheetData, sharedStringTablePart, "Contest Score");
            SetCellValue("E", (uint)1, sheetData, sharedStringTablePart, "Overall Score");
            SetCellValue("F", (uint)1, sheetData, sharedStringTablePart, "Overall");
            SetCellValue("G", (uint)1, sheetData, sharedStringTablePart, "AMA Number");

            uint currentRow = 2;
            foreach (DataRow rowData in dataSet.Tables[0].Rows)
            {
                SetCellValue("A", currentRow, sheetData, sharedStringTablePart, rowData["Class"].ToString());
                SetCellValue("B", currentRow, sheetData, sharedStringTablePart, rowData["First Name"].ToString());
                SetCellValue("C", currentRow, sheetData, sharedStringTablePart, rowData["Last Name"].ToString());
                SetCellValue("D", currentRow, sheetData, sharedStringTablePart, (Double)rowData["Contest Score"]);
                SetCellValue("E", currentRow, sheetData, sharedStringTablePart, (Double)rowData["Overall Score"]);
                SetCellValue("F", currentRow, sheetData, sharedStringTablePart, (Double)(int)rowData["Overall"]);
                SetCellValue("G", currentRow, sheetData, sharedStringTablePart, rowData["AMA Number"].ToString());

                ++currentRow;
            }

            workbookPart.Workbook.Save();

            // Close the document.
            document.Close();
        }

        /// <summary>
        /// Writes the ESL format into the embedded blank template: renames its sheet after the
        /// contest date, writes a header row, then one row per pilot from row 2.
        /// </summary>
        private void saveAsESLSpreadsheet3(DataSet dataSet, String filename)
        {
            try
            {
                // Same load-modify-copy pattern as the other template writers, using the blank
                // workbook.
                Byte[] bytes = getStreamBytes(Contest.GetEmbeddedFile("com.ZenleTo.ESLScore.blank.xlsx"));

                using (MemoryStream mem = new MemoryStream())
                {
                    mem.Write(bytes, 0, bytes.Length);
                    using (SpreadsheetDocument document = SpreadsheetDocument.Open(mem, true))
                    {
                        WorkbookPart workbookPart = document.WorkbookPart;
                        Workbook workbook = workbookPart.Workbook;
                        // First throws if the template has no sheet with this name; the catch
                        // below reports it.
                        Sheet sheet = (from sht in workbook.Descendants<Sheet>()
                                       where sht.Name == "Sheet1" // sheet name is hardcoded in blank.xlsx
                                       select sht).First();
                        WorksheetPart worksheetPart = (WorksheetPart)(workbookPart.GetPartById(sheet.Id));
                        SheetData sheetData = worksheetPart.Worksheet.Elements<SheetData>().FirstOrDefault();
                        SharedStringTablePart sharedStringTablePart = workbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();

                        // Hyphens in the date-based table name become underscores before the sheet
                        // is renamed.
                        String sheetName = dataSet.Tables[0].TableName.Replace('-', '_');
                        sheet.Name = sheetName;

                        // Row 1 holds the headers; Place is left out of this layout.
                        SetCellValue("A", (uint)1, sheetData, sharedStringTablePart, "Class");
                        SetCellValue("B", (uint)1, sheetData, sharedStringTablePart, "First Name");
                        SetCellValue("C", (uint)1, sheetData, sharedStringTablePart, "Last Name");
                        SetCellValue("D", (uint)1, sheetData, sharedStringTablePart, "Contest Score");
                        SetCellValue("E", (uint)1, sheetData, sharedStringTablePart, "Overall Score");
                        SetCellValue("F", (uint)1, sheetData, sharedStringTablePart, "Overall");
                        SetCellValue("G", (uint)1, sheetData, sharedStringTablePart, "AMA Number");

                        // Data starts right below the header, one row per pilot in DataSet order.
                        uint currentRow = 2;
                        foreach (DataRow rowData in dataSet.Tables[0].Rows)
                        {
                            SetCellValue("A", currentRow, sheetData, sharedStringTablePart, rowData["Class"].ToString());
                            SetCellValue("B", currentRow, sheetData, sharedStringTablePart, rowData["First Name"].ToString());
                            SetCellValue("C", currentRow, sheetData, sharedStringTablePart, rowData["Last Name"].ToString());
                            SetCellValue("D", currentRow, sheetData, sharedStringTablePart, (Double)rowData["Contest Score"]);
                            SetCellValue("E", currentRow, sheetData, sharedStringTablePart, (Double)rowData["Overall Score"]);
                            SetCellValue("F", currentRow, sheetData, sharedStringTablePart, (Double)(int)rowData["Overall"]);
                            SetCellValue("G", currentRow, sheetData, sharedStringTablePart, rowData["AMA Number"].ToString());

                            ++currentRow;
                        }

                        // Both the workbook (with the new sheet name) and the worksheet are saved
                        // before Close writes the package.
                        workbookPart.Workbook.Save();
                        worksheetPart.Worksheet.Save();

                        // Closing the document writes the whole package into mem.
                        document.Close();
                        mem.Seek(0, SeekOrigin.Begin);
                        using (var fileStream = File.Create(filename))
                        {
                            mem.CopyTo(fileStream);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are shown and swallowed, so okButton_Click still goes on to open the
                // expected file name.
                Status.Show("Message", string.Format("ALES Spreadsheet failed: {0}", e.Message));
            }
        }

        /// <summary>
        /// Inerts a value into a specified cell in an OpenXML spreadsheet.
        /// </summary>
        /// <param name="columnName">Name of the column to input into</param>
        /// <param name="rowIndex">Name of the row to input into</param>
        /// <param name="sheetData">Spreadsheet the cell resides in</param>
        /// <param name="value">Value to input</param>
        private static void SetCellValue(string columnName, uint rowIndex, SheetData sheetData, SharedStringTablePart shareStringPart, string value)
        {
            // Insert the text into the SharedStringTablePart.
            int index = InsertSharedStringItem(value, shareStringPart);
            // Stores the text once in the shared string table and writes its index into the cell,
            // typed SharedString; repeated text reuses the same index.
            Cell theCell = InsertCellInWorksheet(columnName, rowIndex, sheetData);
            theCell.CellValue = new DocumentFormat.OpenXml.Spreadsheet.CellValue(index.ToString());
            theCell.DataType = new EnumValue<CellValues>(CellValues.SharedString);
        }
        /// <summary>
        /// Writes a numeric cell directly, without the shared string table, which this overload
        /// never touches.
        /// </summary>
        private static void SetCellValue(string columnName, uint rowIndex, SheetData sheetData, SharedStringTablePart shareStringPart, double value)
        {
            Cell theCell = InsertCellInWorksheet(columnName, rowIndex, sheetData);
            // The invariant culture always writes '.' as the decimal mark, so 85.5 becomes "85.5"
            // even where the system locale would write "85,5".
            theCell.CellValue = new DocumentFormat.OpenXml.Spreadsheet.CellValue(value.ToString(CultureInfo.InvariantCulture));
            theCell.DataType = new EnumValue<CellValues>(CellValues.Number);
        }

        /// <summary>
        /// Insert a new shared string item into an existing SharedStringTable.
        /// </summary>
        /// <param name="text">Text to insert</param>
        private static int InsertSharedStringItem(string text, SharedStringTablePart shareStringPart)
        {
            // If the part does not contain a SharedStringTable, create one.
            if (shareStringPart.SharedStringTable == null)
            {
                // A part with no table gets an empty one, so the search below starts at index 0.
                shareStringPart.SharedStringTable = new DocumentFormat.OpenXml.Spreadsheet.SharedStringTable();
            }

            // i counts items as they are scanned; when no match is found it equals the item count,
            // which is the index of the item appended next.
            int i = 0;

            // Iterate through all the items in the SharedStringTable. If the text already exists, return its index.
            foreach (SharedStringItem item in shareStringPart.SharedStringTable.Elements<SharedStringItem>())
            {
                // Matching compares the full inner text. With items "Class" and "Name", "Name"
                // returns 1, and "Score" is appended and returns 2.
                if (item.InnerText == text)
                {
                    return i;
                }

                i++;
            }

            // The text does not exist in the part. Create the SharedStringItem and return its index.
            shareStringPart.SharedStringTable.AppendChild(new SharedStringItem(new DocumentFormat.OpenXml.Spreadsheet.Text(text)));
            // Saved at once so that the part holds every new string before the document closes.
            shareStringPart.SharedStringTable.Save();

            return i;
        }

        /// <summary>
        /// Determines the cell to be inerted into, creates it if it does not exist.
        /// </summary>
        /// <param name="columnName">Column name of the cell</param>
        /// <param name="rowIndex">Row index of the cell</param>
        /// <param name="sheetData">Sheet data to be inserted into</param>
        private static DocumentFormat.OpenXml.Spreadsheet.Cell InsertCellInWorksheet(string columnName, uint rowIndex, SheetData sheetData)
        {
            // Finds or creates the row with this index, then finds or creates the cell with this
            // reference, keeping the cells of the row in reference order.
            string cellReference = columnName + rowIndex;

            // If the worksheet does not contain a row with the specified row index, insert one.
            DocumentFormat.OpenXml.Spreadsheet.Row row;
            // A row that does not exist yet is appended after all existing rows, so rows appear in
            // sheetData in the order they are first created.
            if (sheetData.Elements<DocumentFormat.OpenXml.Spreadsheet.Row>().Where(r => r.RowIndex == rowIndex).Count() != 0)
            {
                row = sheetData.Elements<DocumentFormat.OpenXml.Spreadsheet.Row>().Where(r => r.RowIndex == rowIndex).First();
            }
            else
            {
                row = new DocumentFormat.OpenXml.Spreadsheet.Row() { RowIndex = rowIndex };
                sheetData.Append(row);
            }

            // If there is not a cell with the specified column name, insert one.  
            if (row.Elements<DocumentFormat.OpenXml.Spreadsheet.Cell>().Where(c => c.CellReference.Value == columnName + rowIndex).Count() > 0)
            {
                // An existing cell is returned as it is; the caller replaces its value and type.
                return row.Elements<DocumentFormat.OpenXml.Spreadsheet.Cell>().Where(c => c.CellReference.Value == cellReference).First();
            }
            else
            {
                // Cells must be in sequential order according to CellReference. Determine where to insert the new cell.
                DocumentFormat.OpenXml.Spreadsheet.Cell refCell = null;
                foreach (DocumentFormat.OpenXml.Spreadsheet.Cell cell in row.Elements<DocumentFormat.OpenXml.Spreadsheet.Cell>())
                {
                    // The new cell goes before the first cell whose reference compares greater,
                    // ignoring case. In a row holding A5 and C5, inserting B5 places it before C5.
                    if (string.Compare(cell.CellReference.Value, cellReference, true) > 0)
                    {
                        refCell = cell;
                        break;
                    }
                }

                DocumentFormat.OpenXml.Spreadsheet.Cell newCell = new DocumentFormat.OpenXml.Spreadsheet.Cell() { CellReference = cellReference };
                // When no later cell exists refCell is null, and the SDK's InsertBefore then
                // appends the new cell at the end of the row.
                row.InsertBefore(newCell, refCell);

                return newCell;
            }
        }
        /// <summary>
        /// Each checkbox saves its own setting at once, so the choice is kept even when the dialog
        /// is cancelled.
        /// </summary>
        private void cbALES_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.SpreadsheetExportALES = cbALES.Checked;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Saves the ESL choice at once, the same way as the ALES checkbox.
        /// </summary>
        private void cbESL_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.SpreadsheetExportESL = cbESL.Checked;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Saves the AMA choice at once, the same way as the other two checkboxes.
        /// </summary>
        private void cbAMA_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.SpreadsheetExportAMA = cbAMA.Checked;
            Properties.Settings.Default.Save();
        }
    }
}
