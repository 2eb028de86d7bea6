/*
 * Turns a LocalReport into monospaced text and prints it. Each data source adds a blank line, its
 * name and a padded table from tableLines. The report name and its parameters form the header
 * section. Report.GenerateReport then pages the body one line per detail section under that
 * header, using the line count of the printer after any resize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Prints a LocalReport straight to the selected printer, without preview: its name and
    /// parameters head every page, then each data source's rows follow as text columns. The font
    /// shrinks so that the widest line fits across a landscape page.
    /// </summary>
    class LocalReportPrinter
    {
        public void PrintIt(LocalReport report, int copies)
        {
            List<string> lines = new List<string>();
            foreach (ReportDataSource source in report.DataSources)
            {
                lines.Add("");
                lines.Add(source.Name);
                lines.AddRange(tableLines(source.Value as IEnumerable));
            }

            ReportSection header = new ReportSection(false);
            header.content.AppendLine(report.DisplayName);
            header.linesInSection = 1;
            foreach (ReportParameter parameter in report.Parameters)
            {
                header.content.AppendLine(parameter.Name + ": " + string.Join(", ", parameter.Values.Cast<string>()));
                header.linesInSection++;
            }

            const int size = 10;
            ReportPrinter printer = new ReportPrinter(null, "Courier New", size, true, report.DisplayName);
            // This is the longest line in the body and header, and it is at least 1 so the
            // division below never divides by zero. The header is split on '\n' only, so a
            // trailing '\r' left by AppendLine counts toward its length.
            int widest = Math.Max(1, lines.Concat(header.content.ToString().Split('\n')).Max(l => l.Length));
            if (widest > printer.getCharsPerLine())
            {
                // The size scales by chars per line over the widest line. With 100 chars per line
                // and a widest line of 150, 10 * 100 / 150 gives 6 in integer math. The size never
                // goes below 4.
                printer = new ReportPrinter(null, "Courier New", Math.Max(4, size * printer.getCharsPerLine() / widest), true, report.DisplayName);
            }
            // Each call takes the line at index and advances the index, so successive calls read
            // lines in order.
            GetDetail oneLine = (ref int index) =>
            {
                ReportSection section = new ReportSection(false);
                section.content.AppendLine(lines[index++]);
                section.linesInSection = 1;
                return section;
            };
            string text = new Report().GenerateReport(header, new ReportSection(false), oneLine, lines.Count, printer.getLinesPerPage());
            printer.print(text, copies, false);
        }

        /// <summary>
        /// A heading of the row type's property names, dashes, and one line per row, each column
        /// as wide as its widest value.
        /// </summary>
        internal static List<string> tableLines(IEnumerable rows)
        {
            List<string> lines = new List<string>();
            // A data source whose Value is not an IEnumerable arrives here as null, so it prints
            // only its blank line and name.
            if (rows == null)
            {
                return lines;
            }
            // The columns come from the list and not from each row, so every row yields the same
            // cells in the same order as the heading.
            PropertyDescriptorCollection properties = ListBindingHelper.GetListItemProperties(rows);
            List<string[]> cells = new List<string[]>();
            cells.Add(properties.Cast<PropertyDescriptor>().Select(p => p.Name).ToArray());
            foreach (object row in rows)
            {
                cells.Add(properties.Cast<PropertyDescriptor>().Select(p => cellText(p.GetValue(row))).ToArray());
            }
            // The heading is included in the widths, so no column is narrower than its name.
            int[] widths = Enumerable.Range(0, properties.Count).Select(i => cells.Max(c => c[i].Length)).ToArray();
            foreach (string[] rowCells in cells)
            {
                // TrimEnd drops the padding after the last column.
                lines.Add(string.Join(" ", rowCells.Select((c, i) => c.PadRight(widths[i]))).TrimEnd());
                // The dash line goes right after the first line added, which is the heading.
                if (lines.Count == 1)
                {
                    lines.Add(string.Join(" ", widths.Select(w => new string('-', w))));
                }
            }
            return lines;
        }

        private static string cellText(object value)
        {
            // Doubles keep at most three decimals, so 1.23456 prints as "1.235" and 2.5 as "2.5".
            // A null value prints as an empty string.
            return (value is double number) ? number.ToString("0.###") : Convert.ToString(value);
        }
    }
}
