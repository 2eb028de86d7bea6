/*
 * Upgrades a Jet (.mdb) scoring database in place, step by step, from the schema version it
 * records to 0.9. UpdateToCurrentVersion reads the version from the Contest table, then runs each
 * upgrade step whose starting version matches. Each step returns its new version, which is checked
 * against the next step, so one call can run several steps in a row. Every step runs plain SQL and
 * DDL on one connection and ends by writing its version into every Contest row. The 0.3 step also
 * reads a master pilot database to assign AMA numbers. No transaction wraps the steps, so an
 * exception stops the chain after whatever statements already ran.
 */
namespace com.ZenleTo.ESLScore
{
    using System;
    using System.Data;
    using System.Data.OleDb;

    class DataTableVersionUpdater
    {
        /// <summary>
        /// Reassigned on each UpdateToCurrentVersion call; the steps receive it as a parameter,
        /// which shadows this field inside them.
        /// </summary>
        static OleDbConnection cn;
        /// <summary>
        /// Never reset, so the unknown-N labels keep counting across every database upgraded in the
        /// same process.
        /// </summary>
        static int missingAMANumberCount = 0;

        /// <summary>
        /// Returns true whenever no exception escapes; an error in any step reaches the caller
        /// after the finally block closes the connection.
        /// </summary>
        public static bool UpdateToCurrentVersion(string fullyQualifiedFileName)
        {
            // Open a connection to the MDB file
            cn = getConnection(fullyQualifiedFileName);
            cn.Open();
            try
            {
                // getDBVersion returns "0.0" when the version can't be read, such as when the
                // Contest table has no Version column or no rows.
                string DBversion = getDBVersion(cn);

                // Determine if the DB needs to be updated

                if (DBversion.Equals("0.0")) DBversion = UpdateToVersionZeroDotOne(cn);

                // Each check sees the value returned by the step before it. For example, "0.3"
                // runs the 0.4 step, then "0.4" runs the 0.5 step, and so on up to 0.9. A version
                // that matches no check, such as "0.9", runs no step.
                if (DBversion.Equals("0.1")) DBversion = UpdateToVersionZeroDotTwo(cn);

                if (DBversion.Equals("0.2")) DBversion = UpdateToVersionZeroDotThree(cn);

                if (DBversion.Equals("0.3")) DBversion = UpdateToVersionZeroDotFour(cn);

                if (DBversion.Equals("0.4")) DBversion = UpdateToVersionZeroDotFive(cn);

                if (DBversion.Equals("0.5")) DBversion = UpdateToVersionZeroDotSix(cn);

                if (DBversion.Equals("0.6")) DBversion = UpdateToVersionZeroDotSeven(cn);

                if (DBversion.Equals("0.7")) DBversion = UpdateToVersionZeroDotEight(cn);

                if (DBversion.Equals("0.8")) DBversion = UpdateToVersionZeroDotNine(cn);
            }
            finally
            {
                // The connection is closed here even when a step throws.
                cn.Close();
            }

            return true;
        }

        private static string UpdateToVersionZeroDotOne(OleDbConnection cn)
        {

            AddColumnToTable("Contest", "StartingGroup", "TEXT(2)", cn);
            AddColumnToTable("Contest", "MinLanding", "LONG", cn);
            AddColumnToTable("Contest", "MaxLanding", "LONG", cn);
            AddColumnToTable("Contest", "Version", "TEXT(8)", cn);

            // Fills the new columns for every existing contest and stamps 0.1 only after all four
            // columns exist.
            OleDbCommand command = new OleDbCommand("Update Contest set StartingGroup = 'A', MinLanding = 0, MaxLanding = 100, Version = '0.1'", cn);
            command.ExecuteNonQuery();
            return "0.1";

        }

        private static string UpdateToVersionZeroDotTwo(OleDbConnection cn)
        {

            AddColumnToTable("Contest", "LandingFormat", "TEXT(8)", cn);
            AddColumnToTable("Contest", "CDeltaMax", "LONG", cn);
            AddColumnToTable("Flight", "CDeltaLandingScore", "DOUBLE", cn);

            // Both rows are mapped from NormalizeLanding before that column is dropped below;
            // after the drop, the mapping can't be made.
            OleDbCommand command = new OleDbCommand("Update Contest set LandingFormat = 'bonus' where NormalizeLanding = false", cn);
            command.ExecuteNonQuery();

            command = new OleDbCommand("Update Contest set LandingFormat = 'normal' where NormalizeLanding = true", cn);
            command.ExecuteNonQuery();

            DropColumnFromTable("Contest", "NormalizeLanding", cn);

            // Gives existing flights a value in the new column.
            command = new OleDbCommand("Update Flight set CDeltaLandingScore = 0", cn);
            command.ExecuteNonQuery();

            command = new OleDbCommand("Update Contest set CDeltaMax = 100, Version = '0.2'", cn);
            command.ExecuteNonQuery();

            return "0.2";

        }

