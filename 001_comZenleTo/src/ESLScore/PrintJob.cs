using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Runs a print job on the printer chosen on the Tools tab. Shared by ReportPrinter,
    /// LocalReportPrinter and GraphicsPrinter. Page units are 1/100 inch.
    /// </summary>
    static class PrintJob
    {
        /// <summary>
        /// A 100 dpi graphics, so text measured on it comes out in the printer's 1/100 inch units.
        /// </summary>
        public static readonly Graphics measurementGraphics = createMeasurementGraphics();

        public static PrintDocument CreateDocument(string title, bool landscape, int copies)
        {
            PrintDocument document = new PrintDocument();
            document.DocumentName = title;
            if (!string.IsNullOrEmpty(Properties.Settings.Default.PrinterSelected))
            {
                document.PrinterSettings.PrinterName = Properties.Settings.Default.PrinterSelected;
            }
            document.PrinterSettings.Copies = (short)copies;
            document.DefaultPageSettings.Landscape = landscape;
            document.DefaultPageSettings.Margins = new Margins(50, 50, 50, 50);
            return document;
        }

        /// <summary>
        /// Prints pageCount pages, drawPage(graphics, marginBounds, pageIndex) drawing each. With
        /// usePreviewOption, Settings.PrintPreviewOption decides: 0 prints, 1 previews, 2 asks.
        /// </summary>
        public static void Print(Form owner, string title, bool landscape, int copies, int pageCount,
                                 Action<Graphics, Rectangle, int> drawPage, bool usePreviewOption)
        {
            using (PrintDocument document = CreateDocument(title, landscape, copies))
            {
                int pageIndex = 0;
                // Restarts at the first page each time, since a preview renders before it prints.
                document.BeginPrint += (s, e) => pageIndex = 0;
                document.PrintPage += (s, e) =>
                {
                    if (pageIndex < pageCount)
                    {
                        drawPage(e.Graphics, e.MarginBounds, pageIndex);
                    }
                    pageIndex++;
                    e.HasMorePages = pageIndex < pageCount;
                };
                int option = usePreviewOption ? Properties.Settings.Default.PrintPreviewOption : 0;
                if ((option == 1) || ((option == 2) && (MessageBox.Show("Do you want to preview the report?", "Preview report?", MessageBoxButtons.YesNo) == DialogResult.Yes)))
                {
                    using (PrintPreviewDialog dialog = new PrintPreviewDialog())
                    {
                        dialog.Document = document;
                        dialog.Text = title;
                        dialog.ShowDialog(owner);
                    }
                }
                else
                {
                    document.Print();
                }
            }
        }

        private static Graphics createMeasurementGraphics()
        {
            Bitmap bitmap = new Bitmap(1, 1);
            bitmap.SetResolution(100, 100);
            return Graphics.FromImage(bitmap);
        }
    }
}
