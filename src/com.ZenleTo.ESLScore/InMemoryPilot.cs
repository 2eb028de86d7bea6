/*
 * Carries one pilot's identity, channel and ranking data; both constructors start isPinned as
 * false.
 */
namespace com.ZenleTo.ESLScore
{
    public class InMemoryPilot
    {
        public int pilotID { get; set; }
        public string shortName { get; set; }
        public string channel { get; set; }
        public bool ready { get; set; }
        public double totalScore { get; set; }
        public bool isPinned { get; set; }
        public double avgContestScore { get; set; }
        public int flightClass { get; set; }

        /// <summary>
        /// Leaves ready false, both scores 0.0 and flightClass 0, so the round's comparer ranks
        /// such a pilot among those not ready.
        /// </summary>
        public InMemoryPilot(int pilotID, string shortName, string channel)
        {
           this.pilotID = pilotID;
           this.shortName = shortName;
           this.channel = channel;
           isPinned = false;
        }

        public InMemoryPilot(int pilotID, string shortName, string channel, bool ready, double totalScore, double avgContestScore, int flightClass)
        {
           this.pilotID = pilotID;
           this.shortName = shortName;
           this.channel = channel;
           this.ready = ready;
           this.totalScore = totalScore;
           isPinned = false;
           this.avgContestScore = avgContestScore;
           this.flightClass = flightClass;
        }
    }
}
