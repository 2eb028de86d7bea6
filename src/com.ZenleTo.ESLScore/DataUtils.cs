/*
 * Static helpers for pilot data, sharing no state. One points a pilot table adapter at a Jet
 * database file and fills the pilot table. Another removes pilots already in a contest, and the
 * third writes any objects to a tab-separated desktop file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;

namespace com.ZenleTo.ESLScore
{
    class DataUtils
    {
        public static void fillMasterPilotTableAdapter
            (ref ESLMasterDataSetTableAdapters.PilotTableAdapter pilotTableAdapter, ESLMasterDataSet ESLMasterDB)
        {
            OleDbConnectionStringBuilder cb = new OleDbConnectionStringBuilder();
            cb["Provider"] = "Microsoft.Jet.OLEDB.4.0";
            // The database path is the ESLScore\ESLMaster.mdb file under the machine-wide common
            // application data folder.
            cb["Data Source"] = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\ESLScore\\ESLMaster.mdb";
            pilotTableAdapter.Connection.ConnectionString = cb.ConnectionString;
            // Load the ESLMasterDB
            pilotTableAdapter.Fill(ESLMasterDB.Pilot);
        }

        public static void MakeContestPilotsUnavailable(DataTable pilotDataTable, DataTable contestPilotDataTable)
        {
            List<DataRow> contestRows = new List<DataRow>();
            foreach (DataRow pilot in pilotDataTable.Rows)
            {
                // Rows.Find looks up by the contest table's primary key, so that table needs one
                // defined.
                if (contestPilotDataTable.Rows.Find(pilot["AMANumber"]) != null)
                {
                    contestRows.Add(pilot);
                }
            }
            // Rows are removed in a second pass because removing them while enumerating the same
            // Rows collection would break the first loop.
            foreach (DataRow pilot in contestRows)
            {
                pilotDataTable.Rows.Remove(pilot);
            }
        }

        public static void ExportToFile(IEnumerable<Object> oEnum, string textFileName)
        {
            using (System.IO.StreamWriter txt = new System.IO.StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.Desktop)+"\\"+textFileName))
            {
                // Write property names
                foreach (PropertyInfo pInfo in oEnum.Take(1).SelectMany(o => o.GetType().GetProperties()))
                {
                    // The header comes from the first object only; an empty sequence writes just a
                    // blank line.
                    txt.Write(string.Format("{0}\t", pInfo.Name));
                }
                txt.WriteLine();

                // Write values
                foreach (var obj in oEnum)
                {
                    foreach (PropertyInfo pInfo in obj.GetType().GetProperties())
                    {
                        // Each row uses its own object's properties, so mixed types may not line
                        // up under the header; every value, including the last, is followed by a
                        // tab.
                        txt.Write(string.Format("{0}\t", pInfo.GetValue(obj)));
                    }
                    txt.WriteLine();
                }
            }
        }
    }
}
