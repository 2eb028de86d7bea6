using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ESLScore.Tests")]

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Runs a print job on the printer chosen on the Tools tab. Shared by ReportPrinter,
    /// LocalReportPrinter and GraphicsPrinter. Page units are 1/100 inch.
    /// </summary>
    static class PrintJob
    {
        /// <summary>
        /// Measures text in 1/100 inch units as it is drawn on the page images.
        /// </summary>
        public static readonly Graphics measurementGraphics = imageGraphics(new Bitmap(1, 1));

        /// <summary>
        /// Where set (by tests), takes each job's title, copies and pages instead of printing or
        /// previewing it: text lines per page from ReportPrinter, GraphicsPages from GraphicsPrinter.
        /// </summary>
        internal static Action<string, int, object> divert;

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
        /// The whole page's size in 1/100 inch, turned for landscape. (Mono's PageSettings.Bounds
        /// leaves out the margins, so the paper size is used.)
        /// </summary>
        public static SizeF PageSize(PageSettings page)
        {
            return page.Landscape ? new SizeF(page.PaperSize.Height, page.PaperSize.Width)
                                  : new SizeF(page.PaperSize.Width, page.PaperSize.Height);
        }

        /// <summary>
        /// Prints pageCount pages, drawPage(graphics, marginBounds, pageIndex) drawing each. With
        /// usePreviewOption, Settings.PrintPreviewOption decides: 0 prints, 1 previews, 2 asks.
        /// </summary>
        public static void Print(Form owner, string title, bool landscape, int copies, int pageCount,
                                 Action<Graphics, Rectangle, int> drawPage, bool usePreviewOption, object pages)
        {
            if (divert != null)
            {
                divert(title, copies, pages);
                return;
            }
            using (PrintDocument document = CreateDocument(title, landscape, copies))
            {
                int pageIndex = 0;
                // Restarts at the first page each time, since a preview renders before it prints.
                document.BeginPrint += (s, e) => pageIndex = 0;
                document.PrintPage += (s, e) =>
                {
                    SizeF paperSize = e.PageBounds.Size;
                    // A landscape page on upright paper (Mono's preview, and Mono's printing, see
                    // below) is drawn turned a quarter turn.
                    bool turn = landscape && (paperSize.Width < paperSize.Height);
                    SizeF pageSize = turn ? new SizeF(paperSize.Height, paperSize.Width) : paperSize;
                    // Each page is drawn on an image first, because Mono's printer graphics draws
                    // text larger than its lines and boxes.
                    using (Bitmap image = new Bitmap((int)pageSize.Width * dotsPerUnit, (int)pageSize.Height * dotsPerUnit))
                    {
                        using (Graphics graphics = imageGraphics(image))
                        {
                            graphics.Clear(Color.White);
                            if (pageIndex < pageCount)
                            {
                                drawPage(graphics, e.MarginBounds, pageIndex);
                            }
                        }
                        if (turn)
                        {
                            e.Graphics.TranslateTransform(paperSize.Width, 0);
                            e.Graphics.RotateTransform(90);
                        }
                        e.Graphics.DrawImage(image, new RectangleF(PointF.Empty, pageSize));
                        // Mono keeps the graphics, and its transform, from page to page.
                        e.Graphics.ResetTransform();
                    }
                    pageIndex++;
                    e.HasMorePages = pageIndex < pageCount;
                };
                Action print = () =>
                {
                    // Mono prints every page after the first upright even in landscape, so there
                    // the whole job goes upright and landscape pages are turned. Its preview leaves
                    // its own controller on the document.
                    if (Type.GetType("Mono.Runtime") != null)
                    {
                        document.DefaultPageSettings.Landscape = false;
                        document.PrintController = new StandardPrintController();
                    }
                    document.Print();
                };
                int option = usePreviewOption ? Properties.Settings.Default.PrintPreviewOption : (int)PrintPreviewOption.AUTO_PRINT;
                if ((option == (int)PrintPreviewOption.ALWAYS_PREVIEW) || ((option == (int)PrintPreviewOption.PREVIEW) && (MessageBox.Show("Do you want to preview the report?", "Preview report?", MessageBoxButtons.YesNo) == DialogResult.Yes)))
                {
                    using (PrintPreviewDialog dialog = new PrintPreviewDialog())
                    {
                        dialog.Document = document;
                        dialog.Text = title;
                        // Mono's preview only logs its Print button (the first on its ToolBar), so
                        // the job prints from here.
                        foreach (ToolBar bar in dialog.Controls.OfType<ToolBar>())
                        {
                            bar.ButtonClick += (s, e) => { if (bar.Buttons.IndexOf(e.Button) == 0) print(); };
                        }
                        dialog.ShowDialog(owner);
                    }
                }
                else
                {
                    print();
                }
            }
        }

        /// <summary>
        /// Image dots per 1/100 inch: pages are drawn at 200 dpi.
        /// </summary>
        private const int dotsPerUnit = 2;

        /// <summary>
        /// A graphics on the image that draws in 1/100 inch units: fonts are sized for 100 dpi,
        /// and a scale maps each unit onto dotsPerUnit dots.
        /// </summary>
        private static Graphics imageGraphics(Bitmap image)
        {
            image.SetResolution(100, 100);
            Graphics graphics = Graphics.FromImage(image);
            graphics.ScaleTransform(dotsPerUnit, dotsPerUnit);
            return graphics;
        }
    }
}
