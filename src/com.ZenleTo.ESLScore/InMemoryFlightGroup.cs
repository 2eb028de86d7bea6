/*
 * Holds one flight group: its code, a lock flag that blocks moves into it, and its ordered pilot
 * list.
 */
using System.Collections.Generic;

namespace com.ZenleTo.ESLScore
{
    public class InMemoryFlightGroup
    {
        public string groupCode { get; set; }
        public bool isLocked { get; set; }
        public List<InMemoryPilot> pilots;
        public int numberPilotsNeeded;

        public InMemoryFlightGroup(string groupCode)
        {
            this.groupCode = groupCode;
            this.pilots = new List<InMemoryPilot>();
        }
    }
}
