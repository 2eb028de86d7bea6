/*
 * Stores one pilot's result for a round: minutes and seconds, landing score and a double
 * NormalizedScore; no value here is computed or checked.
 */
using System;
using System.CodeDom.Compiler;

namespace ZenleTo.Modules.ESLScoreInstance
{
    [System.CLSCompliant(true)]
    public class FlightScore
    {
        public int PilotId { get; set; }
        public int RoundNumber { get; set; }
        public int FlightMinutes { get; set; }
        public int FlightSeconds { get; set; }
        public int LandingScore { get; set; }
        public double NormalizedScore { get; set; }

        public FlightScore()
            : base()
        {

        }
    }
}
