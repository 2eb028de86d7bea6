/*
 * Builds flight group assignments for a run of new rounds and saves them through the table
 * adapters. On OK, pilots not marked dropped are loaded, pairings already stored in the flight
 * table are counted, and the distributed generator is run many times. Each trial is scored by
 * repeat pairings plus a heavy penalty per same-channel clash, and the lowest-scoring trial's
 * rounds are written as round and flight rows. Generation shares roundList, matchUpDict and the
 * static random across its helpers, so pairing counts are restored before each trial. The number
 * of rounds, task minutes and last-to-first option are saved to settings whenever they change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using com.ZenleTo.ESLScore.Properties;

namespace com.ZenleTo.ESLScore
{
    public partial class GenerateMomGroupsForm : Form
    {
        private com.ZenleTo.ESLScore.ESLScoreDBTableAdapters.PilotTableAdapter pilotTableAdapter;
        private com.ZenleTo.ESLScore.ESLScoreDBTableAdapters.RoundTableAdapter roundTableAdapter;
        private com.ZenleTo.ESLScore.ESLScoreDBTableAdapters.FlightTableAdapter flightTableAdapter;

        /// <summary>
        /// Rounds built by the current generation, in order; pilotInLastGroupOfPriorRound reads the
        /// entry before the current one, so a round is added here before its pilots are picked.
        /// </summary>
        private List<InMemoryRound> roundList = new List<InMemoryRound>();

        private int startingRoundNumber;
        private int maxGroupSize;
        private String startingGroup;

        /// <summary>
        /// Shared by every random pick in the form.
        /// </summary>
        private static Random random = new Random();

        /// <summary>
        /// Active pilots, loaded on each OK click; every round copies this list as its pool, so the
        /// same pilot objects appear in all rounds.
        /// </summary>
        List<InMemoryPilot> pilotList;

        /// <summary>
        /// One ordered pairing meaning Pilot flew in the same group as Opponent; both directions
        /// are stored as separate entries.
        /// </summary>
        private class MatchUp
        {
            public int Pilot { get; set; }
            public int Opponent { get; set; }
        };

        /// <summary>
        /// Compares pairings by both ids; hashing uses only Pilot, which stays consistent with
        /// Equals because equal pairings always share a Pilot.
        /// </summary>
        private class MatchUpCompare : IEqualityComparer<MatchUp>
        {
            public bool Equals(MatchUp x, MatchUp y)
            {
                return (x.Pilot == y.Pilot)
                    && (x.Opponent == y.Opponent);

            }

            public int GetHashCode(MatchUp obj)
            {
                return obj.Pilot.GetHashCode();
            }
        }

        /// <summary>
        /// Count of times each ordered pair has shared a group, covering stored flights plus rounds
        /// generated so far; written by addMatchUp, read by weighOpponent and weighMatches.
        /// </summary>
        private Dictionary<MatchUp, int> matchUpDict;

        public GenerateMomGroupsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Takes the round number to start from, the largest group size, the first group code and
        /// the adapters used to read pilots and flights and save results. maxGroupSize must be
        /// positive, since it divides the pilot count.
        /// </summary>
        public GenerateMomGroupsForm(int startingRoundNumber, int maxGroupSize, String startingGroup, com.ZenleTo.ESLScore.ESLScoreDBTableAdapters.PilotTableAdapter pilotTableAdapter, com.ZenleTo.ESLScore.ESLScoreDBTableAdapters.RoundTableAdapter roundTableAdapter, com.ZenleTo.ESLScore.ESLScoreDBTableAdapters.FlightTableAdapter flightTableAdapter)
        {
            InitializeComponent();

            this.startingRoundNumber = startingRoundNumber;
            this.maxGroupSize = maxGroupSize;
            this.startingGroup = startingGroup;

            this.pilotTableAdapter = pilotTableAdapter;
            this.roundTableAdapter = roundTableAdapter;
            this.flightTableAdapter = flightTableAdapter;

            // Only the minute part matters, as the picker shows mm:ss; DefaultTaskMinutes must be
            // 0 to 59 or the DateTime constructor throws.
            roundTaskPicker.Value = new DateTime(2013, 12, 24, 0, Properties.Settings.Default.DefaultTaskMinutes, 0);
        }

        /// <summary>
        /// Makes one random pass with DoRandomAssignmentLogic and saves it, with no repeated trials
        /// or scoring.
        /// </summary>
        public void okButton_Click_OLDWAY(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            pilotList = getPilotList();

            DoRandomAssignmentLogic();

            // At this point, the Rounds and groupings are to our liking
            // - Save them

            foreach (InMemoryRound imr in roundList)
            {
                // Round rows get the default task minutes from settings, which the task picker
                // writes on change, a zero and status Ready.
                roundTableAdapter.Insert(imr.roundNumber, Settings.Default.DefaultTaskMinutes, 0, "Ready");

                foreach (InMemoryFlightGroup imfg in imr.groupList)
                {
                    // Flight order restarts at 1 in every group and follows the order in which
                    // pilots were added to the group.
                    int flightOrder = 1;
                    foreach (InMemoryPilot imp in imfg.pilots)
                    {
                        flightTableAdapter.InsertFlight(imp.pilotID, imr.roundNumber, imfg.groupCode, flightOrder, "Ready");
                        flightOrder++;
                    }
                }
            }

            Cursor.Current = Cursors.Default;

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }


        /// <summary>
        /// Counts pairings already in the flight table: each distinct (PilotId, RoundNumber,
        /// GroupCode) row is matched with the other pilots of that round and group. Pilots 1, 2 and
        /// 3 in one group yield (1,2), (1,3), (2,1), (2,3), (3,1) and (3,2), each with count 1.
        /// </summary>
        private Dictionary<MatchUp, int> getExistingMatchups()
        {
            Dictionary<MatchUp, int> retMatchUpDict = new Dictionary<MatchUp, int>(new MatchUpCompare());

            ESLScoreDB.FlightDataTable flightTable = flightTableAdapter.GetData();

            var uniqueRowSet = flightTable.DefaultView.ToTable(true, "PilotId", "RoundNumber", "GroupCode").Rows;

            foreach (DataRow dr in uniqueRowSet)
            {
                // Single quotes in the group code are doubled so the DataTable filter keeps a
                // valid string literal.
                var flightRows = flightTable.Select(String.Format(
                    "RoundNumber = {0} and GroupCode = '{1}' and PilotId <> {2}",
                    dr["RoundNumber"], dr["GroupCode"].ToString().Replace("'", "''"), dr["PilotId"]));

                foreach (DataRow flightRow in flightRows)
                {
                    MatchUp newMatchUp = new MatchUp();
                    newMatchUp.Pilot = (int)dr["PilotId"];
                    newMatchUp.Opponent = (int)flightRow["PilotId"];

                    int i;

                    if (retMatchUpDict.TryGetValue(newMatchUp, out i))
                    {
                        retMatchUpDict[newMatchUp] = ++i;
                    }
                    else
                    {
                        i = 1;
                        retMatchUpDict.Add(newMatchUp, i);
                    }
                }
            }

            return retMatchUpDict;
        }

        public void okButton_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Reloaded on every click so generation uses the current pilot data.
            pilotList = getPilotList();

            // Trials keyed by score; SortedList keeps the lowest first, and a trial whose score
            // equals an earlier one is not added, so ties keep the earliest.
            SortedList<int, List<InMemoryRound>> bestOfNBallots = new SortedList<int, List<InMemoryRound>>();


            // Read once; each trial starts from a fresh copy so pairings added by one trial don't
            // affect the next.
            Dictionary<MatchUp, int> backupMatchUpDict = getExistingMatchups();
       
 
            // The same setting also caps retry attempts per round in
            // DoDistributedRandomAssignmentLogic. It must be at least 1, or First below throws on
            // an empty list.
            int loopLimit = Properties.Settings.Default.DistributedGroupMaxIterations;

            for(int i=0; i < loopLimit; ++i)
            {
                roundList = new List<InMemoryRound>();

                // Add in existing matchups
                matchUpDict = new Dictionary<MatchUp, int>(new MatchUpCompare());
                foreach (var kvp in backupMatchUpDict)
                {
                    matchUpDict.Add(kvp.Key, kvp.Value);
                }

                DoDistributedRandomAssignmentLogic();


                int pairingWeight = weighMatches(false);
                int conflictCount = roundListConflictCount(roundList);
                // One clash outweighs typical pairing totals: pairing weight 40 with conflict
                // count 2 scores 20040, so a clash-free trial scoring 500 wins.
                int matchUpWeight = pairingWeight + (10000 * conflictCount);

                if (!bestOfNBallots.Keys.Contains(matchUpWeight))
                {
                    bestOfNBallots.Add(matchUpWeight, roundList);
                }
            }
    
            roundList = bestOfNBallots.First().Value;

            // Save rounds, groups, and flights
            foreach (InMemoryRound imr in roundList)
            {
                roundTableAdapter.Insert(imr.roundNumber, Settings.Default.DefaultTaskMinutes, 0, "Ready");

                foreach (InMemoryFlightGroup imfg in imr.groupList)
                {
                    int flightOrder = 1;
                    foreach (InMemoryPilot imp in imfg.pilots)
                    {
                        flightTableAdapter.InsertFlight(imp.pilotID, imr.roundNumber, imfg.groupCode, flightOrder, "Ready");
                        flightOrder++;
                    }
                }
            }

            Cursor.Current = Cursors.Default;

            // roundListConflictCount counts each clashing pair from both sides, so halving gives
            // pairs: two pilots on one channel in a group count 2 and are reported as 1.
            int numConflicts = roundListConflictCount(roundList) / 2;
            if (numConflicts > 0)
                MessageBox.Show(string.Format("Attention! Generated groups contain {0} frequency conflicts. Manually create a new group to resolve the error.", numConflicts), String.Format("{0} Frequency conflicts exist!", numConflicts), MessageBoxButtons.OK, MessageBoxIcon.Error);


            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }


        /// <summary>
        /// Builds each round by first placing pilots who share a non-2.4G channel, spread across
        /// groups, then filling the open slots at random with pickAPilot. matchUpDict is not
        /// updated here.
        /// </summary>
        private void DoRandomAssignmentLogic()
        {
            // Covers startingRoundNumber up to that plus the chosen count, exclusive: starting at
            // 5 with 3 rounds gives rounds 5, 6 and 7.
            for (int roundNumber = startingRoundNumber; roundNumber < (startingRoundNumber + numberOfRoundsUpDown.Value); roundNumber++)
            {
                List<InMemoryPilot> availablePilots = new List<InMemoryPilot>(pilotList);

                int groupIndex;

                InMemoryRound currentRound = new InMemoryRound(roundNumber);
                roundList.Add(currentRound);

                // Ceiling of pilots over group size: 10 pilots with size 4 give 2, plus 1 for the
                // remainder, so 3 groups.
                int numberOfGroups = pilotList.Count() / maxGroupSize;
                if ((pilotList.Count() % maxGroupSize) > 0)
                    numberOfGroups++;

                String groupChar = startingGroup;
                for (groupIndex = 0; groupIndex < numberOfGroups; ++groupIndex)
                {
                    currentRound.addGroup(groupChar);

                    // The next code is the character after the first character of the previous
                    // one, so A gives A, B, C.
                    groupChar = ((char)(groupChar[0] + 1)).ToString();
                }

                // Slots are dealt round-robin, so sizes differ by at most one: 10 pilots in 3
                // groups need 4, 3 and 3.
                for (int i = 0; i < pilotList.Count(); ++i)
                {
                    groupIndex = i % numberOfGroups;
                    currentRound.groupList[groupIndex].numberPilotsNeeded++;
                }


                //
                // Identify all available pilots by unique channel
                //
                var channelDict = new Dictionary<String, List<InMemoryPilot>>();

                foreach (InMemoryPilot ip in availablePilots)
                {
                    List<InMemoryPilot> storedChannelList;

                    if (channelDict.TryGetValue(ip.channel, out storedChannelList))
                    {
                        storedChannelList.Add(ip);
                    }
                    else
                    {
                        storedChannelList = new List<InMemoryPilot>();
                        storedChannelList.Add(ip);
                        channelDict.Add(ip.channel, storedChannelList);
                    }
                }

                //
                // Assign conflicting channels first
                //

                var filteredChannelDict = new Dictionary<String, List<InMemoryPilot>>();

                foreach (var kvp in channelDict)
                {
                    String channel = kvp.Key;
                    List<InMemoryPilot> pilotsForChannel = kvp.Value;

                    // Only channels shared by two or more pilots need spreading; 2.4G is exempt
                    // from clashes throughout this form.
                    if (pilotsForChannel.Count() > 1 && channel != "2.4G")
                    {
                        filteredChannelDict.Add(channel, pilotsForChannel);
                    }
                }

                while (filteredChannelDict.Count > 0)
                {
                    // Channels are handled in random order, so no one channel always gets the
                    // first open groups.
                    int randomChannelIndex = random.Next(filteredChannelDict.Count);
                    String currentChannel = filteredChannelDict.Keys.ElementAt(randomChannelIndex);
                    List<InMemoryPilot> conflictingPilots = filteredChannelDict.Values.ElementAt(randomChannelIndex);

                    int numConflictingPilots = conflictingPilots.Count;
                    int targetGroupIndex = getFirstAvailableGroupIndex(currentRound);
                    // Spacing between one channel's pilots: 4 groups, first open index 0 and 2
                    // pilots give (4-0+1)/2 = 2, aiming at groups 0 and 2.
                    int groupStep = (currentRound.groupList.Count - targetGroupIndex + 1) / numConflictingPilots;

                    try
                    {
                        while (conflictingPilots.Count > 0)
                        {
                            InMemoryPilot randomConflictingPilot = conflictingPilots.ElementAt(random.Next(conflictingPilots.Count));

                            // Skips forward past full groups. If none remain, the index reaches
                            // the group count, the list access throws and the catch reports the
                            // channel; pilots already placed stay placed and the rest remain in
                            // availablePilots.
                            targetGroupIndex = getNextAvailableGroup(currentRound, targetGroupIndex);
                            // Decrementing here means the fill loop below only adds pilots to
                            // slots still open.
                            currentRound.groupList[targetGroupIndex].numberPilotsNeeded--;


                            currentRound.groupList[targetGroupIndex].pilots.Add(randomConflictingPilot);
                            conflictingPilots.Remove(randomConflictingPilot);
                            availablePilots.Remove(randomConflictingPilot);

                            targetGroupIndex += groupStep;
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Unable to resolve channel conflicts for channel " + currentChannel + " in round " + currentRound.roundNumber.ToString() + ". Conflict must be manually resolved.", "Group assignment error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Removing the handled channel is what ends the outer loop, whether or not its
                    // placement succeeded.
                    filteredChannelDict.Remove(currentChannel);
                }

                //
                // Assign remaining pilots
                //
                for (groupIndex = 0; groupIndex < numberOfGroups; ++groupIndex)
                {
                    // numberPilotsNeeded now counts only the slots left after channel placement.
                    for (int i = 0; i < currentRound.groupList[groupIndex].numberPilotsNeeded; ++i)
                    {
                        InMemoryPilot targetPilot = pickAPilot(currentRound, groupIndex, availablePilots);
                        currentRound.groupList[groupIndex].pilots.Add(targetPilot);
                    }
                }
            }
        }

        /// <summary>
        /// Groups the pairings in matchUpDict by count and sums count squared per pairing: three
        /// pairings seen once and one seen twice give 3*1 + 1*4 = 7.
        /// </summary>
        private int weighMatches(bool bSelected)
        {
            int matchUpWeight = 0;

            SortedDictionary<int, int> matchUpHistogram = new SortedDictionary<int, int>();

            foreach (var kvp in matchUpDict)
            {
                int i;
                if (matchUpHistogram.TryGetValue(kvp.Value, out i))
                {
                    matchUpHistogram[kvp.Value] = ++i;
                }
                else
                {
                    matchUpHistogram[kvp.Value] = 1;
                }
            }
            // Each pairing costs the square of its count, so the trial with fewer repeat pairings wins.
            foreach (var bucket in matchUpHistogram)
                matchUpWeight += bucket.Value * bucket.Key * bucket.Key;

            return matchUpWeight;
        }

        /// <summary>
        /// Builds each round group by group, taking at each slot the pilot with the lowest weight
        /// against those already in the group, and records every new pairing in matchUpDict. A
        /// round that contains any same-channel clash is discarded and rebuilt, up to
        /// DistributedGroupMaxIterations attempts; the last attempt is kept even if it still
        /// clashes.
        /// </summary>
        private void DoDistributedRandomAssignmentLogic()
        {
            for (int roundNumber = startingRoundNumber; roundNumber < (startingRoundNumber + numberOfRoundsUpDown.Value); roundNumber++)
            {
                int attempts = 0;
                // The pairings before this round, so that a discarded attempt's pairings are not counted
                Dictionary<MatchUp, int> matchUpsBeforeRound = new Dictionary<MatchUp, int>(matchUpDict, new MatchUpCompare());

                do
                {
                    if (attempts > 0)
                    {
                        // Remove the last team that didn't generate the right pairings
                        roundList.Remove(roundList.Last());
                        matchUpDict = new Dictionary<MatchUp, int>(matchUpsBeforeRound, new MatchUpCompare());
                    }

                    attempts++;

                    List<InMemoryPilot> availablePilots = new List<InMemoryPilot>(pilotList);

                    int groupIndex;

                    InMemoryRound currentRound = new InMemoryRound(roundNumber);
                    // Added before picking so pilotInLastGroupOfPriorRound can find this round's
                    // position and look at the one before it.
                    roundList.Add(currentRound);

                    int numberOfGroups = pilotList.Count() / maxGroupSize;
                    if ((pilotList.Count() % maxGroupSize) > 0)
                        numberOfGroups++;

                    String groupChar = startingGroup;
                    for (groupIndex = 0; groupIndex < numberOfGroups; ++groupIndex)
                    {
                        currentRound.addGroup(groupChar);

                        groupChar = ((char)(groupChar[0] + 1)).ToString();
                    }

                    for (int i = 0; i < pilotList.Count(); ++i)
                    {
                        groupIndex = i % numberOfGroups;
                        currentRound.groupList[groupIndex].numberPilotsNeeded++;
                    }

                    // numberPilotsNeeded is not decremented in this path, so each group receives
                    // exactly that many picks.
                    for (groupIndex = 0; groupIndex < numberOfGroups; ++groupIndex)
                    {
                        for (int i = 0; i < currentRound.groupList[groupIndex].numberPilotsNeeded; ++i)
                        {
                            InMemoryPilot targetPilot = pickAWeightedPilot(currentRound, groupIndex, availablePilots);
                            // Both directions are recorded against every pilot already in the
                            // group, so a full group of n pilots adds n*(n-1) ordered entries.
                            foreach (InMemoryPilot groupedPilot in currentRound.groupList[groupIndex].pilots)
                            {
                                addMatchUp(targetPilot.pilotID, groupedPilot.pilotID);
                                addMatchUp(groupedPilot.pilotID, targetPilot.pilotID);
                            }

                            
                            currentRound.groupList[groupIndex].pilots.Add(targetPilot);
                        }
                    }

                    roundConflictCount(roundList.Last());
                }
                while ((roundConflictCount(roundList.Last()) > 0 && attempts < Properties.Settings.Default.DistributedGroupMaxIterations));
            }
        }

        /// <summary>
        /// Counts ordered pairs of distinct pilots on the same non-2.4G channel, so one clashing
        /// pair counts 2 and three pilots on one channel count 6.
        /// </summary>
        private int groupConflictCount(InMemoryFlightGroup group)
        {
            int conflictCount = 0;

            foreach (InMemoryPilot pilot in group.pilots)
            {
                foreach (InMemoryPilot opponent in group.pilots)
                {
                    if (pilot.pilotID != opponent.pilotID && pilot.channel != "2.4G" && pilot.channel == opponent.channel)
                        conflictCount++;
                }
            }

            return conflictCount;
        }

        private int roundConflictCount(InMemoryRound round)
        {
            int conflictCount = 0;

            foreach (InMemoryFlightGroup group in round.groupList)
            {
                conflictCount += groupConflictCount(group);
            }

            return conflictCount;
        }


        private int roundListConflictCount(List<InMemoryRound> roundList)
        {
            int conflictCount = 0;

            foreach (InMemoryRound round in roundList)
            {
                conflictCount += roundConflictCount(round);
            }

            return conflictCount;
        }

        /// <summary>
        /// Raises the count for one ordered pairing, starting it at 1 when it is new.
        /// </summary>
        private void addMatchUp(int pilotId, int opponentId)
        {
            MatchUp newMatchup = new MatchUp();
            newMatchup.Pilot = pilotId;
            newMatchup.Opponent = opponentId;

            int i;
            if (matchUpDict.TryGetValue(newMatchup, out i))
            {
                matchUpDict[newMatchup] = ++i;
            }
            else
            {
                i = 1;
                matchUpDict.Add(newMatchup, i);
            }
        }

        /// <summary>
        /// Returns the first group with open slots, or the group count when all groups are full.
        /// </summary>
        private int getFirstAvailableGroupIndex(InMemoryRound currentRound)
        {
            int targetIndex = 0;

            for (targetIndex = 0; targetIndex < currentRound.groupList.Count; targetIndex++)
            {
                if (currentRound.groupList[targetIndex].numberPilotsNeeded > 0)
                    break;
            }

            return targetIndex;
        }


        /// <summary>
        /// Like getFirstAvailableGroupIndex but starts at targetIndex; the result equals the group
        /// count when no group at or after it has room.
        /// </summary>
        private int getNextAvailableGroup(InMemoryRound currentRound, int targetIndex)
        {
            for (; currentRound.groupList.Count > targetIndex; targetIndex++)
            {
                if (currentRound.groupList[targetIndex].numberPilotsNeeded > 0)
                    break;
            }

            return targetIndex;
        }


        /// <summary>
        /// Draws a random pilot and removes it from availablePilots. For the first group with the
        /// option checked, pilots who flew in the prior round's last group are set aside and the
        /// draw repeats; if only such pilots remain, one of them is taken. Set-aside pilots go back
        /// into the pool afterwards. availablePilots must not be empty on entry.
        /// </summary>
        private InMemoryPilot pickAPilot(InMemoryRound currentRound, int groupIndex, List<InMemoryPilot> availablePilots)
        {
            InMemoryPilot selectedPilot = null;

            List<InMemoryPilot> to_be_last = new List<InMemoryPilot>();

            do
            {
                selectedPilot = availablePilots[random.Next(availablePilots.Count)];

                // group index == 0 means first group. 
                // If first to fly this round flew last in prior round, put them back in the pool and try again

                if (groupIndex == 0 && avoidLastToFirstCheckBox.Checked && pilotInLastGroupOfPriorRound(currentRound, selectedPilot))
                {
                    availablePilots.Remove(selectedPilot);
                    to_be_last.Add(selectedPilot);    
                    selectedPilot = null;
                    continue;
                }

            } while (selectedPilot == null && availablePilots.Count > 0);

            if (selectedPilot == null)
            {
                selectedPilot = to_be_last[random.Next(to_be_last.Count)];
                to_be_last.Remove(selectedPilot);
            }
            else
            {
                availablePilots.Remove(selectedPilot);
            }

            foreach (InMemoryPilot ip in to_be_last)
            {
                availablePilots.Add(ip);
            }

            return selectedPilot;
        }

        /// <summary>
        /// Scores every available pilot and returns one chosen at random among the lowest scores,
        /// removing it from the pool. The score adds 2 when the pilot would open the first group
        /// after flying last in the prior round, plus weighOpponent against each pilot already in
        /// the group. availablePilots must not be empty, or First throws.
        /// </summary>
        private InMemoryPilot pickAWeightedPilot(InMemoryRound currentRound, int groupIndex, List<InMemoryPilot> availablePilots)
        {
            InMemoryPilot selectedPilot = null;

            var optionCandidates = new SortedDictionary<double, List<InMemoryPilot>>();

            foreach (var availablePilot in availablePilots)
            {
                double matchUpWeight = 0;

                if (groupIndex == 0 && avoidLastToFirstCheckBox.Checked && currentRound.groupList[groupIndex].pilots.Count() == 0 && pilotInLastGroupOfPriorRound(currentRound, availablePilot))
                {
                    matchUpWeight = matchUpWeight + 2;
                }

                foreach (var alreadySelectedPilot in currentRound.groupList[groupIndex].pilots)
                {
                    matchUpWeight = matchUpWeight + weighOpponent(alreadySelectedPilot, availablePilot, currentRound, groupIndex);                 
                }

                List<InMemoryPilot> pilotsForCandidateMatchWeight;

                if (optionCandidates.TryGetValue(matchUpWeight, out pilotsForCandidateMatchWeight))
                {
                    pilotsForCandidateMatchWeight.Add(availablePilot);
                }
                else
                {
                    pilotsForCandidateMatchWeight = new List<InMemoryPilot>();
                    pilotsForCandidateMatchWeight.Add(availablePilot);
                    optionCandidates[matchUpWeight] = pilotsForCandidateMatchWeight;
                }
            }

            //
            // At this point we know the weight that this candidate adds to the tournament
            // So, take the lowest score and randomize from there
            //
            var lowestWeight = optionCandidates.First().Key;
            optionCandidates.TryGetValue(lowestWeight, out var bestCandidates);

            selectedPilot = bestCandidates[random.Next(bestCandidates.Count)];
            availablePilots.Remove(selectedPilot);

            return selectedPilot;
        }

        /// <summary>
        /// Cost of putting opponent in a group that holds pilot: 1 for a first-group opponent who
        /// flew last in the prior round, the repeat-pairing term and 10000 for a shared non-2.4G
        /// channel. Two earlier pairings on a shared channel outside the first group cost 200 +
        /// 10000 = 10200.
        /// </summary>
        private double weighOpponent(InMemoryPilot pilot, InMemoryPilot opponent, InMemoryRound currentRound, int groupIndex)
        {
            double weight = 0;

            // If previous round was last to start, raise the weight of being first again this round
            if(groupIndex == 0 && avoidLastToFirstCheckBox.Checked && pilotInLastGroupOfPriorRound(currentRound, opponent))
            {
                weight++;
            }

            // Get the count of times the two have scheduled to fly against each other
            MatchUp newMatchup = new MatchUp();
            newMatchup.Pilot = pilot.pilotID;
            newMatchup.Opponent = opponent.pilotID;

            int matchUpCount = 0;
            if (matchUpDict.TryGetValue(newMatchup, out matchUpCount))
            {
                // Repeat pairings grow steeply: count 1 adds 10, count 2 adds 200, count 3 adds
                // 3000. A double holds this for any count, where an int wraps from count 9 on.
                weight += matchUpCount * Math.Pow(10 , matchUpCount);
            }


            // If this pilot can't fly on the same channel, raise weight substantially
            if (pilot.channel == opponent.channel && pilot.channel != "2.4G")
            {
                weight += 10_000;
            }


            return weight;
        }




        /// <summary>
        /// True when the pilot is in the last group of the round just before currentRound in
        /// roundList. The first generated round, or a round not in the list, returns false, because
        /// stored rounds are not in roundList.
        /// </summary>
        private bool pilotInLastGroupOfPriorRound(InMemoryRound currentRound, InMemoryPilot selectedPilot)
        {
            bool inLastGroup = false;

            int roundIndex = roundList.IndexOf(currentRound);

            if (roundIndex > 0)
            {
                InMemoryRound priorRound = roundList[roundIndex - 1];

                if (priorRound.groupList[priorRound.groupList.Count - 1].pilots.IndexOf(selectedPilot) > -1)
                    inLastGroup = true;
            }

            return inLastGroup;
        }


        /// <summary>
        /// Reads pilots, skipping those flagged as dropped; a database null channel becomes an
        /// empty string.
        /// </summary>
        private List<InMemoryPilot> getPilotList()
        {
            List<InMemoryPilot> retList = new List<InMemoryPilot>();

            foreach (DataRow dr in pilotTableAdapter.GetData().Rows)
            {
                if ((bool)dr["StatusDropped"])
                    continue;

                int pilotId = (int)dr["PilotID"];
                string shortName = (string)dr["ShortName"];

                object ch = dr["Channel"];

                string channel = "";
                if(!ch.Equals(DBNull.Value))
                {
                    channel = (string)ch;
                }

                retList.Add(new InMemoryPilot(pilotId, shortName, channel));
            }

            return retList;
        }

        /// <summary>
        /// Restores the saved options; assigning them raises the change handlers, which save the
        /// same values back. If any pilot lacks a channel, an error is shown and the form closes.
        /// </summary>
        private void GenerateMomGroupsForm_Load(object sender, EventArgs e)
        {
            numberOfRoundsUpDown.Value = Properties.Settings.Default.GenerateGroupNumberOfRounds;
            avoidLastToFirstCheckBox.Checked = Properties.Settings.Default.GenerateGroupAvoidLastToFirst;

            int countMissing = countMissingChannels();
            if (countMissing > 0)
            {
                MessageBox.Show(countMissing.ToString() + " Pilot(s) are missing channel assignments.  Correct and retry.", "Unable to generate groups", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }

        }

        /// <summary>
        /// Counts pilots whose channel is empty or whitespace; getPilotList turns a database null
        /// into an empty string, so those pilots count here.
        /// </summary>
        private int countMissingChannels()
        {
            int retCount = 0;

            foreach (InMemoryPilot imp in getPilotList())
            {
                if(imp.channel == null)
                {
                    retCount++;
                }
                else if (imp.channel.Trim().Length == 0)
                {
                    retCount++;
                }
            }

            return retCount;
        }

        /// <summary>
        /// Only the minute is stored as the default task length; the seconds shown in the picker
        /// are not kept.
        /// </summary>
        private void roundTaskPicker_ValueChanged(object sender, EventArgs e)
        {
            int hour = roundTaskPicker.Value.Hour;
            int minute = roundTaskPicker.Value.Minute;
            int second = roundTaskPicker.Value.Second;

            Properties.Settings.Default.DefaultTaskMinutes = minute;
            Properties.Settings.Default.Save();

        }

        private void numberOfRoundsUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Saved on every change, so the count is restored the next time the form loads.
            Properties.Settings.Default.GenerateGroupNumberOfRounds = (int)numberOfRoundsUpDown.Value;
            Properties.Settings.Default.Save();
        }

        private void avoidLastToFirstCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Saved on every change and restored on load; pickAPilot, pickAWeightedPilot and
            // weighOpponent read the box directly.
            Properties.Settings.Default.GenerateGroupAvoidLastToFirst = avoidLastToFirstCheckBox.Checked;
            Properties.Settings.Default.Save();
        }
    }
}
