/*
 * Reads the default page size and margins once, from a document that is created with the same
 * title and orientation and then disposed. Callers use width, height and the margins to lay out
 * GraphicsPage objects. DrawReport then passes the whole list to PrintJob.Print, and each page
 * draws itself at leftMargin.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Prints pages of drawn sections. Sizes are page drawing units (1/100 inch): width and height
    /// are the whole page, topMargin and leftMargin where drawing starts.
    /// </summary>
    class GraphicsPrinter
    {
        public float leftMargin;
        public float topMargin;
        public float height;
        public float width;
        /// <summary>
        /// Taken from PrintJob when the object is built, so text measured here for page layout uses
        /// PrintJob's measuring surface.
        /// </summary>
        public Graphics measurementGraphics = PrintJob.measurementGraphics;

        private ESLScoreForm parentForm;
        private bool landscape;
        private string title;

        public GraphicsPrinter(ESLScoreForm parentForm, bool landscape, string title)
        {
            this.parentForm = parentForm;
            this.landscape = landscape;
            this.title = title;
            // This document is only used to read page settings, and the using block disposes it at
            // once.
            using (PrintDocument document = PrintJob.CreateDocument(title, landscape, 1))
            {
                PageSettings page = document.DefaultPageSettings;
                width = PrintJob.PageSize(page).Width;
                height = PrintJob.PageSize(page).Height;
                leftMargin = page.Margins.Left;
                topMargin = page.Margins.Top;
            }
        }

        public void DrawReport(List<GraphicsPage> pages, int copies)
        {
            // The lambda ignores bounds and indexes the list directly, so pageIndex must stay
            // below pages.Count, which is also the page count passed in.
            PrintJob.Print(parentForm, title, landscape, copies, pages.Count,
                           (graphics, bounds, pageIndex) => pages[pageIndex].drawPage(graphics, leftMargin), true, pages);
        }
    }
}
