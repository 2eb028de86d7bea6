/*
 * Holds a round's flight groups in order and the rules for arranging pilots among them. sortPilots
 * orders each group with the readiness, score and class comparer. findPilot reports a pilot's
 * group index, which the can-move checks and the move methods build on. A move swaps the pilot
 * with an unpinned pilot in the next or previous group, so group sizes stay the same. The move
 * methods do no checks of their own and assume the matching can-move check has passed.
 */
using System;
using System.Collections.Generic;

namespace com.ZenleTo.ESLScore
{
    public class InMemoryRound
    {
        public int roundNumber { get; set; }

        public List<InMemoryFlightGroup> groupList;

        public InMemoryRound(int roundNumber)
        {
            this.roundNumber = roundNumber;
            groupList = new List<InMemoryFlightGroup>();
        }

        public void addGroup(string groupCode)
        {
            groupList.Add(new InMemoryFlightGroup(groupCode));
        }

        /// <summary>
        /// Ready pilots sort before pilots that are not ready; within the same readiness, lower
        /// totalScore comes first, then lower flightClass, then lower avgContestScore. Example: x
        /// ready with score 50 and y not ready with score 10 gives -1, so x is first; two ready
        /// pilots at 50 with classes 2 and 1 put class 1 first.
        /// </summary>
        public static int ComparePilotsBy_Ready_Score_Class_AvgContestScore(InMemoryPilot x, InMemoryPilot y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    // If x is null and y is null, they're equal. 
                    return 0;
                }
                // If x is null and y is not null, y is greater. 
                return -1;
            }
            // If x is not null...
            //
            if (y == null)
            // ...and y is null, x is greater.
            {
                return 1;
            }
            if ((x.ready && y.ready) || (!x.ready && !y.ready))
            {
                if ((x.totalScore == 0.0 && y.totalScore == 0.0) || (x.totalScore == y.totalScore) )
                {
                    if (x.flightClass ==  y.flightClass)
                        return x.avgContestScore.CompareTo(y.avgContestScore);
                    else return x.flightClass.CompareTo(y.flightClass);
                }
                else return x.totalScore.CompareTo(y.totalScore);
            }
            else if ((!x.ready && y.ready) )
                return 1;
            else return -1;
        }

        /// <summary>
        /// Each group is sorted on its own, so no pilot changes group here.
        /// </summary>
        public void sortPilots()
        {
            foreach (InMemoryFlightGroup groupEntry in groupList)
            { groupEntry.pilots.Sort(ComparePilotsBy_Ready_Score_Class_AvgContestScore); }
            
        }

        /// <summary>
        /// Scans group by group and then by position, and the first pilot with a matching ID is
        /// returned. On a miss it returns null, and groupIndex ends equal to groupList.Count.
        /// </summary>
        public InMemoryPilot findPilot(int pilotId, out int groupIndex, out int pilotIndex)
        {
            // returns reference to pilot in [out] groupIndex and pilotIndex.
            groupIndex = 0;
            pilotIndex = 0;
            // First find the group
            for (groupIndex = 0; groupIndex < this.groupList.Count; ++groupIndex)
            {
                for (pilotIndex = 0; pilotIndex < this.groupList[groupIndex].pilots.Count; ++pilotIndex)
                {
                    if (this.groupList[groupIndex].pilots[pilotIndex].pilotID == pilotId)
                        return this.groupList[groupIndex].pilots[pilotIndex];
                }
            }
            return null;
        }

        /// <summary>
        /// A group can take a pilot only if it is unlocked and has at least one unpinned pilot who
        /// can be swapped out, so an empty group counts as full.
        /// </summary>
        private bool groupHasOpenSlot(int groupIndex)
        {
            if (this.groupList[groupIndex].isLocked == true)
                return false;
            foreach (InMemoryPilot pilot in this.groupList[groupIndex].pilots)
            {
                if (pilot.isPinned == false)
                    return true;
            }
            return false;
        }

        public bool pilotCanMoveEarlier(int pilotID)
        {
            int groupIndex;
            int pilotIndex;
            findPilot(pilotID, out groupIndex, out pilotIndex);
            // Can I move earlier? Zero means I'm maxed out.
            if (groupIndex == 0)
                return false;
            // If the group before this one is full...
            if (!groupHasOpenSlot(groupIndex - 1))
                return false;
            else return true;
        }

        public bool pilotCanMoveLater(int pilotID)
        {
            int groupIndex;
            int pilotIndex;
            findPilot(pilotID, out groupIndex, out pilotIndex);
            // Can I move later? The last group means I'm maxed out.
            if (groupIndex == this.groupList.Count - 1)
                return false;
            // If the group after this one is full...
            if (!groupHasOpenSlot(groupIndex + 1))
                return false;
            else return true;
        }

        /// <summary>
        /// Chooses the unpinned pilot nearest the head of the group; that pilot is sent back when a
        /// pilot arrives from the earlier group.
        /// </summary>
        private InMemoryPilot findFirstMoveablePilot(int groupIndex)
        {
            foreach (InMemoryPilot pilot in this.groupList[groupIndex].pilots)
            {
                if (pilot.isPinned == false)
                    return pilot;
            }
            // Should never occur.
            return null;
        }

        /// <summary>
        /// Scans from the tail, so the last unpinned pilot is the one sent forward when a pilot
        /// arrives from the later group.
        /// </summary>
        private InMemoryPilot findLastMoveablePilot(int groupIndex)
        {
            for (int pilotIndex = this.groupList[groupIndex].pilots.Count - 1; pilotIndex >= 0; --pilotIndex)
            {
                if (this.groupList[groupIndex].pilots[pilotIndex].isPinned == false)
                    return this.groupList[groupIndex].pilots[pilotIndex];
            }
            // Should never occur.
            return null;
        }

        public void movePilotLater(int pilotID)
        {
            int myGroupIndex;
            int myPilotIndex;
            InMemoryPilot pilot = findPilot(pilotID, out myGroupIndex, out myPilotIndex);
            // Example: with groups [A,B] and [C(pinned),D], moving B later swaps it with D and
            // gives [A,D] and [B,C].
            InMemoryPilot swapPilot = findFirstMoveablePilot(myGroupIndex + 1);
            this.groupList[myGroupIndex  ].pilots.Remove(pilot);
            this.groupList[myGroupIndex + 1].pilots.Remove(swapPilot);
            this.groupList[myGroupIndex + 1].pilots.Insert(0, pilot);
            this.groupList[myGroupIndex  ].pilots.Add(swapPilot);
        }

        public void movePilotEarlier(int pilotID)
        {
            int myGroupIndex;
            int myPilotIndex;
            InMemoryPilot pilot = findPilot(pilotID, out myGroupIndex, out myPilotIndex);
            // Mirrors movePilotLater. The mover is appended to the earlier group, and that group's
            // last unpinned pilot goes to the head of the mover's old group.
            InMemoryPilot swapPilot = findLastMoveablePilot(myGroupIndex - 1);
            this.groupList[myGroupIndex  ].pilots.Remove(pilot);
            this.groupList[myGroupIndex - 1].pilots.Remove(swapPilot);
            this.groupList[myGroupIndex - 1].pilots.Add(pilot);
            this.groupList[myGroupIndex  ].pilots.Insert(0, swapPilot);
        }

    }
}
