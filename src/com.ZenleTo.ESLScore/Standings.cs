/*
 * Builds contest standings from the pilot, round and flight tables reached through the contest's
 * connection. getStandingsDetail does the core work: it loads pilots and flights up to a round,
 * optionally narrows them to experts or non-experts, fills missing rounds with zero flights and
 * marks dropped flights. It then walks the rounds in ascending order to accumulate totals, places,
 * percentages and points, and sorts each round. getStandingsSummary reduces that result to the
 * last round's totals. getScoringDetails calls getStandingsDetail once per round and report group
 * and flattens the flights into ScoringDetail rows through addDetails. The same StandingsFlight
 * objects sit in both the flight list and the round dictionary, so flags set through one are seen
 * through the other.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using com.ZenleTo.ESLScore.ESLScoreDBTableAdapters;

namespace com.ZenleTo.ESLScore
{
    static class Standings
    {
        /// <summary>
        /// Returns pilots keyed by id and flights grouped by round, each flight carrying running
        /// totals, place, Pct, points back and LSFPoints as of its round. Filtering applies only
        /// when exactly one of includeExperts and includeNonExperts is true; with both true or both
        /// false every pilot and flight is kept. Throws UnscoredException when allowUnscoredFlights
        /// is false and any selected flight is unscored.
        /// </summary>
        public static StandingsDetail getStandingsDetail(Contest contest, bool allowUnscoredFlights, int asOfRound, bool includeExperts, bool includeNonExperts)
        {
            try
            {
                StandingsDetail standingsDetail = new StandingsDetail();
                standingsDetail.pilotDictionary = getPilotDictionary(contest);

                var flightQuery = getFlights(contest, asOfRound);
                if ((includeExperts) && (!includeNonExperts))
                {
                    // The flight filter is materialized with ToList before pilots are removed
                    // below, because its lookup needs every flight's pilot to still be in the
                    // dictionary.
                    flightQuery = (from f in flightQuery
                                   where standingsDetail.pilotDictionary[f.PilotID].FlightClass == (int)FlightClass.Expert
                                   select f).ToList();
                    // Keys are copied with ToList because removing entries from a Dictionary while
                    // enumerating its own key collection throws.
                    foreach (int pilotId in standingsDetail.pilotDictionary.Keys.ToList())
                    {
                        if (standingsDetail.pilotDictionary[pilotId].FlightClass != (int)FlightClass.Expert)
                        {
                            standingsDetail.pilotDictionary.Remove(pilotId);
                        }
                    }
                }
                if ((!includeExperts) && (includeNonExperts))
                {
                    flightQuery = (from f in flightQuery
                                   where standingsDetail.pilotDictionary[f.PilotID].FlightClass != (int)FlightClass.Expert
                                   select f).ToList();
                    foreach (int pilotId in standingsDetail.pilotDictionary.Keys.ToList())
                    {
                        if (standingsDetail.pilotDictionary[pilotId].FlightClass == (int)FlightClass.Expert)
                        {
                            standingsDetail.pilotDictionary.Remove(pilotId);
                        }
                    }
                }

                // The check runs after class filtering, so an unscored flight in the excluded
                // class does not raise the exception.
                if ((!allowUnscoredFlights) && (!allFlightsScored(flightQuery)))
                {
                    throw new UnscoredException();
                }

                // Copies each row into a StandingsFlight so later steps can set totals, places and
                // flags without touching the data table.
                var flightList = (from f in flightQuery
                                  select new StandingsFlight
                                  {
                                      PilotId = f.PilotID,
                                      RoundNumber = f.RoundNumber,
                                      GroupCode = f.GroupCode,
                                      WinchNumber = f.WinchNumber,
                                      FlightMinutes = f.FlightMinutes,
                                      FlightSeconds = f.FlightSeconds,
                                      NormalizedFlightScore = f.NormalizedFlightScore,
                                      LandingScore = f.LandingScore,
                                      NormalizedLandingScore = f.NormalizedLandingScore,
                                      RawCombinedScore = f.RawCombinedScore,
                                      NormalizedScore = f.NormalizedScore,
                                      IsDropped = standingsDetail.pilotDictionary[f.PilotID].StatusDropped
                                  }).ToList();
                // This must run before grouping so that every pilot has a flight in every round
                // from 1 to the highest round; the prior-round lookup and the drop marking below
                // both read those flights and throw if one is absent.
                zeroMissingRounds(flightList, standingsDetail.pilotDictionary);

                // A SortedDictionary keeps rounds ascending, so the cumulative pass below reaches
                // round N-1 before round N.
                standingsDetail.roundDictionary = new SortedDictionary<int, List<StandingsFlight>>();
                List<StandingsFlight> roundList = null;
                foreach (StandingsFlight flight in flightList)
                {
                    if (!standingsDetail.roundDictionary.TryGetValue(flight.RoundNumber, out roundList))
                    {
                        roundList = new List<StandingsFlight>();
                        standingsDetail.roundDictionary.Add(flight.RoundNumber, roundList);
                    }
                    roundList.Add(flight);
                }

                if (standingsDetail.roundDictionary.Keys.Count() > 0)
                {
                    // Drops are decided once, against the highest round included, so the same
                    // flights are left out of the totals of every round, earlier ones included.
                    markDroppedFlightsByRound(contest, flightList, standingsDetail.pilotDictionary, standingsDetail.roundDictionary.Keys.Last());
                }

                foreach (int roundNumber in standingsDetail.roundDictionary.Keys)
                {
                    List<StandingsFlight> priorFlightList = null;
                    // For the first round there is no key N-1, so priorFlightList stays null and
                    // the totals start from the flight's own score.
                    standingsDetail.roundDictionary.TryGetValue(roundNumber - 1, out priorFlightList);
                    List<StandingsFlight> curFlightList = null;
                    standingsDetail.roundDictionary.TryGetValue(roundNumber, out curFlightList);
                    foreach (StandingsFlight flight in curFlightList)
                    {
                        if (priorFlightList != null)
                        {
                            // First throws if the pilot has no flight in the previous round;
                            // zeroMissingRounds provides one when rounds are numbered contiguously
                            // from 1.
                            StandingsFlight priorFlight = (from f in priorFlightList
                                                           where f.PilotId == flight.PilotId
                                                           select f).First();
                            flight.CumNormalizedScore = priorFlight.CumNormalizedScore;
                            flight.CumRawScore = priorFlight.CumRawScore;
                        }
                        // A dropped flight still carries the prior totals forward but adds nothing
                        // to them. Example: scores 900, 700 and 1000 with round 2 dropped give
                        // totals of 900, 900 and 1900.
                        if (!flight.IsDropped)
                        {
                            flight.CumNormalizedScore += flight.NormalizedScore;
                            flight.CumRawScore += flight.RawCombinedScore;
                        }
                    }
                    // Counted after class filtering, so LSFPoints scale with the size of the
                    // selected group.
                    int numberOfPilots = standingsDetail.pilotDictionary.Count();
                    double maxCumulativeScore = 0;   //best cum score this round
                    if (curFlightList.Count() > 0)
                    {
                        maxCumulativeScore = curFlightList.Max(f => f.CumNormalizedScore);
                    }
                    foreach (StandingsFlight flight in curFlightList)
                    {
                        // Place is one plus the number of flights with a strictly higher total, so
                        // tied flights share a place and the next place is skipped: totals 2000,
                        // 1900, 1900 and 1800 give places 1, 2, 2 and 4.
                        flight.Place = (from f in curFlightList
                                        where f.CumNormalizedScore > flight.CumNormalizedScore
                                        select f).Count() + 1;
                        // When the best total is zero or below, Pct and CumPointsBack are set to
                        // zero instead of being divided by it.
                        if (maxCumulativeScore > 0)
                        {
                            // Example: a best total of 2000 and a total of 1900 give a Pct of 95
                            // and 100 points back.
                            flight.Pct = flight.CumNormalizedScore / maxCumulativeScore * 100;
                            flight.CumPointsBack = maxCumulativeScore - flight.CumNormalizedScore;
                        }
                        else
                        {
                            flight.Pct = 0;
                            flight.CumPointsBack = 0;
                        }

                        // Example: with 10 pilots, place 3 and a Pct of 95, LSFPoints is 95 * 8 =
                        // 760; last place gets its Pct times 1.
                        flight.LSFPoints = flight.Pct * (numberOfPilots - flight.Place + 1);
                    }
                    // Sorts in place; getStandingsSummary relies on this order when it reads the
                    // last round.
                    curFlightList.Sort(new StandingsFlightComparer(standingsDetail.pilotDictionary));

                }

                return standingsDetail;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sets IsDropped on each pilot's lowest-scoring flights, one for each configured drop
        /// round that is non-zero and not later than roundNumber. Example: FirstDropRound 4,
        /// SecondDropRound 8 and roundNumber 6 give one drop, so each pilot's single lowest
        /// NormalizedScore flight is marked.
        /// </summary>
        private static void markDroppedFlightsByRound(Contest contest, List<StandingsFlight> flightList, Dictionary<int, StandingsPilot> pilotDictionary, int roundNumber)
        {
            // All flags are cleared first, so the result depends only on the current scores and
            // roundNumber.
            foreach (StandingsFlight flight in flightList)
            {
                flight.IsDropped = false;
            }
            int numDroppedRounds = 0;
            if ((contest.FirstDropRound != 0) && (contest.FirstDropRound <= roundNumber))
            {
                numDroppedRounds++;
            }
            if ((contest.SecondDropRound != 0) && (contest.SecondDropRound <= roundNumber))
            {
                numDroppedRounds++;
            }
            if (numDroppedRounds > 0)
            {
                foreach (int pilotId in pilotDictionary.Keys)
                {
                    // Flights are ordered by NormalizedScore ascending; OrderBy is stable, so
                    // among equal scores the flight earlier in the list is the one dropped.
                    var pilotFlightQuery = from f in flightList.OrderBy(f1 => f1.NormalizedScore)
                                           where f.PilotId == pilotId
                                           select f;
                    List<StandingsFlight> pilotFlightList = pilotFlightQuery.ToList();
                    // The indexing needs each pilot to have at least numDroppedRounds flights;
                    // zeroMissingRounds supplies one per round up to the highest.
                    for (int i = 0; i < numDroppedRounds; i++)
                    {
                        pilotFlightList[i].IsDropped = true;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a zero-score flight for each pilot and each round from 1 to the highest round
        /// present in which that pilot has no flight. Example: with rounds 1 to 3 present and a
        /// pilot who flew only rounds 1 and 3, a zero flight for round 2 is appended. A pilot with
        /// no flights at all gets one for every round.
        /// </summary>
        private static void zeroMissingRounds(List<StandingsFlight> flightList, Dictionary<int, StandingsPilot> pilotDictionary)
        {
            // With no flights there is no highest round, and Max would throw on the empty list.
            if (flightList.Count() == 0)
            {
                return;
            }
            foreach (int pilotId in pilotDictionary.Keys)
            {
                // The maximum is evaluated again on each pass, but the added flights never exceed
                // it, so the bound stays the same.
                for (int round = 1; round <= flightList.Max(f => f.RoundNumber); round++)
                {
                    if (flightList.Where(f => ((f.PilotId == pilotId) && (f.RoundNumber == round))).Count() == 0)
                    {
                        StandingsFlight flight = new StandingsFlight();
                        flight.PilotId = pilotId;
                        flight.RoundNumber = round;
                        flight.GroupCode = "";
                        flight.FlightMinutes = 0;
                        flight.FlightSeconds = 0;
                        flight.LandingScore = 0;
                        flight.RawCombinedScore = 0;
                        flight.NormalizedScore = 0;
                        flight.IsDropped = false;
                        flightList.Add(flight);
                    }
                }
            }
        }
        /// <summary>
        /// Loads every pilot row except those whose FirstName is "Drone&gt;", keyed by PilotID,
        /// with Name formatted as the last name, a comma and the first name. Dictionary.Add throws
        /// on a duplicate PilotID.
        /// </summary>
        private static Dictionary<int, StandingsPilot> getPilotDictionary(Contest contest)
        {
            Dictionary<int, StandingsPilot> pilotDictionary = new Dictionary<int, StandingsPilot>();

            PilotTableAdapter pilotTableAdapter = new PilotTableAdapter();
            pilotTableAdapter.Connection = contest.getConnection();
            var pilotQuery = from p in pilotTableAdapter.GetData().AsEnumerable()
                             where p.FirstName != "Drone>"
                             select p;
            foreach (var pilot in pilotQuery)
            {
                StandingsPilot standingsPilot = new StandingsPilot();
                standingsPilot.PilotId = pilot.PilotID;
                standingsPilot.FirstName = pilot.FirstName;
                standingsPilot.LastName = pilot.LastName;
                standingsPilot.Name = pilot.LastName + ", " + pilot.FirstName;
                standingsPilot.Channel = pilot.Channel;
                standingsPilot.ShortFlightClass = FlightClassTranslator.ToShortString(pilot.FlightClass);
                standingsPilot.StatusDropped = pilot.StatusDropped;
                standingsPilot.FlightClass = pilot.FlightClass;
                standingsPilot.AvgContestScore = pilot.AvgContestScore;
                standingsPilot.AMANumber = pilot.AMANumber;

                pilotDictionary.Add(pilot.PilotID, standingsPilot);
            }

            return pilotDictionary;
        }
        /// <summary>
        /// Returns one row per pilot with that pilot's cumulative normalized score as of asOfRound,
        /// counting unscored flights and both classes.
        /// </summary>
        public static List<StandingsSummary> getStandingsSummary(Contest contest, int asOfRound)
        {
            StandingsDetail standingsDetail = Standings.getStandingsDetail(contest, true, asOfRound, true, true);
            // With no flights there are no rounds, so every pilot is listed with a zero total in
            // dictionary order, and AvgContestScore is left unset on these rows.
            if (standingsDetail.roundDictionary.Keys.Count() == 0)
            {
                var blankQuery = from f in standingsDetail.pilotDictionary
                                 select new StandingsSummary
                                 {
                                     ShortName = f.Value.Name,
                                     Channel = f.Value.Channel,
                                     SumOfNormalizedScore = 0,
                                     ShortFlightClass = f.Value.ShortFlightClass,
                                     PilotID = f.Value.PilotId,
                                     StatusDropped = f.Value.StatusDropped,
                                     FlightClass = f.Value.FlightClass
                                 };
                return blankQuery.ToList();
            }

            // Reads the last round because its flights hold the full cumulative totals; that list
            // is already sorted by StandingsFlightComparer, so the rows come out in standings
            // order.
            var query = from f in standingsDetail.roundDictionary[standingsDetail.roundDictionary.Keys.Last()]
                        select new StandingsSummary
                        {
                            ShortName = standingsDetail.pilotDictionary[f.PilotId].Name,
                            Channel = standingsDetail.pilotDictionary[f.PilotId].Channel,
                            SumOfNormalizedScore = f.CumNormalizedScore,
                            ShortFlightClass = standingsDetail.pilotDictionary[f.PilotId].ShortFlightClass,
                            PilotID = f.PilotId,
                            StatusDropped = standingsDetail.pilotDictionary[f.PilotId].StatusDropped,
                            FlightClass = standingsDetail.pilotDictionary[f.PilotId].FlightClass,
                            AvgContestScore = standingsDetail.pilotDictionary[f.PilotId].AvgContestScore
                        };
            return query.ToList();
        }

        /// <summary>
        /// Returns flights up to asOfRound, excluding the pilot whose last name is "&lt;Pilot" and
        /// whose first name is "Drone&gt;". The query is deferred over a data table loaded once
        /// here, so each enumeration by the caller runs the filter again over that same table.
        /// </summary>
        private static IEnumerable<ESLScoreDB.FlightRow> getFlights(Contest contest, int asOfRound)
        {
            // A negative asOfRound means the highest round number in the Round table. If that
            // cannot be read, for example because Max throws on an empty table, it falls back to
            // 0, which selects only rounds numbered 0 or below.
            if (asOfRound < 0)
            {
                var roundTableAdapter = new RoundTableAdapter() { Connection = contest.getConnection() };
                try
                {
                    asOfRound = roundTableAdapter.GetData().AsEnumerable().Max(f => f.RoundNumber);
                }
                catch
                {
                    asOfRound = 0;
                }
            }

            // The deferred query captures this local, which fixes the round it filters on.
            int immutableAsOfRound = asOfRound;


            var pilotTableAdapter = new PilotTableAdapter() { Connection = contest.getConnection() };
            // Stays -1 when no such pilot row exists, so the filter then compares each PilotID
            // against -1.
            int dronePilotId = -1;
            var droneQuery = from p in pilotTableAdapter.GetData().AsEnumerable()
                             where ((p.LastName == "<Pilot")
                             && (p.FirstName == "Drone>"))
                             select p.PilotID;
            if (droneQuery.Count() > 0)
            {
                dronePilotId = droneQuery.First();
            }

            var flightTableAdapter = new FlightTableAdapter() { Connection = contest.getConnection() };

            var flightQuery = from f in flightTableAdapter.GetData().AsEnumerable()
                              where ((f.RoundNumber <= immutableAsOfRound)
                              && (f.PilotID != dronePilotId))
                              select f;
            return flightQuery;
        }
        /// <summary>
        /// True only when no flight has a FlightIsScored value other than 1; an empty sequence
        /// counts as all scored.
        /// </summary>
        private static bool allFlightsScored(IEnumerable<ESLScoreDB.FlightRow> flights)
        {
            return (from f in flights where (f.FlightIsScored != 1) select f).Count() == 0;
        }

        /// <summary>
        /// Orders flights best first: higher CumNormalizedScore, then higher CumRawScore, then
        /// higher FlightClass value, then higher AvgContestScore looked up in the pilot dictionary;
        /// nulls go last.
        /// </summary>
        private class StandingsFlightComparer : IComparer<StandingsFlight>
        {
            private Dictionary<int, StandingsPilot> pilotDict;
            public StandingsFlightComparer(Dictionary<int, StandingsPilot> pilotDict)
            {
                this.pilotDict = pilotDict;
            }

            /// <summary>
            /// The parameters are named in swapped order, so returning 1 when x is larger places
            /// the first argument after the second, which gives the descending order. Example:
            /// totals of 1800 as the first argument and 1900 as the second return 1, which puts
            /// 1900 ahead.
            /// </summary>
            public int Compare(StandingsFlight y, StandingsFlight x)
            {
                int returnValue = 0;
                if (x == null)
                {
                    if (y == null)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    if (y == null)
                    {
                        return 1;
                    }
                    else //neither x or y are null, sort by cumnormscore, cumrawscore, flight class, averagescore
                    {
                        if (x.CumNormalizedScore > y.CumNormalizedScore)
                        {
                            return 1;
                        }
                        else if (x.CumNormalizedScore < y.CumNormalizedScore)
                        {
                            return -1;
                        }
                        else
                        {
                            if (x.CumRawScore > y.CumRawScore)
                            {
                                return 1;
                            }
                            else if (x.CumRawScore < y.CumRawScore)
                            {
                                return -1;
                            }
                            else
                            {
                                if (pilotDict[x.PilotId].FlightClass > pilotDict[y.PilotId].FlightClass)
                                {
                                    return 1;
                                }
                                else if (pilotDict[x.PilotId].FlightClass < pilotDict[y.PilotId].FlightClass)
                                {
                                    return -1;
                                }
                                else
                                {
                                    if (pilotDict[x.PilotId].AvgContestScore > pilotDict[y.PilotId].AvgContestScore)
                                    {
                                        return 1;
                                    }
                                    else if (pilotDict[x.PilotId].AvgContestScore < pilotDict[y.PilotId].AvgContestScore)
                                    {
                                        return -1;
                                    }
                                    else
                                    {
                                        // Full ties return 0; List.Sort is not stable, so tied
                                        // flights may appear in either order.
                                        return returnValue;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds report rows for each round from 1 (when includePrior is set) or for asOfRound
        /// alone, up to asOfRound, recomputing standings from scratch for each round and each
        /// requested group. Example: includePrior, an asOfRound of 3 and both group flags give nine
        /// getStandingsDetail calls. Unscored flights are not allowed here, so an UnscoredException
        /// from any call ends the whole report.
        /// </summary>
        public static List<ScoringDetail> getScoringDetails(Contest contest, int asOfRound, int maxRounds, bool combinedGroups, bool separateGroups, bool includePrior)
        {

            List<ScoringDetail> scoringDetails = new List<ScoringDetail>();
            StandingsDetail standingsDetail;
            for (int round = (includePrior ? 1 : asOfRound); round <= asOfRound; round++)
            {
                if (combinedGroups)
                {
                    standingsDetail = getStandingsDetail(contest, false, round, true, true);
                    addDetails(scoringDetails, standingsDetail, "Combined", round, maxRounds);
                }
                if (separateGroups)
                {
                    // The "Experts" rows use only expert pilots; the "Sportsman" rows use pilots
                    // of every other class.
                    standingsDetail = getStandingsDetail(contest, false, round, true, false);
                    addDetails(scoringDetails, standingsDetail, "Experts", round, maxRounds);
                    standingsDetail = getStandingsDetail(contest, false, round, false, true);
                    addDetails(scoringDetails, standingsDetail, "Sportsman", round, maxRounds);
                }
            }
            return scoringDetails;
        }

        /// <summary>
        /// Appends one ScoringDetail per flight, keeping only the latest maxRounds rounds, with
        /// PriorPlace taken from the pilot's place in the preceding kept round.
        /// </summary>
        private static void addDetails(List<ScoringDetail> scoringDetails, StandingsDetail standingsDetail, string reportGroup, int asOfRound, int maxRounds)
        {

            Dictionary<int, int> priorPlaceDictionary = new Dictionary<int, int>();
            // Removes the lowest round keys until at most maxRounds remain; a negative maxRounds
            // counts as 0 and removes them all. Example: rounds 1 to 5 with a maxRounds of 2 keep
            // rounds 4 and 5.
            while (standingsDetail.roundDictionary.Keys.Count() > Math.Max(maxRounds, 0))
            {
                standingsDetail.roundDictionary.Remove(standingsDetail.roundDictionary.Keys.First());
            }
            foreach (int roundKey in standingsDetail.roundDictionary.Keys)
            {
                foreach (StandingsFlight flight in standingsDetail.roundDictionary[roundKey])
                {
                    ScoringDetail sd = new ScoringDetail();
                    sd.ReportGroup = reportGroup;
                    sd.AsOfRound = asOfRound;
                    sd.RoundNumber = flight.RoundNumber;
                    sd.GroupCode = flight.GroupCode;
                    sd.ShortName = standingsDetail.pilotDictionary[flight.PilotId].LastName + ", " + standingsDetail.pilotDictionary[flight.PilotId].FirstName;
                    sd.FlightClass = FlightClassTranslator.ToShortString(standingsDetail.pilotDictionary[flight.PilotId].FlightClass);
                    sd.WinchNumber = flight.WinchNumber;
                    sd.FlightMinutes = flight.FlightMinutes;
                    sd.FlightSeconds = flight.FlightSeconds;
                    sd.NormalizedFlightScore = flight.NormalizedFlightScore;
                    sd.LandingScore = flight.LandingScore;
                    sd.NormalizedLandingScore = flight.NormalizedLandingScore;
                    sd.NormalizedScore = flight.NormalizedScore;
                    sd.CumNormalizedScore = flight.CumNormalizedScore;
                    sd.IsDropped = flight.IsDropped;
                    sd.Place = flight.Place;
                    sd.RawCombinedScore = flight.RawCombinedScore;
                    sd.CumRawScore = flight.CumRawScore;
                    sd.Pct = flight.Pct;
                    sd.LSFPoints = flight.LSFPoints;
                    // The place dictionary is local to this call, so each report group's earliest
                    // kept round always reports a PriorPlace of 0.
                    if (!priorPlaceDictionary.ContainsKey(flight.PilotId))
                    {

                        sd.PriorPlace = 0;
                    }
                    else
                    {
                        sd.PriorPlace = priorPlaceDictionary[flight.PilotId];
                    }
                    // Updated after it is read, so this pilot's row for the next round sees this
                    // round's place.
                    priorPlaceDictionary[flight.PilotId] = sd.Place;
                    sd.CumPointsBack = flight.CumPointsBack;
                    scoringDetails.Add(sd);
                }
            }
        }
    }
}
