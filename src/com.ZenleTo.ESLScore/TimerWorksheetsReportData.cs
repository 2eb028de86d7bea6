using System.Collections.Generic;
using System.Linq;

namespace com.ZenleTo.ESLScore
{
    public class TimerWorksheetsReportData
    {
        public string ShortName { get; set; }
        public int RoundNumber { get; set; }
        public string GroupCode { get; set; }
        public string PilotName { get; set; }
        public string TimerName { get; set; }

        public TimerWorksheetsReportData()
        {
        }
        /// <summary>
        /// Returns one row for every short name × round × group, sorted in that order. For example,
        /// 10 pilots, 4 rounds and 3 groups give 120 rows.
        /// </summary>
        public static List<TimerWorksheetsReportData> getTimerWorksheetReportData(List<GroupAssignmentReportData> groupAssignmentReportData)
        {
            List<string> shortNames = groupAssignmentReportData.Select(gard => gard.ShortName).Distinct().OrderBy(c => c).ToList();
            List<int> roundNumbers = groupAssignmentReportData.Select(gard => gard.RoundNumber).Distinct().OrderBy(c => c).ToList();
            List<string> groupCodes = groupAssignmentReportData.Select(gard => gard.GroupCode).Distinct().OrderBy(c => c).ToList();

            List<TimerWorksheetsReportData> timerReportData = new List<TimerWorksheetsReportData>();

            // the outermost loop is over the short names (pilots flying at least one round)
            // next loop is over round number.  
            // final loop is over group code 
            // the purpose of looping is to do it all in memory rather than go back to the SQL over and over again.
            foreach (string shortName in shortNames)
            {
                foreach (int roundNumber in roundNumbers)
                {
                    foreach (string groupCode in groupCodes)
                    {
                        TimerWorksheetsReportData element = new TimerWorksheetsReportData();
                        element.ShortName = shortName;
                        element.RoundNumber = roundNumber;
                        element.GroupCode = groupCode;
                        element.TimerName = "";
                        // PilotName is the short name itself, and only when the pilot flies in
                        // that round and group. Every other combination gets "".
                        element.PilotName = groupAssignmentReportData.Where(gard => gard.ShortName == shortName && gard.RoundNumber == roundNumber && gard.GroupCode == groupCode).Select(gard => gard.ShortName).FirstOrDefault();
                        if (element.PilotName == null)
                        {
                            element.PilotName = "";
                        }
                        timerReportData.Add(element);
                    }
                }
            }

            return timerReportData;
        }

    }
}
