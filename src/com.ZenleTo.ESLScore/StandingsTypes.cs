using System;
using System.Collections.Generic;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Standings of a contest: the pilots by id and each round's flights, rounds in ascending order.
    /// </summary>
    class StandingsDetail
    {
        public Dictionary<int, StandingsPilot> pilotDictionary;
        public SortedDictionary<int, List<StandingsFlight>> roundDictionary;
    }

    class StandingsPilot
    {
        public int PilotId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Name { get; set; }
        public string Channel { get; set; }
        public string ShortFlightClass { get; set; }
        public bool StatusDropped { get; set; }
        public int FlightClass { get; set; }
        public double AvgContestScore { get; set; }
        public string AMANumber { get; set; }
    }

    /// <summary>
    /// One pilot's flight in one round, with the running totals and place as of that round.
    /// </summary>
    class StandingsFlight
    {
        public int PilotId { get; set; }
        public int RoundNumber { get; set; }
        public string GroupCode { get; set; }
        public int WinchNumber { get; set; }
        public int FlightMinutes { get; set; }
        public int FlightSeconds { get; set; }
        public double NormalizedFlightScore { get; set; }
        public int LandingScore { get; set; }
        public double NormalizedLandingScore { get; set; }
        public int RawCombinedScore { get; set; }
        public double NormalizedScore { get; set; }
        public bool IsDropped { get; set; }
        public double CumNormalizedScore { get; set; }
        public double CumRawScore { get; set; }
        public int Place { get; set; }
        public double Pct { get; set; }
        public double CumPointsBack { get; set; }
        public double LSFPoints { get; set; }
    }

    /// <summary>
    /// A row of the main form's standings grid.
    /// </summary>
    public class StandingsSummary
    {
        public string ShortName { get; set; }
        public string Channel { get; set; }
        public double SumOfNormalizedScore { get; set; }
        public string ShortFlightClass { get; set; }
        public int PilotID { get; set; }
        public bool StatusDropped { get; set; }
        public int FlightClass { get; set; }
        public double AvgContestScore { get; set; }
    }

    /// <summary>
    /// A row of the "ScoringDetail" data of the standings with round history report.
    /// </summary>
    public class ScoringDetail
    {
        public string ReportGroup { get; set; }
        public int AsOfRound { get; set; }
        public int RoundNumber { get; set; }
        public string GroupCode { get; set; }
        public string ShortName { get; set; }
        public string FlightClass { get; set; }
        public int WinchNumber { get; set; }
        public int FlightMinutes { get; set; }
        public int FlightSeconds { get; set; }
        public double NormalizedFlightScore { get; set; }
        public int LandingScore { get; set; }
        public double NormalizedLandingScore { get; set; }
        public double NormalizedScore { get; set; }
        public double CumNormalizedScore { get; set; }
        public bool IsDropped { get; set; }
        public int Place { get; set; }
        public int RawCombinedScore { get; set; }
        public double CumRawScore { get; set; }
        public double Pct { get; set; }
        public double LSFPoints { get; set; }
        public int PriorPlace { get; set; }
        public double CumPointsBack { get; set; }
    }

    /// <summary>
    /// Thrown when standings that must be final meet a flight that is not scored.
    /// </summary>
    class UnscoredException : Exception
    {
        public UnscoredException() : base("Unscored flights exist") { }
    }
}
