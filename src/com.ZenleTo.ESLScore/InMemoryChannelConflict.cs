/*
 * Groups every pilot in a round's flight groups by channel string and returns only the channels
 * that two or more pilots share. This is how a round's channel clashes are found. Each returned
 * list keeps group order, and the pilots' order inside each group.
 */
using System;
using System.Collections.Generic;

namespace com.ZenleTo.ESLScore
{
    public class InMemoryChannelConflict
    {
        public static Dictionary<string, List<InMemoryPilot>> getConflictDictionary(InMemoryRound round)
        {
            Dictionary<string, List<InMemoryPilot>> conflictDictionary = new Dictionary<String, List<InMemoryPilot>>();
            // Collects every channel, clashing or not, before the count filter runs; only the
            // lists that pass the filter are copied into the result.
            Dictionary<string, List<InMemoryPilot>> buildDictionary = new Dictionary<String, List<InMemoryPilot>>();

            // Build the dictionary of conflicts
            foreach (InMemoryFlightGroup thisGroup in round.groupList)
            {
                foreach (InMemoryPilot thisPilot in thisGroup.pilots)
                {
                    List<InMemoryPilot> newPilotList;
                    if (buildDictionary.TryGetValue(thisPilot.channel, out newPilotList))
                    {
                        // Pilot's channel already in dictionary
                        newPilotList.Add(thisPilot);
                    }
                    else
                    {
                        // Pilot's channel not already in dictionary
                        newPilotList = new List<InMemoryPilot>();
                        newPilotList.Add(thisPilot);
                        buildDictionary.Add(thisPilot.channel, newPilotList);
                    }
                }
            }

            // Only return channels that have more than one pilot
            foreach (KeyValuePair<string, List<InMemoryPilot>> entry in buildDictionary)
            {
                string key = entry.Key;
                List<InMemoryPilot> pilotList = entry.Value;
                // Example: channels A, B, A across two groups give A with two pilots and B with
                // one, so only A is returned; the "2.4G" channel is left out however many pilots
                // share it.
                if (pilotList.Count > 1 && !key.Equals("2.4G")) // We don't need to check the WiFi spectrum
                {
                    conflictDictionary.Add(key, pilotList);
                }
            }

            return conflictDictionary;
        }

    }
}