        private static string UpdateToVersionZeroDotThree(OleDbConnection cn)
        {
            // Prepare for conversion by opening a connection to the master Pilot database
            OleDbConnectionStringBuilder sb = new OleDbConnectionStringBuilder();
            // The master database is read from ESLScore\ESLMaster.mdb under the common application
            // data folder. The using declaration also disposes the connection when the method
            // returns.
            sb.Provider = "Microsoft.Jet.OLEDB.4.0";
            sb.DataSource = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\ESLScore\\ESLMaster.mdb";

            using OleDbConnection cnMaster = new OleDbConnection(sb.ConnectionString);
            cnMaster.Open();

            OleDbCommand command;

            // Modify Pilot table

            // Add AmaNumber column
            AddColumnToTable("Pilot", "AMANumber", "TEXT(10)", cn);
            // FormerPilotID keeps each pilot's old id, so flights can still be matched after
            // PilotID is dropped and recreated.
            AddColumnToTable("Pilot", "FormerPilotID", "INTEGER", cn);
            command = new OleDbCommand("UPDATE Pilot set FormerPilotID = PilotID", cn);
            command.ExecuteNonQuery();

            // Drop Primary Key and PilotID column
            // and create a new PilotID column
            command = new OleDbCommand("ALTER TABLE Flight DROP CONSTRAINT PilotFlight", cn);
            command.ExecuteNonQuery();
            command = new OleDbCommand("Drop INDEX PilotID on Pilot", cn);
            command.ExecuteNonQuery();
            command = new OleDbCommand("Drop INDEX PrimaryKey on Pilot", cn);
            command.ExecuteNonQuery();
            command = new OleDbCommand("ALTER TABLE Pilot Drop COLUMN PilotID", cn);
            command.ExecuteNonQuery();
            // The recreated PilotID is an identity column, and the reader below takes each pilot's
            // new number from it.
            AddColumnToTable("Pilot", "PilotID", "IDENTITY", cn);

            // NewPilotID holds the remapped id while Flight.PilotID still holds the old ids used
            // for matching.
            AddColumnToTable("Flight", "NewPilotID", "INTEGER", cn);

            // Look up each pilot's AMA number in the master database
            // and link the pilot's flights to the new PilotID
            command = new OleDbCommand("SELECT FormerPilotID, PilotID, FirstName, LastName from Pilot", cn);

            using OleDbDataReader reader = command.ExecuteReader();
            // For each pilot, the old id and names are looked up in the master database, then the
            // AMA number is written and that pilot's flights are given the new id. These updates
            // run on the same connection while this reader is still open.
            while (reader.Read())
            {
                int formerPilotID = reader.GetInt32(0);
                int pilotID = reader.GetInt32(1);
                string firstName = reader.GetString(2);
                string lastName = reader.GetString(3);
                string AMANumber = getAMANumber(formerPilotID, firstName, lastName, cnMaster);

                updatePilotAndFlight(formerPilotID, pilotID, AMANumber, cn);

            }
            reader.Close();
            cnMaster.Close();

            // Create a Primary Key on the AMANumber column
            command = new OleDbCommand("ALTER TABLE Pilot Alter Column AMANumber CHAR(10) PRIMARY KEY", cn);
            command.ExecuteNonQuery();

            // Drop the FormerPilotID column from the Pilot table
            command = new OleDbCommand("ALTER TABLE Pilot Drop COLUMN FormerPilotID", cn);
            command.ExecuteNonQuery();

            // Update the Flight table
            // Set PilotID = NewPilotID for all records
            command = new OleDbCommand("UPDATE Flight set PilotID = NewPilotID", cn);
            command.ExecuteNonQuery();

            // Drop the NewPilotID column
            command = new OleDbCommand("ALTER TABLE Flight Drop COLUMN NewPilotID", cn);
            command.ExecuteNonQuery();

            // Update version number or database
            command = new OleDbCommand("Update Contest set Version = '0.3'", cn);
            command.ExecuteNonQuery();

            return "0.3";
        }

