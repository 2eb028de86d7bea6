/*
 * Collects the pilots of one flight group and draws them as a boxed table, with a large group code
 * on the left and one row per pilot giving a winch number and a name. addAssignment is called once
 * per pilot and adds one row height to length. The page layout reads length to decide whether the
 * group fits on the current page. drawSection then draws the whole group at a given origin and
 * returns the height it actually used.
 */
using System.Collections.Generic;
using System.Drawing;

namespace com.ZenleTo.ESLScore
{
    class FlightGroup : GraphicsSection
    {
        public string groupCode { get; private set; }
        public List<FlightAssignment> assignments;
        public float length { get; private set; }

        public FlightGroup(string groupCode)
        {
            this.groupCode = groupCode;
            assignments = new List<FlightAssignment>() { };
        }

        public void addAssignment(int winch, string shortName)
        {
            FlightAssignment fa = new FlightAssignment(winch, shortName);
            assignments.Add(fa);
            // length counts only rows, so 3 pilots give 99, while drawSection uses 6 more (105).
            length += ReportParms.rowHeight;
        }

        public override float drawSection(Graphics graphics, float originX, float originY)
        {
            // For example, 4 pilots give 4 * 33 + 6 = 138; the same height sizes the outer wide
            // box and the group-code cell.
            float height = ReportParms.rowHeight * assignments.Count + 6; // fudge factor to make borders match up

            TextSection ts;
            ts = new TextSection(ReportParms.defaultFont, "", TextSection.Alignment.Left, new RectangleF(0, 0, ReportParms.groupWidth + ReportParms.winchWidth + ReportParms.pilotWidth, height), TextSection.Shading.None, TextSection.Outline.WideBox);
            ts.drawSection(graphics, originX, originY);

            // The two column dividers sit at x + 100 and x + 200 with the default widths, the same
            // x positions as in FlightGroupHeader, so the columns of both tables line up.
            graphics.DrawLine(ReportParms.blackPen, originX + ReportParms.groupWidth, originY, originX + ReportParms.groupWidth, originY + height);
            graphics.DrawLine(ReportParms.blackPen, originX + ReportParms.groupWidth + ReportParms.winchWidth, originY, originX + ReportParms.winchWidth + ReportParms.groupWidth, originY + height);

            // This shift affects only the rows and the group code drawn below; the outer box and
            // the column dividers were already drawn at the unshifted origin.
            originY += 3; // vertical fudge fator to make top and bottom borders look right.

            // The loop starts at 1, so only the lines between rows are drawn, and they span only
            // the winch and pilot columns, leaving the group cell undivided.
            for (int i = 1; i < assignments.Count; i++)
            {
                graphics.DrawLine(ReportParms.blackPen, originX + ReportParms.groupWidth, originY + i * ReportParms.rowHeight, originX + ReportParms.winchWidth + ReportParms.groupWidth + ReportParms.pilotWidth, originY + i * ReportParms.rowHeight);
            }

            for (int i = 0; i < assignments.Count; i++)
            {
                // Names are drawn from the last added to the first added. The label Count - winch
                // + 1 still counts down the page: with winches 1, 2, 3, the row at i = 0 shows the
                // pilot with winch 3, labelled 3 - 3 + 1 = 1.
                int assignmentIndex = assignments.Count - i - 1; // Backwards
                ts = new TextSection(ReportParms.defaultFont, (assignments.Count - assignments[assignmentIndex].winch + 1).ToString(), TextSection.Alignment.Center, new RectangleF(0f, 0f, ReportParms.winchWidth, ReportParms.rowHeight), TextSection.Shading.None, TextSection.Outline.None);
                ts.drawSection(graphics, originX + ReportParms.groupWidth, originY + ReportParms.rowHeight * i);
                ts = new TextSection(ReportParms.defaultFont, assignments[assignmentIndex].shortName, TextSection.Alignment.Left, new RectangleF(0f, 0f, ReportParms.pilotWidth, ReportParms.rowHeight), TextSection.Shading.None, TextSection.Outline.None);
                // The name starts 10 units inside the pilot column, so it does not touch the
                // divider.
                ts.drawSection(graphics, originX + ReportParms.groupWidth + ReportParms.winchWidth + 10, originY + ReportParms.rowHeight * i);
            }
            // The group code is drawn last, over the full height, and TextSection centres it
            // vertically in that height.
            ts = new TextSection(ReportParms.bigFont, groupCode, TextSection.Alignment.Center, new RectangleF(0f, 0f, ReportParms.groupWidth, height), TextSection.Shading.None, TextSection.Outline.None);
            ts.drawSection(graphics, originX, originY);

            return height;
        }
    }
}
