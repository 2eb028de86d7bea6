using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Prints plain text reports in a monospaced font, landscape when landscape is set.
    /// Pages are split on the form feeds Report puts between pages, and wherever a page holds
    /// more lines than fit.
    /// </summary>
    class ReportPrinter
    {
        private Form owner;
        private Font font;
        private bool landscape;
        private string title;
        private int linesPerPage;
        private int charsPerLine;

        public ReportPrinter(Form owner, string fontName, int size, bool landscape, string title)
        {
            this.owner = owner;
            this.landscape = landscape;
            this.title = title;
            this.font = new Font(fontName, size);
            // Where the named font is missing (Lucida Console under Mono) a monospaced one stands
            // in, so the columns still line up.
            if (this.font.Name != fontName)
            {
                this.font = new Font(FontFamily.GenericMonospace, size);
            }
            using (PrintDocument document = PrintJob.CreateDocument(title, landscape, 1))
            {
                PageSettings page = document.DefaultPageSettings;
                SizeF pageSize = PrintJob.PageSize(page);
                float printableWidth = pageSize.Width - page.Margins.Left - page.Margins.Right;
                float printableHeight = pageSize.Height - page.Margins.Top - page.Margins.Bottom;
                float charWidth = PrintJob.measurementGraphics.MeasureString(new string('M', 100), this.font,
                                      int.MaxValue, StringFormat.GenericTypographic).Width / 100;
                linesPerPage = Math.Max(1, (int)(printableHeight / this.font.GetHeight(100)));
                charsPerLine = Math.Max(1, (int)(printableWidth / charWidth));
            }
        }

        public int getLinesPerPage()
        {
            return linesPerPage;
        }

        /// <summary>
        /// Characters of this font that fit across the page.
        /// </summary>
        public int getCharsPerLine()
        {
            return charsPerLine;
        }

        public string centerString(string text)
        {
            return new string(' ', Math.Max(0, (charsPerLine - text.Length) / 2)) + text;
        }

        /// <summary>
        /// The text and, on a second line, dashes under it.
        /// </summary>
        public string underlineString(string text)
        {
            return text + Environment.NewLine + new string('-', text.Length);
        }

        public string centerAndUnderlineString(string text)
        {
            return centerString(text) + Environment.NewLine + centerString(new string('-', text.Length));
        }

        public void PrintReport(string content, int copies)
        {
            print(content, copies, true);
        }

        /// <summary>
        /// The lines of a text; a final line end does not start another line.
        /// </summary>
        internal static string[] lines(string text)
        {
            text = text.Replace("\r", "");
            return (text.EndsWith("\n") ? text.Substring(0, text.Length - 1) : text).Split('\n');
        }

        internal void print(string content, int copies, bool usePreviewOption)
        {
            List<string[]> pages = new List<string[]>();
            foreach (string pageText in content.Split('\f'))
            {
                string[] lines = ReportPrinter.lines(pageText);
                for (int start = 0; start < lines.Length; start += linesPerPage)
                {
                    pages.Add(lines.Skip(start).Take(linesPerPage).ToArray());
                }
            }
            float lineHeight = font.GetHeight(100);
            PrintJob.Print(owner, title, landscape, copies, pages.Count, (graphics, bounds, pageIndex) =>
            {
                float y = bounds.Top;
                foreach (string line in pages[pageIndex])
                {
                    graphics.DrawString(line, font, Brushes.Black, bounds.Left, y, StringFormat.GenericTypographic);
                    y += lineHeight;
                }
            }, usePreviewOption, pages);
        }
    }
}