        private static string UpdateToVersionZeroDotFour(OleDbConnection cn)
        {

            AddColumnToTable("Flight", "NormalizedFlightScore", "DOUBLE", cn);
            AddColumnToTable("Flight", "NormalizedLandingScore", "DOUBLE", cn);

            OleDbCommand command = new OleDbCommand("Update Flight set NormalizedFlightScore = 0, NormalizedLandingScore = 0", cn);
            command.ExecuteNonQuery();

            // Update version number or database
            command = new OleDbCommand("Update Contest set Version = '0.4'", cn);
            command.ExecuteNonQuery();

            return "0.4";

        }

        private static string UpdateToVersionZeroDotFive(OleDbConnection cn)
        {

            OleDbCommand command;

            // Set empty round status to "Ready for groups"
            command = new OleDbCommand("Update Round set RoundStatus = 'Ready for groups' where RoundStatus = ''", cn);
            command.ExecuteNonQuery();

            // Update version number or database
            command = new OleDbCommand("Update Contest set Version = '0.5'", cn);
            command.ExecuteNonQuery();

            return "0.5";

        }

        private static string UpdateToVersionZeroDotSix(OleDbConnection cn)
        {

            OleDbCommand command;

            // Add Fields used to Report Scores to ESL Score Online

            command = new OleDbCommand("ALTER TABLE Contest add ContestAdminModuleId integer", cn);
            command.ExecuteNonQuery();
            command = new OleDbCommand("ALTER TABLE Contest add ContestId integer", cn);
            command.ExecuteNonQuery();
            command = new OleDbCommand("ALTER TABLE Contest add ESLScoreInstanceId integer", cn);
            command.ExecuteNonQuery();

            // Existing contests get -1 in all three new columns.
            command = new OleDbCommand("Update Contest set ContestAdminModuleId = -1, ContestId = -1, ESLScoreInstanceId = -1", cn);
            command.ExecuteNonQuery();

            // Every round in 'Ready for groups' becomes 'Scored', including rounds the 0.5 step
            // moved out of the empty status.
            command = new OleDbCommand("Update Round set RoundStatus = 'Scored' where RoundStatus = 'Ready for groups'", cn);
            command.ExecuteNonQuery();

            // Update version number or database
            command = new OleDbCommand("Update Contest set Version = '0.6'", cn);
            command.ExecuteNonQuery();

            return "0.6";

        }

        private static string UpdateToVersionZeroDotSeven(OleDbConnection cn)
        {

            OleDbCommand command;

            // Add new tables

            command = new OleDbCommand("\r\nCREATE TABLE FlightAudit (\r\n    ESLScoreInstanceID integer,\r\n    FlightAuditId integer primary key,\r\n    PilotId integer,\r\n    PilotLastName TEXT(255),\r\n    PilotFirstName TEXT(255),\r\n    UserLastName TEXT(255),\r\n    UserFirstName TEXT(255),\r\n    RoundNumber integer,\r\n    OrigFlightMinutes integer,\r\n    OrigFlightSeconds integer,\r\n    OrigLandingScore integer,\r\n    FlightMinutes integer,\r\n    FlightSeconds integer,\r\n    LandingScore integer,\r\n    ProcessedFlag logical\r\n)\r\n", cn);
            command.ExecuteNonQuery();

            // Unlike the other new Contest columns, OnlineEntryAllowed gets no value for existing
            // rows.
            command = new OleDbCommand("ALTER TABLE Contest add OnlineEntryAllowed logical", cn);
            command.ExecuteNonQuery();

            // Update version number or database
            command = new OleDbCommand("Update Contest set Version = '0.7'", cn);
            command.ExecuteNonQuery();

            return "0.7";

        }

        private static string UpdateToVersionZeroDotEight(OleDbConnection cn)
        {

            OleDbCommand command;

            command = new OleDbCommand("ALTER TABLE Contest add FirstDropRound integer", cn);
            command.ExecuteNonQuery();
            command = new OleDbCommand("ALTER TABLE Contest add SecondDropRound integer", cn);
            command.ExecuteNonQuery();

            // Update version number or database
            command = new OleDbCommand("Update Contest set Version = '0.8', FirstDropRound = 0, SecondDropRound = 0", cn);
            command.ExecuteNonQuery();

            return "0.8";

        }

        private static string UpdateToVersionZeroDotNine(OleDbConnection cn)
        {

            OleDbCommand command;

            // Make AMANumber mandatory

            command = new OleDbCommand("ALTER TABLE Contest add ClubName TEXT(255), CDName TEXT(255)", cn);
            command.ExecuteNonQuery();

            // This also widens AMANumber from the CHAR(10) set in the 0.3 step to TEXT(50). Every
            // pilot present at the 0.3 step was given a value there.
            command = new OleDbCommand("ALTER TABLE Pilot Alter Column AMANumber TEXT(50) not null", cn);
            command.ExecuteNonQuery();

            // Update version number or database
            command = new OleDbCommand("Update Contest set Version = '0.9'", cn);
            command.ExecuteNonQuery();

            return "0.9";

        }

