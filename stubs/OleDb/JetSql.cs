// Stands in for the Jet SQL engine behind System.Data.OleDb: turns the Jet SQL shapes the program
// runs into SQLite (positional '?', '&' concatenation, Jet type names, and the Jet DDL that
// DataTableVersionUpdater runs, rebuilding a table where SQLite cannot alter it in place).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    static class JetSql
    {
        const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        /// <summary>The .NET type Jet gives a column of the declared type; null when there is none.</summary>
        internal static Type JetType(string declared)
        {
            string t = Regex.Replace(declared ?? "", @"\(.*", "").Trim().ToUpperInvariant();
            switch (t)
            {
                case "": return null;
                // SHORT and SMALLINT come back as Int32 here, though Jet returns them as Int16.
                case "LONG": case "INTEGER": case "INT": case "COUNTER": case "IDENTITY": case "AUTOINCREMENT": case "SHORT": case "SMALLINT": return typeof(int);
                case "YESNO": case "LOGICAL": case "BIT": case "BOOLEAN": return typeof(bool);
                // CURRENCY and NUMERIC come back as double here, where Jet through OLE DB returns
                // decimal.
                case "DOUBLE": case "FLOAT": case "REAL": case "NUMERIC": case "CURRENCY": return typeof(double);
                case "DATETIME": case "DATE": return typeof(DateTime);
                // Any other declared type, BYTE and GUID among them, reads as a string here, where
                // Jet would give Byte or Guid.
                default: return typeof(string);
            }
        }

        /// <summary>A SQLite command for a Jet DML statement: '?' become @p0.., '&' becomes '||'.</summary>
        internal static SqliteCommand Command(OleDbConnection cn, string sql, IList<OleDbParameter> parameters)
        {
            var text = new StringBuilder();
            int n = 0;
            bool quoted = false;
            foreach (char c in sql)
            {
                // Only single quotes open a literal here, so a '?' or '&' inside a double-quoted
                // Jet literal is still rewritten.
                if (c == '\'') quoted = !quoted;
                if (!quoted && c == '?') text.Append("@p" + n++);
                else if (!quoted && c == '&') text.Append("||");
                else text.Append(c);
            }
            var cmd = new SqliteCommand(text.ToString(), cn.Sqlite);
            for (int i = 0; i < n; i++)
            {
                // A '?' with no parameter left is bound to NULL here, whereas Jet fails the
                // command because a required parameter has no value.
                object v = i < parameters.Count ? parameters[i].Value : null;
                if (v == null) v = DBNull.Value;
                else if (v is bool) v = (bool)v ? 1 : 0;
                else if (v is decimal) v = (double)(decimal)v;
                else if (v is DateTime) v = ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                cmd.Parameters.AddWithValue("@p" + i, v);
            }
            return cmd;
        }

        internal static void Exec(OleDbConnection cn, string sql)
        {
            using (var cmd = new SqliteCommand(sql, cn.Sqlite)) cmd.ExecuteNonQuery();
        }

        internal static int ExecuteNonQuery(OleDbConnection cn, string sql, IList<OleDbParameter> parameters)
        {
            string s = sql.Trim();
            Match m;
            if ((m = Regex.Match(s, @"^ALTER\s+TABLE\s+(\w+)\s+ADD\s+(?:COLUMN\s+)?(.*)$", I)).Success)
            {
                // Jet adds several columns in one statement; an IDENTITY column numbers the existing rows.
                foreach (string def in Split(m.Groups[2].Value))
                {
                    if (Regex.IsMatch(def, @"^\w+\s+(IDENTITY|COUNTER)\b", I))
                        Rebuild(cn, m.Groups[1].Value, null, defs => defs.Add(ColumnDef(def)));
                    else
                        Exec(cn, "ALTER TABLE " + m.Groups[1].Value + " ADD COLUMN " + ColumnDef(def));
                }
            }
            else if ((m = Regex.Match(s, @"^ALTER\s+TABLE\s+(\w+)\s+DROP\s+COLUMN\s+(\w+)$", I)).Success)
            {
                string col = m.Groups[2].Value;
                Rebuild(cn, m.Groups[1].Value, col, defs => defs.RemoveAll(d => Mentions(d, col)));
            }
            else if ((m = Regex.Match(s, @"^ALTER\s+TABLE\s+(\w+)\s+DROP\s+CONSTRAINT\s+(\w+)$", I)).Success)
            {
                string name = m.Groups[2].Value;
                Rebuild(cn, m.Groups[1].Value, null, defs => defs.RemoveAll(d => Regex.IsMatch(d, @"^CONSTRAINT\s+" + name + @"\b", I)));
            }
            else if ((m = Regex.Match(s, @"^ALTER\s+TABLE\s+(\w+)\s+ALTER\s+COLUMN\s+(\w+)\s+(.*)$", I)).Success)
            {
                // A Jet PRIMARY KEY here sits beside the rowid key: it becomes UNIQUE NOT NULL; a key stays.
                string col = m.Groups[2].Value, type = m.Groups[3].Value;
                Rebuild(cn, m.Groups[1].Value, null, defs =>
                {
                    int i = defs.FindIndex(d => Name(d).Equals(col, StringComparison.OrdinalIgnoreCase));
                    bool key = Regex.IsMatch(defs[i] + " " + type, @"\b(PRIMARY\s+KEY|UNIQUE)\b", I);
                    string def = ColumnDef(col + " " + Regex.Replace(type, @"\s*(PRIMARY\s+KEY|NOT\s+NULL)", "", I));
                    defs[i] = def + (key ? " UNIQUE NOT NULL" : Regex.IsMatch(type, @"NOT\s+NULL", I) ? " NOT NULL" : "");
                });
            }
            else if ((m = Regex.Match(s, @"^DROP\s+INDEX\s+(\w+)\s+ON\s+(\w+)$", I)).Success)
            {
                // Jet's "PrimaryKey" index is SQLite's inline key.
                if (m.Groups[1].Value.Equals("PrimaryKey", StringComparison.OrdinalIgnoreCase))
                    Rebuild(cn, m.Groups[2].Value, null, defs =>
                    {
                        defs.RemoveAll(d => Regex.IsMatch(d, @"^(CONSTRAINT\s+\w+\s+)?PRIMARY\s+KEY", I));
                        for (int i = 0; i < defs.Count; i++) defs[i] = Regex.Replace(defs[i], @"\s+PRIMARY\s+KEY(\s+AUTOINCREMENT)?", "", I);
                    });
                else
                    Exec(cn, "DROP INDEX " + m.Groups[1].Value);
            }
            else if ((m = Regex.Match(s, @"^CREATE\s+TABLE\s+(\w+)\s*\((.*)\)$", I)).Success)
            {
                Exec(cn, "CREATE TABLE " + m.Groups[1].Value + " (" + string.Join(", ", Split(m.Groups[2].Value).Select(ColumnDef)) + ")");
            }
            else
            {
                using (SqliteCommand cmd = Command(cn, s, parameters)) return cmd.ExecuteNonQuery();
            }
            return 0;
        }

        /// <summary>A Jet column definition in SQLite: AutoNumber as rowid key, Yes/No never null, text compared ignoring case.</summary>
        static string ColumnDef(string def)
        {
            def = def.Trim();
            if (Regex.IsMatch(def, @"^(CONSTRAINT|PRIMARY|FOREIGN|UNIQUE|CHECK)\b", I)) return def;
            string[] parts = Regex.Split(def, @"\s+");
            string type = parts.Length > 1 ? parts[1] : "";
            // Unlike Jet, where an AutoNumber column need not be the key, it becomes the rowid key
            // here, since SQLite allows AUTOINCREMENT only on an INTEGER PRIMARY KEY.
            if (Regex.IsMatch(type, @"^(IDENTITY|COUNTER)$", I)) return parts[0] + " INTEGER PRIMARY KEY AUTOINCREMENT";
            Type t = JetType(type);
            if (t == typeof(bool) && !Regex.IsMatch(def, @"NOT\s+NULL", I)) return def + " NOT NULL DEFAULT 0";
            if (t == typeof(string) && !Regex.IsMatch(def, @"COLLATE", I)) return def + " COLLATE NOCASE";
            return def;
        }

        /// <summary>Rebuilds the table with edited column/constraint definitions, keeping its rows and remaining indexes.</summary>
        static void Rebuild(OleDbConnection cn, string table, string droppedColumn, Action<List<string>> edit)
        {
            string create = Query(cn, "SELECT sql FROM sqlite_master WHERE type = 'table' AND name = '" + table + "'").Single()[0];
            int open = create.IndexOf('(');
            List<string> defs = Split(create.Substring(open + 1, create.LastIndexOf(')') - open - 1));
            edit(defs);
            string temp = table + "_jet_rebuild";
            List<string> oldColumns = Query(cn, "PRAGMA table_info(" + table + ")").Select(r => r[1]).ToList();
            List<string> indexes = Query(cn, "SELECT sql FROM sqlite_master WHERE type = 'index' AND tbl_name = '" + table + "' AND sql IS NOT NULL")
                .Select(r => r[0]).Where(x => droppedColumn == null || !Mentions(x, droppedColumn)).ToList();
            Exec(cn, "PRAGMA foreign_keys = OFF");
            Exec(cn, "CREATE TABLE " + temp + " (" + string.Join(", ", defs) + ")");
            string common = string.Join(", ", Query(cn, "PRAGMA table_info(" + temp + ")").Select(r => r[1])
                .Where(c => oldColumns.Contains(c, StringComparer.OrdinalIgnoreCase)));
            Exec(cn, "INSERT INTO " + temp + " (" + common + ") SELECT " + common + " FROM " + table + " ORDER BY rowid");
            Exec(cn, "DROP TABLE " + table);
            Exec(cn, "ALTER TABLE " + temp + " RENAME TO " + table);
            foreach (string index in indexes) Exec(cn, index);
            Exec(cn, "PRAGMA foreign_keys = ON");
        }

        static List<string[]> Query(OleDbConnection cn, string sql)
        {
            var rows = new List<string[]>();
            using (var cmd = new SqliteCommand(sql, cn.Sqlite))
            using (SqliteDataReader r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    var row = new string[r.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = Convert.ToString(r.GetValue(i), CultureInfo.InvariantCulture);
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>Splits at the commas that are not inside parentheses.</summary>
        static List<string> Split(string list)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i] == '(') depth++;
                else if (list[i] == ')') depth--;
                else if (list[i] == ',' && depth == 0)
                {
                    parts.Add(list.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            parts.Add(list.Substring(start).Trim());
            return parts;
        }

        static string Name(string def)
        {
            return def.Split(' ', '\t', '\r', '\n')[0].Trim('"', '[', ']', '`');
        }

        static bool Mentions(string sql, string column)
        {
            return Regex.IsMatch(sql, @"(^|[^\w])[""\[`]?" + column + @"[""\]`]?([^\w]|$)", I);
        }
    }
}
