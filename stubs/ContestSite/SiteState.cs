// Part of the stand-in contest web server (Program.cs): the site's own data, saved with
// DataContractSerializer when the server runs with --state FILE.
using System;
using System.Collections.Generic;
using ZenleTo.Modules.ESLScoreInstance;

namespace ContestSite
{
    public class SiteState
    {
        // logins of the ContestAPI; while there is none, every login succeeds
        public List<SiteUser> Users = new List<SiteUser>();
        // pilots registered on the site, and contests with the pilots entered in them
        public List<SitePilot> Pilots = new List<SitePilot>();
        public List<SiteContest> Contests = new List<SiteContest>();
        // what the program uploads, per ESLScore instance
        public List<SiteInstance> Instances = new List<SiteInstance>();
        public int NextContestId = 1;
        public int NextInstanceId = 1;
        public int NextFlightAuditId = 1;
    }

    public class SiteUser
    {
        public string Login;
        public string Password;
    }

    public class SitePilot
    {
        public string AMANumber;
        public string FirstName;
        public string LastName;
        public string FlightClass;
        public string Channel;
    }

    public class SiteContest
    {
        public int ContestId;
        public int ModuleId;
        public string Name;
        public string Location;
        public string ClubName;
        public string CDName;
        public DateTime StartDate;
        public DateTime EndDate;
        public List<SiteEntry> Entries = new List<SiteEntry>();
    }

    public class SiteEntry
    {
        public string AMANumber;
        public string PrimaryChannel;
    }

    public class SiteInstance
    {
        public int InstanceId;
        public bool OnlineEntryAllowed;
        // the last upload: contest settings and the pilot, round and flight tables
        public ESLScoreInstance Upload;
        // the latest pushed score of each pilot and round
        public List<FlightScore> GroupScores = new List<FlightScore>();
        // online score entries not yet fetched and deleted by the program
        public List<ESLScoreFlightAudit> FlightAudits = new List<ESLScoreFlightAudit>();
    }
}
