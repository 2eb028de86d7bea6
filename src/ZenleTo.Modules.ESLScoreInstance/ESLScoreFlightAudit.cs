/*
 * Plain data holder with no behaviour of its own: it identifies a score instance, audit entry,
 * pilot and round, carries the pilot's and user's names, and keeps two sets of flight time and
 * landing score fields, the Orig ones beside the current ones.
 */
using System;
using System.CodeDom.Compiler;
[assembly: System.CLSCompliant(true)]
namespace ZenleTo.Modules.ESLScoreInstance
{
    [System.CLSCompliant(true)]
    public class ESLScoreFlightAudit
    {
        public int ESLScoreInstanceID { get; set; }
        public int FlightAuditId { get; set; }
        public int PilotId { get; set; }
        public string PilotLastName { get; set; }
        public string PilotFirstName { get; set; }
        public string UserLastName { get; set; }
        public string UserFirstName { get; set; }
        public int RoundNumber { get; set; }
        /// <summary>
        /// Flight time is split into whole minutes and seconds held as separate integers, and
        /// nothing here checks their ranges.
        /// </summary>
        public int OrigFlightMinutes { get; set; }
        public int OrigFlightSeconds { get; set; }
        public int OrigLandingScore { get; set; }
        public int FlightMinutes { get; set; }
        public int FlightSeconds { get; set; }
        public int LandingScore { get; set; }

        public ESLScoreFlightAudit()
            : base()
        {

        }
    }
}
