/*
 * Holds one contest entry that a link provider reads from a web service, with its ids, dates, name
 * and location.
 */
using System;

namespace com.ZenleTo.ESLScore
{
    public class LinkContest
    {
        public int ContestId { get; set; }
        public int SharedTabModuleId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Name { get; set; }
        public string Location { get; set; }
    }
}
