/*
 * Takes the Access file path from the connection string and creates an empty file and its folder
 * when none exist. It then opens the connection and creates each missing table. WebProvider is
 * seeded with three provider rows only in the call that creates it, so existing provider rows are
 * never touched. The finally block closes the connection even when a statement throws.
 */
namespace com.ZenleTo.ESLScore
{
    using System;
    using System.Data.OleDb;
    using System.IO;

    /// <summary>
    /// Brings the master database (ESLMaster.mdb: Pilot, WebProvider) to the current table layout,
    /// creating the file and its folder where they do not exist yet. Any failure throws.
    /// </summary>
    public static class MasterTableVersionUpdater
    {
        public static bool UpdateToCurrentVersion(OleDbConnection cn)
        {
            // Backslashes become the platform separator, so File.Exists and
            // Directory.CreateDirectory see a usable path.
            string path = new OleDbConnectionStringBuilder { ConnectionString = cn.ConnectionString }.DataSource.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.Create(path).Close();
            }
            cn.Open();
            try
            {
                // Each table is checked on its own, so a file that already has Pilot gets only
                // WebProvider added.
                if (!tableExists("Pilot", cn))
                {
                    execute(cn, "CREATE TABLE Pilot (PilotID COUNTER PRIMARY KEY, FirstName TEXT(50), LastName TEXT(50), "
                        + "AMANumber TEXT(50) NOT NULL UNIQUE, FlightClass LONG, Channel TEXT(50), AvgContestScore DOUBLE)");
                }
                if (!tableExists("WebProvider", cn))
                {
                    execute(cn, "CREATE TABLE WebProvider (ProviderId COUNTER PRIMARY KEY, ProviderType LONG, ImplName TEXT(50), "
                        + "DisplayName TEXT(255), Host TEXT(255), Path1 TEXT(255), Path2 TEXT(255), Login TEXT(255), EncryptedPassword TEXT(255))");
                    // ProviderType 1 = LinkProvider.Types.SendContest, 2 = GetContest
                    addWebProvider(cn, 1, (int)ESLClasses.LinkProvider.Types.SendContest, "ESLLinkProvider1", "ESL contest site", "ContestAPI.aspx", "");
                    // This row has the SendContest type like the first, so two providers send
                    // contests and one downloads them.
                    addWebProvider(cn, 2, (int)ESLClasses.LinkProvider.Types.SendContest, "ALESLinkProvider1", "ALES contest site", "/api/ales/contests", "/api/ales/createcontest");
                    addWebProvider(cn, 3, (int)ESLClasses.LinkProvider.Types.GetContest, "ELRALIXWebProvider1", "Contest download site", "ContestAPI.aspx", "");
                }
            }
            finally
            {
                cn.Close();
            }
            return true;
        }

        /// <summary>
        /// The probe query's failure is the only test. Any exception, not just a missing table,
        /// returns false.
        /// </summary>
        private static bool tableExists(string table, OleDbConnection cn)
        {
            try
            {
                // The table name is joined into the SQL text, and the only values passed in are
                // the fixed names above.
                new OleDbCommand("SELECT COUNT(*) FROM " + table, cn).ExecuteScalar();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Each seeded row gets an explicit ProviderId, Host "localhost", and an empty Login and
        /// EncryptedPassword.
        /// </summary>
        private static void addWebProvider(OleDbConnection cn, int id, int type, string implName, string displayName, string path1, string path2)
        {
            execute(cn, "INSERT INTO WebProvider (ProviderId, ProviderType, ImplName, DisplayName, Host, Path1, Path2, Login, EncryptedPassword) "
                + "VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)", id, type, implName, displayName, "localhost", path1, path2, "", "");
        }

        private static void execute(OleDbConnection cn, string sql, params object[] values)
        {
            OleDbCommand command = new OleDbCommand(sql, cn);
            // OLE DB parameters are positional and their names are ignored, so values must come in
            // the same order as the ? marks.
            foreach (object value in values) command.Parameters.AddWithValue("?", value);
            command.ExecuteNonQuery();
        }
    }
}
