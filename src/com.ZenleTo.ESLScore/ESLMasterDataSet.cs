/*
 * Defines the in-memory Pilot and WebProvider tables of the master database and the adapters that
 * read and write them through the shared TableAdapterBase. ESLTable parses each table's column
 * list string. Each adapter's Columns constant names the fields it inserts and updates, leaving
 * out the auto-numbered key. Rows added in memory get negative keys until Update saves them and
 * reads back the number the database gave.
 */
using System.Data;
using System.Linq;
using com.ZenleTo.ESLScore.ESLScoreDBTableAdapters;

namespace com.ZenleTo.ESLScore
{
    /// <summary>Typed DataSet of the master database: all known pilots and the contest web sites.</summary>
    public class ESLMasterDataSet : DataSet
    {
        public ESLMasterDataSet()
        {
            DataSetName = "ESLMasterDataSet";
            // The names given in the table constructors are the ones the Pilot and WebProvider
            // properties look up.
            Tables.Add(new PilotDataTable());
            Tables.Add(new WebProviderDataTable());
        }

        public PilotDataTable Pilot
        {
            get { return (PilotDataTable)Tables["Pilot"]; }
        }

        public WebProviderDataTable WebProvider
        {
            get { return (WebProviderDataTable)Tables["WebProvider"]; }
        }

        /// <summary>Keyed on AMANumber; rows added here count PilotID down from -1 until saved.</summary>
        public class PilotDataTable : ESLTable<DataRow>
        {
            public PilotDataTable()
                : base("Pilot", "PilotID int, FirstName, LastName, AMANumber, FlightClass int, Channel, AvgContestScore double, ShortName")
            {
                // The primary key makes AMA numbers unique in memory: adding a second row with the
                // same AMANumber throws a ConstraintException.
                PrimaryKey = new[] { Columns["AMANumber"] };
                Columns["PilotID"].AutoIncrement = true;
                // A seed and step of -1 give new rows -1, -2, -3 and so on, which cannot clash
                // with the positive keys read from the database.
                Columns["PilotID"].AutoIncrementSeed = -1;
                Columns["PilotID"].AutoIncrementStep = -1;
            }
        }

        public class WebProviderDataTable : ESLTable<WebProviderRow>
        {
            public WebProviderDataTable()
                : base("WebProvider", "ProviderId int, ProviderType int, ImplName, DisplayName, Host, Path1, Path2, Login, EncryptedPassword")
            {
                PrimaryKey = new[] { Columns["ProviderId"] };
                Columns["ProviderId"].AutoIncrement = true;
                Columns["ProviderId"].AutoIncrementSeed = -1;
                Columns["ProviderId"].AutoIncrementStep = -1;
            }
        }

        public class WebProviderRow : DataRow
        {
            internal WebProviderRow(DataRowBuilder rb) : base(rb) { }
            /// <summary>
            /// The int properties throw on a DBNull value, while the string properties return null
            /// through as.
            /// </summary>
            public int ProviderId { get { return (int)this["ProviderId"]; } }
            public int ProviderType { get { return (int)this["ProviderType"]; } }
            public string ImplName { get { return this["ImplName"] as string; } }
            public string DisplayName { get { return this["DisplayName"] as string; } }
            public string Host { get { return this["Host"] as string; } }
            public string Path1 { get { return this["Path1"] as string; } }
            public string Path2 { get { return this["Path2"] as string; } }
            public string Login { get { return this["Login"] as string; } set { this["Login"] = value; } }
            public string EncryptedPassword { get { return this["EncryptedPassword"] as string; } set { this["EncryptedPassword"] = value; } }
        }
    }
}

namespace com.ZenleTo.ESLScore.ESLMasterDataSetTableAdapters
{
    public class PilotTableAdapter : TableAdapterBase
    {
        /// <summary>
        /// ShortName is built with Jet's &amp; concatenation as "LastName, FirstName"; it is not in
        /// Columns, so it is read but never written.
        /// </summary>
        const string Select = "SELECT PilotID, FirstName, LastName, AMANumber, FlightClass, Channel, AvgContestScore, "
            + "LastName & ', ' & FirstName AS ShortName FROM Pilot";
        /// <summary>
        /// PilotID is left out of inserts and updates because the database assigns it.
        /// </summary>
        const string Columns = "FirstName, LastName, AMANumber, FlightClass, Channel, AvgContestScore";

        public int Fill(ESLMasterDataSet.PilotDataTable table)
        {
            return Fill(table, Select + " ORDER BY LastName, FirstName");
        }

        public ESLMasterDataSet.PilotDataTable GetDataByPilotID(int PilotID)
        {
            // Returns a new table each call; ClearBeforeFill plays no part.
            return GetData<ESLMasterDataSet.PilotDataTable>(Select + " WHERE PilotID = ?", PilotID);
        }

        /// <summary>Null when no pilot has this AMA number.</summary>
        public object GetPilotIDByAMANumber(string AMANumber)
        {
            return Scalar("SELECT PilotID FROM Pilot WHERE AMANumber = ?", AMANumber);
        }

        public int DeleteByPilotID(int PilotID)
        {
            return Execute("DELETE FROM Pilot WHERE PilotID = ?", PilotID);
        }

        /// <summary>Saves a new or changed pilot; a new pilot takes the PilotID the database gave it.</summary>
        public int Update(DataRow row)
        {
            // Keyed on PilotID, and PilotID auto-increments in memory, so a newly inserted row has
            // its negative PilotID replaced by the stored one.
            return Update(new[] { row }, "Pilot", "PilotID", Columns);
        }
    }

    public class WebProviderTableAdapter : TableAdapterBase
    {
        const string Columns = "ProviderType, ImplName, DisplayName, Host, Path1, Path2, Login, EncryptedPassword";

        public int Fill(ESLMasterDataSet.WebProviderDataTable table)
        {
            // The same Columns list serves reads and writes, so the ProviderType to
            // EncryptedPassword fields keep one order.
            return Fill(table, "SELECT ProviderId, " + Columns + " FROM WebProvider ORDER BY ProviderId");
        }

        public int Update(ESLMasterDataSet.WebProviderDataTable table)
        {
            // Saves added, changed and deleted rows; the base Update skips unchanged ones.
            return Update(table.Rows.Cast<DataRow>(), "WebProvider", "ProviderId", Columns);
        }

        public int Update(DataRow row)
        {
            // A single row saved by its original ProviderId; a new provider gets its stored id
            // read back.
            return Update(new[] { row }, "WebProvider", "ProviderId", Columns);
        }
    }
}
