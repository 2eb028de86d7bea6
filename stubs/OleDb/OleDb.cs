// Stands in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0) behind System.Data.OleDb, which
// Mono does not implement. Only the members the program calls, over Mono.Data.Sqlite: contest
// files and the master database are SQLite files; values come back typed as Jet returns them.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnectionStringBuilder : DbConnectionStringBuilder
    {
        public string Provider
        {
            get { return TryGetValue("Provider", out object v) ? (string)v : ""; }
            set { this["Provider"] = value; }
        }

        public string DataSource
        {
            get { return TryGetValue("Data Source", out object v) ? (string)v : ""; }
            set { this["Data Source"] = value; }
        }
    }

    public sealed class OleDbConnection : IDisposable
    {
        internal SqliteConnection Sqlite;

        public OleDbConnection() { }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return Sqlite == null ? ConnectionState.Closed : Sqlite.State; }
        }

        /// <summary>Opens the file named by Data Source (backslashes taken as '/'); like Jet, a missing file throws.</summary>
        public void Open()
        {
            if (Sqlite != null) throw new InvalidOperationException("The connection is already open.");
            // Provider is never read: the Data Source is always opened as a SQLite file, while the
            // framework's OleDbConnection loads the provider the connection string names.
            string path = new OleDbConnectionStringBuilder { ConnectionString = ConnectionString }.DataSource.Replace('\\', '/');
            var cn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, FailIfMissing = true }.ToString());
            cn.Open();
            Sqlite = cn;
            JetSql.Exec(this, "PRAGMA foreign_keys = ON");
        }

        public void Close()
        {
            if (Sqlite != null) Sqlite.Dispose();
            Sqlite = null;
        }

        public void Dispose()
        {
            Close();
        }
    }

    public sealed class OleDbParameter
    {
        public OleDbParameter() { }

        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    /// <summary>Positional, as in Jet: names are ignored, the n-th parameter fills the n-th '?'.</summary>
    public sealed class OleDbParameterCollection : List<OleDbParameter>
    {
        public new OleDbParameter Add(OleDbParameter p)
        {
            base.Add(p);
            return p;
        }

        public OleDbParameter AddWithValue(string name, object value)
        {
            return Add(new OleDbParameter(name, value));
        }
    }

    public sealed class OleDbCommand : IDisposable
    {
        public OleDbCommand() { }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery()
        {
            return JetSql.ExecuteNonQuery(Connection, CommandText, Parameters);
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(JetSql.Command(Connection, CommandText, Parameters).ExecuteReader());
        }

        public object ExecuteScalar()
        {
            using (OleDbDataReader r = ExecuteReader())
            {
                return r.Read() ? r.GetValue(0) : null;
            }
        }

        /// <summary>
        /// An empty body, so nothing is released, unlike the framework's OleDbCommand, whose
        /// Dispose releases its resources.
        /// </summary>
        public void Dispose() { }
    }

    public sealed class OleDbDataReader : IDisposable
    {
        readonly SqliteDataReader reader;
        readonly Type[] types;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
            types = new Type[reader.FieldCount];
            for (int i = 0; i < types.Length; i++) types[i] = JetSql.JetType(reader.GetDataTypeName(i));
        }

        public int FieldCount { get { return types.Length; } }
        public bool Read() { return reader.Read(); }
        public string GetName(int i) { return reader.GetName(i); }
        /// <summary>By the declared column type; null for a computed column.</summary>
        public Type GetFieldType(int i) { return types[i]; }
        public bool IsDBNull(int i) { return reader.IsDBNull(i); }
        public int GetInt32(int i) { return (int)GetValue(i); }
        public string GetString(int i) { return (string)GetValue(i); }
        public object this[int i] { get { return GetValue(i); } }

        /// <summary>The value as Jet types it: by declared type; in computed columns integers as Int32.</summary>
        public object GetValue(int i)
        {
            object v = reader.IsDBNull(i) ? DBNull.Value : reader.GetValue(i);
            if (v is DBNull) return v;
            Type t = types[i] ?? (v is long ? typeof(int) : v.GetType());
            if (t == typeof(DateTime) && v is string) return DateTime.Parse((string)v, CultureInfo.InvariantCulture);
            return t == v.GetType() ? v : Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }

        public void Close() { reader.Close(); }
        public void Dispose() { reader.Close(); }
    }

    public sealed class OleDbDataAdapter
    {
        readonly OleDbCommand select;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection connection)
        {
            select = new OleDbCommand(selectCommandText, connection);
        }

        public int Fill(DataTable table)
        {
            return Fill(table, select);
        }

        /// <summary>Adds the rows of the query to the table (columns it lacks are added), opening the connection if closed.</summary>
        internal static int Fill(DataTable table, OleDbCommand cmd)
        {
            bool open = cmd.Connection.State == ConnectionState.Closed;
            if (open) cmd.Connection.Open();
            int n = 0;
            try
            {
                using (OleDbDataReader r = cmd.ExecuteReader())
                {
                    var cols = new DataColumn[r.FieldCount];
                    for (int i = 0; i < cols.Length; i++)
                    {
                        cols[i] = table.Columns[r.GetName(i)]
                            ?? table.Columns.Add(r.GetName(i), r.GetFieldType(i) ?? typeof(object));
                    }
                    table.BeginLoadData();
                    while (r.Read())
                    {
                        DataRow row = table.NewRow();
                        for (int i = 0; i < cols.Length; i++) row[cols[i]] = r.GetValue(i);
                        table.Rows.Add(row);
                        n++;
                    }
                    table.EndLoadData();
                    table.AcceptChanges();
                }
            }
            finally
            {
                if (open) cmd.Connection.Close();
            }
            return n;
        }
    }
}
