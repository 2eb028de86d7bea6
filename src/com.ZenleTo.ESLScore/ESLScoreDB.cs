/*
 * Provides typed in-memory tables for a contest file and adapters that move data between them and
 * the Jet database over OLE DB. ESLTable turns a "Name type" list into columns and makes each
 * table create and enumerate its own row class, which most tables give typed properties. Every
 * adapter derives from TableAdapterBase, whose Fill, GetData, Execute, Scalar and generic Update
 * build positional '?' commands on one connection. A call opens that connection only if it is
 * closed and then closes it again. The column constants are shared between tables and adapters, so
 * one spelling of each name serves both the in-memory columns and the SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Typed table in the manner of the designer's: enumerates as its row type, creates typed rows,
    /// and takes its columns as "Name type, ..." (type int, bool, double or DateTime; none = string).
    /// </summary>
    public abstract class ESLTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
    {
        /// <summary>
        /// Only these four type words are known; any other word after a column name throws
        /// KeyNotFoundException when the table is built.
        /// </summary>
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>
        {
            { "int", typeof(int) }, { "bool", typeof(bool) }, { "double", typeof(double) }, { "DateTime", typeof(DateTime) },
        };

        protected ESLTable(string name, string columns)
        {
            TableName = name;
            // Example: "PilotID int, FirstName" gives an int column PilotID and a string column
            // FirstName. Each entry is split at spaces, so a column name cannot contain one and
            // any third word is ignored.
            foreach (string column in columns.Split(','))
            {
                string[] c = column.Trim().Split(' ');
                Columns.Add(c[0], c.Length > 1 ? types[c[1]] : typeof(string));
            }
        }

        /// <summary>
        /// Counts every row in Rows, including rows marked Deleted that have not yet been saved.
        /// </summary>
        public int Count
        {
            get { return Rows.Count; }
        }

        /// <summary>
        /// Tells the DataTable which class its rows are, so NewRow and filling produce TRow
        /// objects.
        /// </summary>
        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            // Row classes have internal constructors taking the DataRowBuilder, so the constructor
            // is found with NonPublic binding. A row class without such a constructor makes row
            // creation fail with MissingMethodException.
            return (TRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { builder }, null);
        }
    }

    /// <summary>Typed DataSet of a contest file (Jet layout version 0.9).</summary>
    public class ESLScoreDB : DataSet
    {
        public ESLScoreDB()
        {
            DataSetName = "ESLScoreDB";
            // Each table's name comes from its own constructor, and the Pilot and FlightsByRound
            // properties look it up by that name.
            Tables.AddRange(new DataTable[] { new ContestDataTable(), new PilotDataTable(), new RoundDataTable(), new FlightDataTable(),
                new FlightAuditDataTable(), new FlightsByRoundDataTable(), new AvailablePilotsDataTable(),
                new PilotCountByFlightClassDataTable(), new FlightAuditUIViewDataTable() });
        }

        public PilotDataTable Pilot
        {
            get { return (PilotDataTable)Tables["Pilot"]; }
        }

        public FlightsByRoundDataTable FlightsByRound
        {
            get { return (FlightsByRoundDataTable)Tables["FlightsByRound"]; }
        }

        /// <summary>
        /// Column lists parsed by ESLTable for the tables below; entries without a type are
        /// strings.
        /// </summary>
        internal const string ContestColumns = "Name, ContestDate DateTime, Description, Format, GroupSize int, StartingGroup, MinLanding int, MaxLanding int, "
            + "Version, LandingFormat, CDeltaMax int, ContestAdminModuleId int, ContestId int, ESLScoreInstanceId int, OnlineEntryAllowed bool, "
            + "FirstDropRound int, SecondDropRound int, ClubName, CDName";
        /// <summary>
        /// FlightsByRound appends to this list, so both flight tables hold the same flight columns
        /// under the same names.
        /// </summary>
        internal const string FlightColumns = "FlightID int, PilotID int, RoundNumber int, GroupCode, WinchNumber int, FlightMinutes int, FlightSeconds int, "
            + "LandingScore int, FlightStatus, FlightIsScored int, RawFlightScore int, RawCombinedScore int, NormalizedScore double, "
            + "CDeltaLandingScore double, NormalizedFlightScore double, NormalizedLandingScore double";
        internal const string FlightAuditColumns = "ESLScoreInstanceID int, FlightAuditId int, PilotId int, PilotLastName, PilotFirstName, UserLastName, "
            + "UserFirstName, RoundNumber int, OrigFlightMinutes int, OrigFlightSeconds int, OrigLandingScore int, FlightMinutes int, FlightSeconds int, "
            + "LandingScore int, ProcessedFlag bool";

        /// <summary>
        /// Has no typed properties; callers read its columns by name.
        /// </summary>
        public class ContestDataTable : ESLTable<ContestRow>
        {
            public ContestDataTable() : base("Contest", ContestColumns) { }
        }

        public class ContestRow : DataRow
        {
            internal ContestRow(DataRowBuilder rb) : base(rb) { }
        }

        /// <summary>Keyed on AMANumber; PilotID is -1 on rows not yet read back, so it is not unique here.</summary>
        public class PilotDataTable : ESLTable<PilotRow>
        {
            public PilotDataTable()
                : base("Pilot", "PilotID int, FirstName, LastName, Channel, StatusDropped bool, FlightClass int, AvgContestScore double, AMANumber, ShortName")
            {
                PrimaryKey = new[] { Columns["AMANumber"] };
                // New rows start undropped rather than DBNull, so the bool cast in
                // PilotRow.StatusDropped succeeds on them.
                Columns["StatusDropped"].DefaultValue = false;
            }
        }

        public class PilotRow : DataRow
        {
            internal PilotRow(DataRowBuilder rb) : base(rb) { }
            /// <summary>
            /// The value-type properties cast directly and throw InvalidCastException on DBNull;
            /// the string properties return null instead.
            /// </summary>
            public int PilotID { get { return (int)this["PilotID"]; } }
            public string FirstName { get { return this["FirstName"] as string; } }
            public string LastName { get { return this["LastName"] as string; } }
            /// <summary>Empty where the pilot has no channel (the designer's NullValue "(Empty)").</summary>
            public string Channel { get { return this["Channel"] as string ?? ""; } }
            public bool StatusDropped { get { return (bool)this["StatusDropped"]; } }
            public int FlightClass { get { return (int)this["FlightClass"]; } }
            public double AvgContestScore { get { return (double)this["AvgContestScore"]; } }
            public string AMANumber { get { return this["AMANumber"] as string; } }
            public string ShortName { get { return this["ShortName"] as string; } }
        }

        public class RoundDataTable : ESLTable<RoundRow>
        {
            /// <summary>
            /// RoundStatus is free text; the adapters test it against values such as 'Scored' and
            /// 'Ready'.
            /// </summary>
            public RoundDataTable() : base("Round", "RoundNumber int, TaskMinutes int, TaskSeconds int, RoundStatus") { }
        }

        public class RoundRow : DataRow
        {
            internal RoundRow(DataRowBuilder rb) : base(rb) { }
            public int RoundNumber { get { return (int)this["RoundNumber"]; } }
            public int TaskMinutes { get { return (int)this["TaskMinutes"]; } }
            public int TaskSeconds { get { return (int)this["TaskSeconds"]; } }
            public string RoundStatus { get { return this["RoundStatus"] as string; } }
        }

        public class FlightDataTable : ESLTable<FlightRow>
        {
            public FlightDataTable() : base("Flight", FlightColumns) { }
        }

        public class FlightRow : DataRow
        {
            internal FlightRow(DataRowBuilder rb) : base(rb) { }
            public int FlightID { get { return (int)this["FlightID"]; } }
            /// <summary>
            /// Writable so a flight can be given to another pilot and saved through
            /// FlightTableAdapter.Update.
            /// </summary>
            public int PilotID { get { return (int)this["PilotID"]; } set { this["PilotID"] = value; } }
            public int RoundNumber { get { return (int)this["RoundNumber"]; } }
            public string GroupCode { get { return this["GroupCode"] as string; } }
            public int WinchNumber { get { return (int)this["WinchNumber"]; } set { this["WinchNumber"] = value; } }
            public int FlightMinutes { get { return (int)this["FlightMinutes"]; } set { this["FlightMinutes"] = value; } }
            public int FlightSeconds { get { return (int)this["FlightSeconds"]; } set { this["FlightSeconds"] = value; } }
            public int LandingScore { get { return (int)this["LandingScore"]; } set { this["LandingScore"] = value; } }
            public string FlightStatus { get { return this["FlightStatus"] as string; } set { this["FlightStatus"] = value; } }
            /// <summary>
            /// An int, not a bool: the adapters write 0 for unscored.
            /// </summary>
            public int FlightIsScored { get { return (int)this["FlightIsScored"]; } set { this["FlightIsScored"] = value; } }
            public int RawCombinedScore { get { return (int)this["RawCombinedScore"]; } }
            public double NormalizedScore { get { return (double)this["NormalizedScore"]; } }
            public double NormalizedFlightScore { get { return (double)this["NormalizedFlightScore"]; } }
            public double NormalizedLandingScore { get { return (double)this["NormalizedLandingScore"]; } }
        }

        public class FlightAuditDataTable : ESLTable<FlightAuditRow>
        {
            public FlightAuditDataTable() : base("FlightAudit", FlightAuditColumns) { }
        }

        public class FlightAuditRow : DataRow
        {
            internal FlightAuditRow(DataRowBuilder rb) : base(rb) { }
            public int ESLScoreInstanceID { get { return (int)this["ESLScoreInstanceID"]; } }
            public int FlightAuditId { get { return (int)this["FlightAuditId"]; } }
            public int PilotId { get { return (int)this["PilotId"]; } }
            public string PilotLastName { get { return this["PilotLastName"] as string; } }
            public string PilotFirstName { get { return this["PilotFirstName"] as string; } }
            public string UserLastName { get { return this["UserLastName"] as string; } }
            public string UserFirstName { get { return this["UserFirstName"] as string; } }
            public int RoundNumber { get { return (int)this["RoundNumber"]; } }
            public int OrigFlightMinutes { get { return (int)this["OrigFlightMinutes"]; } }
            public int OrigFlightSeconds { get { return (int)this["OrigFlightSeconds"]; } }
            public int OrigLandingScore { get { return (int)this["OrigLandingScore"]; } }
            public int FlightMinutes { get { return (int)this["FlightMinutes"]; } }
            public int FlightSeconds { get { return (int)this["FlightSeconds"]; } }
            public int LandingScore { get { return (int)this["LandingScore"]; } }
            public bool ProcessedFlag { get { return (bool)this["ProcessedFlag"]; } set { this["ProcessedFlag"] = value; } }
        }

        /// <summary>Flights joined with their pilot and round; scoring writes into these rows.</summary>
        public class FlightsByRoundDataTable : ESLTable<FlightsByRoundRow>
        {
            public FlightsByRoundDataTable()
                : base("FlightsByRound", FlightColumns + ", ShortName, Channel, FlightClass int, TaskMinutes int, TaskSeconds int") { }
        }

        public class FlightsByRoundRow : DataRow
        {
            internal FlightsByRoundRow(DataRowBuilder rb) : base(rb) { }
            public int FlightID { get { return (int)this["FlightID"]; } }
            public int PilotID { get { return (int)this["PilotID"]; } }
            public int RoundNumber { get { return (int)this["RoundNumber"]; } }
            public string GroupCode { get { return this["GroupCode"] as string; } }
            public string ShortName { get { return this["ShortName"] as string; } }
            /// <summary>
            /// Read-only here; scoring results reach the file through
            /// FlightsByRoundTableAdapter.UpdateFlightScores rather than through these rows.
            /// </summary>
            public int FlightIsScored { get { return (int)this["FlightIsScored"]; } }
        }

        public class AvailablePilotsDataTable : ESLTable<DataRow>
        {
            /// <summary>
            /// Holds only PilotID, in the order AvailablePilotsTableAdapter returns.
            /// </summary>
            public AvailablePilotsDataTable() : base("AvailablePilots", "PilotID int") { }
        }

        public class PilotCountByFlightClassDataTable : ESLTable<DataRow>
        {
            public PilotCountByFlightClassDataTable() : base("PilotCountByFlightClass", "FlightClass int, PilotCount int") { }
        }

        /// <summary>In memory only: the online score entries as the review grid shows them.</summary>
        public class FlightAuditUIViewDataTable : ESLTable<FlightAuditUIViewRow>
        {
            public FlightAuditUIViewDataTable()
                : base("FlightAuditUIView", "ProcessedFlag bool, RoundNumber int, PilotName, Time, Landing, TimerName, PrevTime, PrevLanding, FlightAuditId int, PilotId int") { }

            public void AddFlightAuditUIViewRow(FlightAuditUIViewRow row)
            {
                // Rows added here are never written to the file, since no adapter covers this
                // table.
                Rows.Add(row);
            }
        }

        public class FlightAuditUIViewRow : DataRow
        {
            internal FlightAuditUIViewRow(DataRowBuilder rb) : base(rb) { }
            public int FlightAuditId { get { return (int)this["FlightAuditId"]; } set { this["FlightAuditId"] = value; } }
            public int PilotId { get { return (int)this["PilotId"]; } set { this["PilotId"] = value; } }
            public bool ProcessedFlag { get { return (bool)this["ProcessedFlag"]; } set { this["ProcessedFlag"] = value; } }
            public int RoundNumber { get { return (int)this["RoundNumber"]; } set { this["RoundNumber"] = value; } }
            public string PilotName { get { return this["PilotName"] as string; } set { this["PilotName"] = value; } }
            public string Time { get { return this["Time"] as string; } set { this["Time"] = value; } }
            public string Landing { get { return this["Landing"] as string; } set { this["Landing"] = value; } }
            public string TimerName { get { return this["TimerName"] as string; } set { this["TimerName"] = value; } }
            public string PrevTime { get { return this["PrevTime"] as string; } set { this["PrevTime"] = value; } }
            public string PrevLanding { get { return this["PrevLanding"] as string; } set { this["PrevLanding"] = value; } }
        }
    }
}

namespace com.ZenleTo.ESLScore.ESLScoreDBTableAdapters
{
    /// <summary>
    /// What the designer's TableAdapters share: a lazily made connection, opened and closed around
    /// each call, and Jet SQL with '?' parameters.
    /// </summary>
    public abstract class TableAdapterBase
    {
        /// <summary>
        /// Created empty on first use; a connection string must be set on it before any call can
        /// open it.
        /// </summary>
        OleDbConnection connection;

        public OleDbConnection Connection
        {
            // Shared by every call on this adapter instance, so setting Connection points all its
            // queries at one file.
            get { return connection ?? (connection = new OleDbConnection()); }
            set { connection = value; }
        }

        /// <summary>
        /// Default true; with false, Fill keeps the table's earlier rows and adds the new ones to
        /// them.
        /// </summary>
        public bool ClearBeforeFill { get; set; } = true;

        protected int Fill(DataTable table, string sql, params object[] values)
        {
            if (ClearBeforeFill) table.Clear();
            return OleDbDataAdapter.Fill(table, Command(sql, values));
        }

        protected T GetData<T>(string sql, params object[] values) where T : DataTable, new()
        {
            // A fresh table on every call, so nothing earlier is kept and ClearBeforeFill plays no
            // part.
            T table = new T();
            OleDbDataAdapter.Fill(table, Command(sql, values));
            return table;
        }

        protected int Execute(string sql, params object[] values)
        {
            // Returns the number of rows the command reports affected.
            return Run(() => Command(sql, values).ExecuteNonQuery());
        }

        /// <summary>The first value of the query; null where there is no row or the value is NULL.</summary>
        protected object Scalar(string sql, params object[] values)
        {
            object v = Run(() => Command(sql, values).ExecuteScalar());
            // ExecuteScalar gives null for no row and DBNull for a NULL value, and both come back
            // as null, so callers test only for null. Example: MAX over an empty table yields
            // NULL, returned as null.
            return v is DBNull ? null : v;
        }

        /// <summary>
        /// Saves added, changed and deleted rows: INSERT of the columns, UPDATE and DELETE by the original
        /// key (no key: the table's single row).
        /// </summary>
        protected int Update(IEnumerable<DataRow> rows, string table, string key, string columns)
        {
            // Trimmed names are used to build SET clauses and placeholders; the untrimmed string
            // still serves as the INSERT column list.
            string[] cols = columns.Split(',').Select(c => c.Trim()).ToArray();
            return Run(() =>
            {
                int n = 0;
                // A copy is taken first because AcceptChanges on a deleted row removes it from its
                // table, which would disturb enumeration of the table's own Rows.
                foreach (DataRow row in rows.ToList())
                {
                    // With no key, as for Contest, UPDATE and DELETE carry no WHERE and act on
                    // every row of the table.
                    string where = key == null ? "" : " WHERE " + key + " = ?";
                    // The original value is used, so a row whose key was edited in memory is still
                    // found under its stored key; added rows have no original version.
                    object original = key == null || row.RowState == DataRowState.Added ? null : row[key, DataRowVersion.Original];
                    // Current values of a deleted row cannot be read, so deleted rows get nulls
                    // here and this list is replaced below.
                    List<object> values = cols.Select(c => row.RowState == DataRowState.Deleted ? null : row[c]).ToList();
                    string sql;
                    switch (row.RowState)
                    {
                        case DataRowState.Added:
                            // Example: columns "A, B" give INSERT INTO T (A, B) VALUES (?, ?).
                            sql = "INSERT INTO " + table + " (" + columns + ") VALUES (" + string.Join(", ", cols.Select(c => "?")) + ")";
                            break;
                        case DataRowState.Modified:
                            sql = "UPDATE " + table + " SET " + string.Join(", ", cols.Select(c => c + " = ?")) + where;
                            // Parameters are positional, so the key value goes last to match the
                            // WHERE placeholder after the SET values.
                            values.Add(original);
                            break;
                        case DataRowState.Deleted:
                            sql = "DELETE FROM " + table + where;
                            // Only the key is bound, since DELETE has a single placeholder.
                            values = new List<object> { original };
                            break;
                        default:
                            // Unchanged and detached rows are skipped with no command and no
                            // AcceptChanges.
                            continue;
                    }
                    n += Command(sql, values.ToArray()).ExecuteNonQuery();
                    // a new row takes the number the database gave it, so later edits and deletes find it
                    if (row.RowState == DataRowState.Added && key != null && row.Table.Columns[key].AutoIncrement)
                        row[key] = Command("SELECT MAX(" + key + ") FROM " + table, new object[0]).ExecuteScalar();
                    // Marks the row saved so a second Update does not write it again; a deleted
                    // row leaves the table at this point.
                    row.AcceptChanges();
                }
                // The total of rows affected across all the commands; skipped rows add nothing.
                return n;
            });
        }

        OleDbCommand Command(string sql, object[] values)
        {
            OleDbCommand command = new OleDbCommand(sql, Connection);
            // Values bind by position, not by name: each '?' takes the next value in order, and
            // null becomes DBNull so it is stored as NULL.
            foreach (object v in values) command.Parameters.AddWithValue("?", v ?? DBNull.Value);
            return command;
        }

        T Run<T>(Func<T> action)
        {
            // Only a connection this call opened is closed afterwards, so a caller that opened it
            // first keeps it open across several calls.
            bool open = Connection.State == ConnectionState.Closed;
            if (open) Connection.Open();
            try
            {
                return action();
            }
            finally
            {
                if (open) Connection.Close();
            }
        }
    }

    public class ContestTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The same order as ContestColumns in ESLScoreDB, without the type words.
        /// </summary>
        const string Columns = "Name, ContestDate, Description, Format, GroupSize, StartingGroup, MinLanding, MaxLanding, Version, LandingFormat, "
            + "CDeltaMax, ContestAdminModuleId, ContestId, ESLScoreInstanceId, OnlineEntryAllowed, FirstDropRound, SecondDropRound, ClubName, CDName";

        public ESLScoreDB.ContestDataTable GetData()
        {
            // No ORDER BY or WHERE; every Contest row is returned.
            return GetData<ESLScoreDB.ContestDataTable>("SELECT " + Columns + " FROM Contest");
        }

        public int Update(DataRow row)
        {
            // No key, so the UPDATE has no WHERE and writes these values into every Contest row.
            return Update(new[] { row }, "Contest", null, Columns);
        }

        public int Update(ESLScoreDB.ContestDataTable table)
        {
            return Update(table.Rows.Cast<DataRow>(), "Contest", null, Columns);
        }

        /// <summary>Adds the contest row of a new file; OnlineEntryAllowed and the drop rounds take their defaults.</summary>
        public int Insert1(string Name, DateTime? ContestDate, string Description, string Format, int GroupSize, string StartingGroup,
            int MinLanding, int MaxLanding, string Version, string LandingFormat, int CDeltaMax, int ContestAdminModuleId, int ContestId,
            int ESLScoreInstanceId, string ClubName, string CDName)
        {
            // Sixteen values for sixteen placeholders in column order; a null ContestDate is
            // stored as NULL, and the Contest columns left out here are not set.
            return Execute("INSERT INTO Contest (Name, ContestDate, Description, Format, GroupSize, StartingGroup, MinLanding, MaxLanding, Version, "
                + "LandingFormat, CDeltaMax, ContestAdminModuleId, ContestId, ESLScoreInstanceId, ClubName, CDName) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                Name, ContestDate, Description, Format, GroupSize, StartingGroup, MinLanding, MaxLanding, Version, LandingFormat, CDeltaMax,
                ContestAdminModuleId, ContestId, ESLScoreInstanceId, ClubName, CDName);
        }
    }

    public class PilotTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The ORDER BY is part of this constant, so no WHERE can be appended to it.
        /// </summary>
        const string Select = "SELECT PilotID, FirstName, LastName, Channel, StatusDropped, FlightClass, AvgContestScore, AMANumber, "
            + "LastName & ', ' & FirstName AS ShortName FROM Pilot ORDER BY LastName, FirstName";
        /// <summary>
        /// PilotID is left out, so the database assigns it on insert.
        /// </summary>
        const string Columns = "FirstName, LastName, Channel, StatusDropped, FlightClass, AvgContestScore, AMANumber";

        public int Fill(ESLScoreDB.PilotDataTable table)
        {
            // ClearBeforeFill decides whether the table's earlier pilots are kept.
            return Fill(table, Select);
        }

        public ESLScoreDB.PilotDataTable GetData()
        {
            return GetData<ESLScoreDB.PilotDataTable>(Select);
        }

        /// <summary>Saves the Pilot table of the DataSet; new pilots get their PilotID from the file.</summary>
        public int Update(ESLScoreDB dataSet)
        {
            // Rows are matched on their original AMANumber, so a pilot whose AMA number was
            // changed in memory still updates the stored pilot.
            return Update(dataSet.Pilot.Rows.Cast<DataRow>(), "Pilot", "AMANumber", Columns);
        }

        public int Insert(string FirstName, string LastName, string Channel, bool StatusDropped, int FlightClass, double AvgContestScore, string AMANumber)
        {
            // Seven values for seven placeholders, in the order of Columns.
            return Execute("INSERT INTO Pilot (" + Columns + ") VALUES (?, ?, ?, ?, ?, ?, ?)",
                FirstName, LastName, Channel, StatusDropped, FlightClass, AvgContestScore, AMANumber);
        }

        /// <summary>Throws for a pilot who has flights (the file relates Flight.PilotID to Pilot).</summary>
        public int DeleteQuery(string AMANumber)
        {
            return Execute("DELETE FROM Pilot WHERE AMANumber = ?", AMANumber);
        }

        public int UpdatePilotStatusDropped(bool StatusDropped, int PilotID)
        {
            // Matches on PilotID; zero is returned when no pilot has that id.
            return Execute("UPDATE Pilot SET StatusDropped = ? WHERE PilotID = ?", StatusDropped, PilotID);
        }

        public int UpdatePilotByAMANumber(string FirstName, string LastName, string Channel, int? FlightClass, string AMANumber, string Original_AMANumber)
        {
            // Matching on Original_AMANumber lets the AMA number itself be changed; a null
            // FlightClass is stored as NULL.
            return Execute("UPDATE Pilot SET FirstName = ?, LastName = ?, Channel = ?, FlightClass = ?, AMANumber = ? WHERE AMANumber = ?",
                FirstName, LastName, Channel, FlightClass, AMANumber, Original_AMANumber);
        }

        public int DeletePilotByPilotId(int PilotID)
        {
            return Execute("DELETE FROM Pilot WHERE PilotID = ?", PilotID);
        }
    }

    public class RoundTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// RoundStatus comes back as stored; GetMaxScoredRoundNumber tests it for 'Scored'.
        /// </summary>
        const string Select = "SELECT RoundNumber, TaskMinutes, TaskSeconds, RoundStatus FROM Round";

        public int Fill(ESLScoreDB.RoundDataTable table)
        {
            return Fill(table, Select + " ORDER BY RoundNumber");
        }

        public ESLScoreDB.RoundDataTable GetData()
        {
            return GetData<ESLScoreDB.RoundDataTable>(Select + " ORDER BY RoundNumber");
        }

        public ESLScoreDB.RoundDataTable GetDataByRoundNumber(int RoundNumber)
        {
            // An empty table when the round does not exist.
            return GetData<ESLScoreDB.RoundDataTable>(Select + " WHERE RoundNumber = ?", RoundNumber);
        }

        /// <summary>Null when there are no rounds.</summary>
        public object GetMaxRoundNumber()
        {
            return Scalar("SELECT MAX(RoundNumber) FROM Round");
        }

        public object GetMinRoundNumber()
        {
            // Like the maximum, null when there are no rounds.
            return Scalar("SELECT MIN(RoundNumber) FROM Round");
        }

        public object GetMaxScoredRoundNumber()
        {
            // Null when no round has status 'Scored'; the text must match exactly.
            return Scalar("SELECT MAX(RoundNumber) FROM Round WHERE RoundStatus = 'Scored'");
        }

        public int Insert(int RoundNumber, int TaskMinutes, int TaskSeconds, string RoundStatus)
        {
            return Execute("INSERT INTO Round (RoundNumber, TaskMinutes, TaskSeconds, RoundStatus) VALUES (?, ?, ?, ?)",
                RoundNumber, TaskMinutes, TaskSeconds, RoundStatus);
        }

        public int UpdateTaskMinutesSecondsByRoundNumber(int TaskMinutes, int TaskSeconds, int RoundNumber)
        {
            return Execute("UPDATE Round SET TaskMinutes = ?, TaskSeconds = ? WHERE RoundNumber = ?", TaskMinutes, TaskSeconds, RoundNumber);
        }

        public int UpdateRoundStatusByRoundNumber(string RoundStatus, int RoundNumber)
        {
            // Zero rows change when the round number is not stored.
            return Execute("UPDATE Round SET RoundStatus = ? WHERE RoundNumber = ?", RoundStatus, RoundNumber);
        }

        public int DeleteRoundByRoundNumber(int RoundNumber)
        {
            // Removes only the Round row; its flights are removed separately through
            // FlightTableAdapter.DeleteFlightByRound.
            return Execute("DELETE FROM Round WHERE RoundNumber = ?", RoundNumber);
        }
    }

    public class FlightTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// FlightID is left out because the database assigns it.
        /// </summary>
        const string Columns = "PilotID, RoundNumber, GroupCode, WinchNumber, FlightMinutes, FlightSeconds, LandingScore, FlightStatus, FlightIsScored, "
            + "RawFlightScore, RawCombinedScore, NormalizedScore, CDeltaLandingScore, NormalizedFlightScore, NormalizedLandingScore";
        const string Select = "SELECT FlightID, " + Columns + " FROM Flight";

        public ESLScoreDB.FlightDataTable GetData()
        {
            // Ordered by FlightID, so flights come back in the order they were stored.
            return GetData<ESLScoreDB.FlightDataTable>(Select + " ORDER BY FlightID");
        }

        public ESLScoreDB.FlightDataTable GetDataByPilotAndRound(int PilotID, int RoundNumber)
        {
            return GetData<ESLScoreDB.FlightDataTable>(Select + " WHERE PilotID = ? AND RoundNumber = ? ORDER BY FlightID", PilotID, RoundNumber);
        }

        /// <summary>Null when the round has no flights.</summary>
        public string GetMaxGroupCodeForRound(int RoundNumber)
        {
            // MAX compares group codes as text: 'B' beats 'A', and '9' beats '10'.
            return (string)Scalar("SELECT MAX(GroupCode) FROM Flight WHERE RoundNumber = ?", RoundNumber);
        }

        public DataTable GetListOfRoundsAndGroups()
        {
            // A plain DataTable with one row per distinct round and group, ordered by round, then
            // group.
            return GetData<DataTable>("SELECT DISTINCT RoundNumber, GroupCode FROM Flight ORDER BY RoundNumber, GroupCode");
        }

        /// <summary>A new flight; its times and scores start at 0.</summary>
        public int InsertFlight(int PilotID, int RoundNumber, string GroupCode, int WinchNumber, string FlightStatus)
        {
            return Execute("INSERT INTO Flight (PilotID, RoundNumber, GroupCode, WinchNumber, FlightStatus) VALUES (?, ?, ?, ?, ?)",
                PilotID, RoundNumber, GroupCode, WinchNumber, FlightStatus);
        }

        public int DeleteFlightByRound(int RoundNumber)
        {
            // Removes all flights of the round, scored or not.
            return Execute("DELETE FROM Flight WHERE RoundNumber = ?", RoundNumber);
        }

        public int DeleteFlightByFlightId(int FlightID)
        {
            return Execute("DELETE FROM Flight WHERE FlightID = ?", FlightID);
        }

        public int Update(DataRow row)
        {
            // Saved by original FlightID; a new row gets its stored FlightID read back through the
            // auto-increment check in the base Update only if its FlightID column auto-increments
            // in memory.
            return Update(new[] { row }, "Flight", "FlightID", Columns);
        }
    }

    public class FlightsByRoundTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// The parentheses around the first join let Jet join three tables; a flight whose pilot or
        /// round is missing is left out by the inner joins.
        /// </summary>
        const string Select = "SELECT Flight.FlightID, Flight.PilotID, Flight.RoundNumber, Flight.GroupCode, Flight.WinchNumber, Flight.FlightMinutes, "
            + "Flight.FlightSeconds, Flight.LandingScore, Flight.FlightStatus, Flight.FlightIsScored, Flight.RawFlightScore, Flight.RawCombinedScore, "
            + "Flight.NormalizedScore, Flight.CDeltaLandingScore, Flight.NormalizedFlightScore, Flight.NormalizedLandingScore, "
            + "Pilot.LastName & ', ' & Pilot.FirstName AS ShortName, Pilot.Channel, Pilot.FlightClass, Round.TaskMinutes, Round.TaskSeconds "
            + "FROM (Flight INNER JOIN Pilot ON Flight.PilotID = Pilot.PilotID) INNER JOIN Round ON Flight.RoundNumber = Round.RoundNumber";

        public int Fill(ESLScoreDB.FlightsByRoundDataTable table, int RoundNumber)
        {
            // Ordered by group, then winch, so each group's flights come out together.
            return Fill(table, Select + " WHERE Flight.RoundNumber = ? ORDER BY Flight.GroupCode, Flight.WinchNumber", RoundNumber);
        }

        public ESLScoreDB.FlightsByRoundDataTable GetData(int RoundNumber)
        {
            return GetData<ESLScoreDB.FlightsByRoundDataTable>(Select + " WHERE Flight.RoundNumber = ? ORDER BY Flight.GroupCode, Flight.WinchNumber", RoundNumber);
        }

        public ESLScoreDB.FlightsByRoundDataTable GetAllFlights()
        {
            // Every round's flights, ordered by round, group, then winch.
            return GetData<ESLScoreDB.FlightsByRoundDataTable>(Select + " ORDER BY Flight.RoundNumber, Flight.GroupCode, Flight.WinchNumber");
        }

        public int UpdateFlightStatusTimeAndLanding(string FlightStatus, int FlightMinutes, int FlightSeconds, int LandingScore, int FlightID)
        {
            // Writes what was entered for one flight; its scores stay as they were until scoring
            // runs again.
            return Execute("UPDATE Flight SET FlightStatus = ?, FlightMinutes = ?, FlightSeconds = ?, LandingScore = ? WHERE FlightID = ?",
                FlightStatus, FlightMinutes, FlightSeconds, LandingScore, FlightID);
        }

        public int UpdateFlightScores(int RawFlightScore, int RawCombinedScore, decimal NormalizedScore, int FlightIsScored, string FlightStatus,
            decimal CDeltaLandingScore, decimal NormalizedFlightScore, decimal NormalizedLandingScore, int FlightID)
        {
            // Writes one flight's computed scores and status; time and landing are left as
            // entered.
            return Execute("UPDATE Flight SET RawFlightScore = ?, RawCombinedScore = ?, NormalizedScore = ?, FlightIsScored = ?, FlightStatus = ?, "
                + "CDeltaLandingScore = ?, NormalizedFlightScore = ?, NormalizedLandingScore = ? WHERE FlightID = ?",
                RawFlightScore, RawCombinedScore, NormalizedScore, FlightIsScored, FlightStatus, CDeltaLandingScore, NormalizedFlightScore,
                NormalizedLandingScore, FlightID);
        }

        /// <summary>Scored flights of the group go back to Flown; flights not yet flown stay Ready.</summary>
        public int UnscoreFlightsInGroupForRound(string GroupCode, int RoundNumber)
        {
            // Example: a group of three with two flights Scored and one Ready gets the two Scored
            // ones set to Flown and unscored, while the Ready one stays as it is.
            return Execute("UPDATE Flight SET FlightIsScored = 0, FlightStatus = 'Flown' WHERE GroupCode = ? AND RoundNumber = ? AND FlightStatus = 'Scored'",
                GroupCode, RoundNumber);
        }

        /// <summary>The flight becomes Ready again with its time, landing and scores cleared.</summary>
        public int UpdateFlightRemoveScore(int FlightID)
        {
            return Execute("UPDATE Flight SET FlightStatus = 'Ready', FlightIsScored = 0, FlightMinutes = 0, FlightSeconds = 0, LandingScore = 0, "
                + "RawFlightScore = 0, RawCombinedScore = 0, NormalizedScore = 0, CDeltaLandingScore = 0, NormalizedFlightScore = 0, "
                + "NormalizedLandingScore = 0 WHERE FlightID = ?", FlightID);
        }

        public int UpdateFlightGroupCodeByFlightID(string GroupCode, int FlightID)
        {
            // Moves one flight to another group without touching its times or scores.
            return Execute("UPDATE Flight SET GroupCode = ? WHERE FlightID = ?", GroupCode, FlightID);
        }
    }

    public class FlightAuditTableAdapter : TableAdapterBase
    {
        const string Columns = "ESLScoreInstanceID, FlightAuditId, PilotId, PilotLastName, PilotFirstName, UserLastName, UserFirstName, RoundNumber, "
            + "OrigFlightMinutes, OrigFlightSeconds, OrigLandingScore, FlightMinutes, FlightSeconds, LandingScore, ProcessedFlag";

        public ESLScoreDB.FlightAuditDataTable GetData()
        {
            return GetData<ESLScoreDB.FlightAuditDataTable>("SELECT " + Columns + " FROM FlightAudit ORDER BY FlightAuditId");
        }

        public ESLScoreDB.FlightAuditDataTable GetDataByFlightAuditId(int FlightAuditId)
        {
            // An empty table when no entry has that id.
            return GetData<ESLScoreDB.FlightAuditDataTable>("SELECT " + Columns + " FROM FlightAudit WHERE FlightAuditId = ?", FlightAuditId);
        }

        /// <summary>Throws when the FlightAuditId is already stored.</summary>
        public int InsertFlightAudit(int ESLScoreInstanceID, int FlightAuditId, string PilotLastName, string PilotFirstName, string UserLastName,
            string UserFirstName, int RoundNumber, int OrigFlightMinutes, int OrigFlightSeconds, int OrigLandingScore, int FlightMinutes,
            int FlightSeconds, int LandingScore, bool ProcessedFlag, int PilotId)
        {
            return Execute("INSERT INTO FlightAudit (ESLScoreInstanceID, FlightAuditId, PilotLastName, PilotFirstName, UserLastName, UserFirstName, "
                + "RoundNumber, OrigFlightMinutes, OrigFlightSeconds, OrigLandingScore, FlightMinutes, FlightSeconds, LandingScore, ProcessedFlag, PilotId) "
                + "VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                ESLScoreInstanceID, FlightAuditId, PilotLastName, PilotFirstName, UserLastName, UserFirstName, RoundNumber, OrigFlightMinutes,
                OrigFlightSeconds, OrigLandingScore, FlightMinutes, FlightSeconds, LandingScore, ProcessedFlag, PilotId);
        }

        public int DeleteFlightAuditByFlightAuditId(int FlightAuditId)
        {
            // Zero rows change when the id is not stored.
            return Execute("DELETE FROM FlightAudit WHERE FlightAuditId = ?", FlightAuditId);
        }

        public int Update(DataRow row)
        {
            // FlightAuditId is both written as a column and used as the key; it does not
            // auto-increment in memory, so no number is read back.
            return Update(new[] { row }, "FlightAudit", "FlightAuditId", Columns);
        }
    }

    public class AvailablePilotsTableAdapter : TableAdapterBase
    {
        /// <summary>Pilots not dropped (the drone placeholder is dropped), in the order they were entered.</summary>
        public int Fill(ESLScoreDB.AvailablePilotsDataTable table)
        {
            // StatusDropped is matched against Jet's false literal; pilots added later have higher
            // PilotIDs and come last.
            return Fill(table, "SELECT PilotID FROM Pilot WHERE StatusDropped = false ORDER BY PilotID");
        }
    }

    public class PilotCountByFlightClassTableAdapter : TableAdapterBase
    {
        /// <summary>One row per flight class of the contest's pilots, the drone placeholder left out.</summary>
        public int Fill(ESLScoreDB.PilotCountByFlightClassDataTable table)
        {
            // The drone placeholder is recognised by its AMA number '<DRONE>'; COUNT(*) counts
            // every other pilot in each class, dropped ones included.
            return Fill(table, "SELECT FlightClass, COUNT(*) AS PilotCount FROM Pilot WHERE AMANumber <> '<DRONE>' GROUP BY FlightClass");
        }
    }
}
