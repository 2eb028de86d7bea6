/*
 * Builds the rows for a group assignment report: the group, winch and status each pilot has in a
 * starting round and, optionally, in later rounds not yet scored. Rows come from joining the
 * flight, round and pilot tables through the form's table adapters. They are then filtered by
 * pilot and status, sorted by pilot name then round, and numbered per pilot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.ZenleTo.ESLScore
	{
	public class GroupAssignmentReportData
		{
		public int RoundNumber { get; set; }
		public string Task { get; set; }
		public string GroupCode { get; set; }
		public int PilotId { get; set; }
		public string ShortName { get; set; }
		public int PilotSortId { get; set; }
		public int WinchNumber { get; set; }
		public string FlightStatus { get; set; }

		/// <summary>
		/// Later rounds are added only if none of their flights has FlightIsScored equal to 1; the
		/// starting round is included whether or not it is scored. Flights whose status is Unlocked
		/// are never reported.
		/// </summary>
		public static List<GroupAssignmentReportData> GetAssignmentData(ESLScoreForm parent, int startingRound, bool includeLaterRounds, bool previewMode, int selectedPilotId)
			{
			List<GroupAssignmentReportData> results = new List<GroupAssignmentReportData>();

			// get a list of round numbers to do
			List<int> roundNumbersToDo = new List<int>();
			roundNumbersToDo.Add(startingRound);
			if (includeLaterRounds)
				{
				foreach(int possibleRoundNumber in (from ESLScoreDB.RoundRow r in parent.roundTableAdapter.GetData()
																						where r.RoundNumber > startingRound
																						select r.RoundNumber).ToList())
					{
					if ((from ESLScoreDB.FlightRow r in parent.flightTableAdapter.GetData()
							 where r.RoundNumber == possibleRoundNumber && r.FlightIsScored == 1
							 select r.FlightIsScored).ToList().Count == 0)
						roundNumbersToDo.Add(possibleRoundNumber);
					}
				}

			// consider all true assignments for each round being done
			foreach (int roundNumber in roundNumbersToDo)
				results.AddRange((from flight in parent.flightTableAdapter.GetData()
													join round in parent.roundTableAdapter.GetData() on flight.RoundNumber equals round.RoundNumber
													join pilot in parent.pilotTableAdapter.GetData() on flight.PilotID equals pilot.PilotID
													where round.RoundNumber == flight.RoundNumber && round.RoundNumber == roundNumber && flight.FlightStatus != "Unlocked"
													select new GroupAssignmentReportData() 
														{ 
														RoundNumber = round.RoundNumber,
														Task = string.Format("{0}:{1:00}", round.TaskMinutes, round.TaskSeconds),
														GroupCode = flight.GroupCode,
														ShortName = pilot.LastName + ", " + pilot.FirstName,
														PilotId = pilot.PilotID,
														PilotSortId = 0, 
														WinchNumber = flight.WinchNumber,
														FlightStatus = flight.FlightStatus
														}).ToList());

			// A selectedPilotId of 0 or less keeps every pilot.
			if (selectedPilotId > 0)
				results = (from gard in results
									 where gard.PilotId == selectedPilotId
									 select gard).ToList();

			// sort the final results the right way, and number the pilots for us when getting data for the report (so flights will be sorted by name)
			results = (from r in results orderby r.ShortName, r.RoundNumber select r).ToList();

			// Numbers pilots in name order: rows Adams r1, Adams r2 and Baker r1 get PilotSortId
			// 1, 1 and 2. Pilots with the same last and first name share a number.
			int sortId = 0;
			string shortName = "";
			foreach (GroupAssignmentReportData gard in results)
				{
				if (!shortName.Equals(gard.ShortName))
					{
					shortName = gard.ShortName;
					sortId++;
					}
				gard.PilotSortId = sortId;
				}

			// Preview mode keeps only Locked flights. It runs after numbering, so pilots dropped
			// here still used up a number and the remaining ids can have gaps.
			if (previewMode)
				results = (from r in results where r.FlightStatus == "Locked" select r).ToList();

			return results;
			}
		}
	}
