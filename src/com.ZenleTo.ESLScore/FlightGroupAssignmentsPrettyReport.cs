/*
 * Builds the round's flight-group assignments as graphic pages and prints them. In preview mode
 * only rows whose FlightStatus is 'Locked' are selected. The rows are sorted by GroupCode and then
 * WinchNumber, and each run of equal group codes becomes one FlightGroup. Within a group, winches
 * are numbered 1 upward in sort order. The task time is read from the first row. The groups are
 * then packed onto pages, each page starting with a FlightGroupHeader, and the GraphicsPrinter
 * draws the page list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;


namespace com.ZenleTo.ESLScore
{
    class FlightGroupAssignmentsPrettyReport
    {
        private Contest currentContest;
        private int currentRoundNumber;
        ESLScoreDB.FlightsByRoundDataTable flightsByRoundDataTable;
        ESLScoreForm parentForm;
        DataRow[] drarray;
        GraphicsPrinter gp;
        String task;

        List<FlightGroup> groupList = new List<FlightGroup>();

        public FlightGroupAssignmentsPrettyReport(Contest currentContest, int currentRoundNumber, ESLScoreDB.FlightsByRoundDataTable flightsByRoundDataTable, ESLScoreForm parentForm, bool previewMode)
        {
            this.currentContest = currentContest;
            this.currentRoundNumber = currentRoundNumber;
            this.flightsByRoundDataTable = flightsByRoundDataTable;
            this.parentForm = parentForm;

            // The left margin is set after construction. The header width below is then the page
            // width minus twice this margin.
            gp = new GraphicsPrinter(parentForm, false, String.Format("{0}Group Assignments for Round {1}", previewMode ? "Preview " : "", currentRoundNumber));
            gp.leftMargin = 120f;
            string filterExpression = "";
            if( previewMode )
            {
                filterExpression = "FlightStatus = 'Locked'";
            }
            string sortExpression = "GroupCode, WinchNumber";
            drarray = flightsByRoundDataTable.Select(filterExpression, sortExpression, DataViewRowState.CurrentRows);

            string thisGroupCode = "";
            FlightGroup thisFlightGroup = null;
            int taskMinutes = 0;
            int taskSeconds = 0;
            int winch = 0;
            // For example, a first row of 7 minutes and 5 seconds gives the task "7:05". With no
            // rows, the task stays null and no groups or pages are built.
            for(int index=0; index < drarray.Count(); index++)
            {
                if( index == 0 )
                {
                    taskMinutes = (int)drarray[index]["TaskMinutes"];
                    taskSeconds = (int)drarray[index]["TaskSeconds"];
                    task = taskMinutes.ToString() + ":" + taskSeconds.ToString().PadLeft(2, '0');
                }

                // A change of GroupCode starts a new FlightGroup and resets the winch counter to
                // 1. The numbers passed to addAssignment come from position in the sort, not from
                // the WinchNumber column.
                if (!thisGroupCode.Equals((string)drarray[index]["GroupCode"]))
                {
                    thisGroupCode = (string)drarray[index]["GroupCode"];
                    thisFlightGroup = new FlightGroup(thisGroupCode);
                    groupList.Add(thisFlightGroup);
                    winch = 1;
                }
                thisFlightGroup.addAssignment(winch++, (string)drarray[index]["ShortName"]);
            }

            List<GraphicsPage> masterPageList = new List<GraphicsPage>();
            GraphicsPage gpPage = null;

            // The top margin is taken off twice, once for the top of the page and once for the
            // bottom.
            float printableHeight = gp.height - 2 * gp.topMargin;
            // Starting at -1 makes the first group open the first page, because a group's length
            // is never negative.
            float lengthRemaining = -1;

            foreach(FlightGroup fg in groupList)
            {
                // If a group does not fit in the space left, a new page is opened and the
                // remaining space is reset to the full printable height.
                if(lengthRemaining < fg.length)
                {
                    gpPage = new GraphicsPage(gp.topMargin);
                    masterPageList.Add(gpPage);
                    lengthRemaining = printableHeight;
                }
                // The remaining space equals the full height only on a page that was just opened,
                // so each page gets exactly one header.
                if (lengthRemaining == printableHeight)
                {
                    FlightGroupHeader header = new FlightGroupHeader(this.currentRoundNumber, task, gp.width - 2 * gp.leftMargin, gp.measurementGraphics, previewMode);
                    gpPage.addSection(header);
                    lengthRemaining -= header.length;
                }
                gpPage.addSection(fg);
                lengthRemaining -= fg.length;
            }

            gp.DrawReport(masterPageList, Properties.Settings.Default.GroupAssignmentsForRoundCopies);
        }

    }
}
