/*
 * Draws the top block of each page of the graphic group report. The block holds a centred round
 * line, marked in preview mode, a centred task line, and a shaded, wide-boxed title row with
 * Group, Winch and Pilot columns. The constructor measures the header font through a
 * caller-supplied Graphics to fix length before anything is drawn. The page packer can therefore
 * reserve space for the block. drawSection measures again and returns its own running total of the
 * same steps.
 */
using System;
using System.Drawing;

namespace com.ZenleTo.ESLScore
{
    class FlightGroupHeader : GraphicsSection
    {
        private int roundNumber;
        private string task;
        private float pageWidth;
        /// <summary>
        /// This is its own thin pen, separate from ReportParms.blackPen, used for the two column
        /// dividers.
        /// </summary>
        private Pen blackPen = new Pen(Brushes.Black);
        public float length { get; private set; }
        bool previewMode;

        public FlightGroupHeader(int roundNumber, String task, float pageWidth, Graphics graphics, bool previewMode)
        {
            this.roundNumber = roundNumber;
            this.task = task;
            this.pageWidth = pageWidth;
            length = 0;

            StringFormat strFormat = new StringFormat();
            // Measuring "X" gives the height of one line of the header font, whatever text is
            // drawn later.
            SizeF size = new SizeF(graphics.MeasureString("X", ReportParms.headerFont, new PointF(0, 0), strFormat));
            // Two header-font text lines, a 25-unit gap, the 6 that lines the table up with the
            // column dividers when drawing, and one title row.
            this.length += size.Height*2;

            this.length += 25 + 6;
            this.length += ReportParms.rowHeight;

            this.previewMode = previewMode;
        }

        /// <summary>
        /// The returned total matches length as long as both measurements agree. Each TextSection
        /// returns its bounds height, which here is the measured height. For example, a line height
        /// of 37 gives 74 + 25 + 6 + 33 = 138.
        /// </summary>
        public override float drawSection(Graphics graphics, float originX, float originY)
        {
            float vector = 0;
            StringFormat strFormat = new StringFormat();
            SizeF size = new SizeF(graphics.MeasureString("X", ReportParms.headerFont, new PointF(0, 0), strFormat));

            string roundLine = "Round " + roundNumber.ToString();
            if( previewMode )
            {
                roundLine += " *** PREVIEW ***";
            }
            // Both header lines are centred across pageWidth, which the caller gives as the page
            // width minus twice the left margin.
            TextSection ts = new TextSection(ReportParms.headerFont, roundLine, TextSection.Alignment.Center, new RectangleF(0f, 0f, pageWidth, size.Height), TextSection.Shading.None, TextSection.Outline.None);
            vector += ts.drawSection(graphics, originX, originY);

            ts = new TextSection(ReportParms.headerFont, "Task: " + task, TextSection.Alignment.Center, new RectangleF(0f, 0f, pageWidth, size.Height), TextSection.Shading.None, TextSection.Outline.None);
            vector += ts.drawSection(graphics, originX, originY + vector);

            vector += 25; // Gap between task header and table

            // The empty-text section spans all three columns (100 + 100 + 400 = 600) with a dark
            // fill and a wide box, forming the title-row frame.
            TextSection table = new TextSection(ReportParms.columnFont, "", TextSection.Alignment.Left, new RectangleF(0, 0, ReportParms.groupWidth + ReportParms.winchWidth + ReportParms.pilotWidth, ReportParms.rowHeight), TextSection.Shading.Dark, TextSection.Outline.WideBox);
            vector += 6; // To Match up the top border with the drawLines statements below
            table.drawSection(graphics, originX, originY + vector);

            // These dividers sit at the same x + 100 and x + 200 as in FlightGroup, so the title
            // row lines up with the group tables below it.
            graphics.DrawLine(blackPen, originX + ReportParms.groupWidth, originY + vector, originX + ReportParms.groupWidth, originY + vector + ReportParms.rowHeight);
            graphics.DrawLine(blackPen, originX + ReportParms.groupWidth + ReportParms.winchWidth, originY + vector, originX + ReportParms.winchWidth + ReportParms.groupWidth, originY + vector + ReportParms.rowHeight);

            ts = new TextSection(ReportParms.columnFont, "Group", TextSection.Alignment.Center, new RectangleF(0f, 0f, ReportParms.groupWidth, ReportParms.rowHeight), TextSection.Shading.None, TextSection.Outline.None);
            ts.drawSection(graphics, originX, originY + vector);
            ts = new TextSection(ReportParms.columnFont, "Winch", TextSection.Alignment.Center, new RectangleF(0f, 0f, ReportParms.winchWidth, ReportParms.rowHeight), TextSection.Shading.None, TextSection.Outline.None);
            ts.drawSection(graphics, originX + ReportParms.groupWidth, originY + vector);
            ts = new TextSection(ReportParms.columnFont, "Pilot", TextSection.Alignment.Center, new RectangleF(0f, 0f, ReportParms.pilotWidth, ReportParms.rowHeight), TextSection.Shading.None, TextSection.Outline.None);
            ts.drawSection(graphics, originX + ReportParms.groupWidth + ReportParms.winchWidth, originY + vector);

            vector += ReportParms.rowHeight;

            return vector;
        }
    }
}