        /// <summary>
        /// Matches the master Pilot row on the old id and both names. OleDb binds ? placeholders by
        /// position, so the parameters must be added in this order. If several rows match, the last
        /// row read wins.
        /// </summary>
        private static string getAMANumber(int pilotID, string firstName, string lastName, OleDbConnection conn)
        {
            string AMANumber = "";

            OleDbCommand command = new OleDbCommand("SELECT AMANumber from Pilot where PilotID = ? and FirstName = ? and LastName = ?", conn);
            command.Parameters.AddWithValue("PilotID", pilotID);
            command.Parameters.AddWithValue("FirstName", (object)firstName ?? DBNull.Value);
            command.Parameters.AddWithValue("LastName", (object)lastName ?? DBNull.Value);

            OleDbDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                AMANumber = reader.GetString(0);
            }
            reader.Close();
            // A pilot with no match gets a numbered label. For example, two unmatched pilots in a
            // fresh process get unknown-1 and then unknown-2.
            if (AMANumber == "") AMANumber = "unknown-" + (++missingAMANumberCount);
            return AMANumber;
        }

        private static void updatePilotAndFlight(int formerPilotID, int pilotID, string AMANumber, OleDbConnection conn)
        {
            // The pilot is located by FormerPilotId, because the recreated PilotID no longer holds
            // the old value.
            OleDbCommand command = new OleDbCommand("Update Pilot set AMANumber = ? where FormerPilotId = ?", conn);
            command.Parameters.AddWithValue("AMANumber", (object)AMANumber ?? DBNull.Value);
            command.Parameters.AddWithValue("FormerPilotId", formerPilotID);
            command.ExecuteNonQuery();

            // The new id goes into NewPilotID on flights whose PilotId still holds the old value.
            // Both values are integers, concatenated into the SQL text.
            command = new OleDbCommand("Update Flight set NewPilotID = " + pilotID + " where PilotId = " + formerPilotID, conn);
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Add a column to the table specified, using the column name and definition
        /// </summary>
        /// <param name="tableName">the name of the table</param>
        /// <param name="columnName">the name of the column</param>
        /// <param name="colOptions">the column options</param>
        /// <returns>returns true on success</returns>
        private static bool AddColumnToTable(string tableName, string columnName, string colOptions, OleDbConnection cn)
        {
            // colOptions is a Jet type clause, such as "TEXT(2)", "LONG" or "IDENTITY", appended
            // after the column name. The method returns true whenever the statement doesn't throw.
            OleDbCommand command = new OleDbCommand("ALTER TABLE " + tableName + " ADD COLUMN " + columnName + " " + colOptions, cn);
            command.ExecuteNonQuery();

            return true;
        }

        /// <summary>
        /// Drop a column from the table
        /// </summary>
        /// <param name="tableName">the name of the table</param>
        /// <param name="columnName">the name of the column</param>
        /// <returns>returns true on success</returns>
        private static bool DropColumnFromTable(string tableName, string columnName, OleDbConnection cn)
        {
            // As with AddColumnToTable, a failure throws rather than returning false.
            OleDbCommand command = new OleDbCommand("ALTER TABLE " + tableName + " DROP COLUMN " + columnName, cn);
            command.ExecuteNonQuery();

            return true;
        }

        private static string getDBVersion(OleDbConnection cn)
        {
            string DBversion = "";

            DataTable table = new DataTable();
            // Only the first Contest row's Version is read. Any exception while filling or reading
            // falls back to "0.0". A missing column, an empty table or a DBNull that fails the
            // string cast all count, and "0.0" runs the whole chain from the 0.1 step.
            OleDbDataAdapter adapter = new OleDbDataAdapter("SELECT * FROM Contest", cn);
            try
            {
                adapter.Fill(table);
                DBversion = (string)table.Rows[0]["Version"];
            }
            catch (Exception)
            {
                DBversion = "0.0";
            }
            return DBversion;
        }

        private static OleDbConnection getConnection(string fullyQualifiedFileName)
        {
            // Opening database using OLEDB
            OleDbConnectionStringBuilder sb = new OleDbConnectionStringBuilder();
            sb.Provider = "Microsoft.Jet.OLEDB.4.0";
            sb.DataSource = fullyQualifiedFileName;

            // The connection is returned unopened; UpdateToCurrentVersion opens it.
            return new OleDbConnection(sb.ConnectionString);
        }
    }
}
