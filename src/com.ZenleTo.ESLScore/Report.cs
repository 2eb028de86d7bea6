using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// A block of report text; linesInSection must equal the lines in content, since paging
    /// counts on it. addBlankLine puts a blank line after the block.
    /// </summary>
    class ReportSection
    {
        public StringBuilder content = new StringBuilder();
        public int linesInSection;
        public bool addBlankLine;

        public ReportSection(bool addBlankLine)
        {
            this.addBlankLine = addBlankLine;
        }
    }

    /// <summary>
    /// Returns the next detail block and moves currentRowIndex past the rows it used.
    /// </summary>
    delegate ReportSection GetDetail(ref int currentRowIndex);

    class Report
    {
        /// <summary>
        /// Lays the detail blocks out on pages of linesPerPage lines, each page starting with the
        /// header and ending with the footer. A block that does not fit in the rest of a page
        /// starts a new one; a block longer than a page is split by line. Pages are separated by
        /// a form feed.
        /// </summary>
        public string GenerateReport(ReportSection header, ReportSection footer, GetDetail detail, int rowCount, int linesPerPage)
        {
            int room = Math.Max(1, linesPerPage - header.linesInSection - footer.linesInSection);
            List<StringBuilder> pages = new List<StringBuilder> { new StringBuilder() };
            int used = 0;
            int rowIndex = 0;
            while (rowIndex < rowCount)
            {
                ReportSection section = detail(ref rowIndex);
                string text = section.content.ToString();
                int size = section.linesInSection;
                if (section.addBlankLine)
                {
                    text += Environment.NewLine;
                    size++;
                }
                if (used + size <= room)
                {
                    pages.Last().Append(text);
                    used += size;
                }
                else if (size <= room)
                {
                    pages.Add(new StringBuilder(text));
                    used = size;
                }
                else
                {
                    foreach (string line in ReportPrinter.lines(text))
                    {
                        if (used >= room)
                        {
                            pages.Add(new StringBuilder());
                            used = 0;
                        }
                        pages.Last().AppendLine(line);
                        used++;
                    }
                }
            }
            return string.Join("\f", pages.Select(page => header.content.ToString() + page + footer.content));
        }
    }
}
