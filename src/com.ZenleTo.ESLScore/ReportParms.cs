/*
 * Shared, changeable static layout settings for the graphic reports: the row height, the group,
 * winch and pilot column widths (together 600), and the pens and fonts.
 */
using System.Drawing;


namespace com.ZenleTo.ESLScore
{
    class ReportParms
    {
        public static float rowHeight = 33f;
        public static float groupWidth = 100f;
        public static float winchWidth = 100f;
        public static float pilotWidth = 400f;
        public static Pen blackPen = new Pen(Brushes.Black);
        public static Pen wideBlackPen = new Pen(Brushes.Black, 6f);
        public static Font headerFont = new Font("Ariel", 24f);
        public static Font columnFont = new Font("Ariel", 18f);
        public static Font defaultFont = new Font("Ariel", 18f);
        public static Font bigFont = new Font("Ariel", 48f);

    }
}
