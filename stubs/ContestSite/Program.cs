// ContestSite: stands in for the contest web sites ESLScore talks to, which cannot be had here:
// the ESL contest site (ContestAPI.aspx: login, contest list, contest download), the ALES home site
// (contest list and contest creation) and the ESLScore web API of the site module (contest upload,
// group scores, online entry flag, online score entries). It answers every request the program
// makes from its own in-memory state, in the XML the program reads: the ESLScoreInstance and
// ALESHomeInstance wire classes written by DataContractSerializer, and ContestAPI documents with inline schemas.
//
// Build:  dotnet build stubs/ContestSite/ContestSite.csproj
// Run:    mono stubs/ContestSite/bin/Debug/net48/ContestSite.exe [--port N] [--state FILE]
//         Listens on 127.0.0.1 (host names 127.0.0.1 and localhost), port 80 by default: the load
//         from internet code builds http:// URLs without a port. With --state the state is loaded
//         from FILE at start (if it exists) and saved to it after every change.
// Point the program at it: WebProvider rows of the master database (/admin tab) with Host
// localhost; ESL link (ProviderType 1, ImplName ESLLinkProvider1) Path1 ContestAPI.aspx; ALES link
// (ProviderType 1, ALESLinkProvider1) Path1 /api/ales/contests, Path2 /api/ales/createcontest;
// download (ProviderType 2, ELRALIXWebProvider1) Path1 ContestAPI.aspx.
//
// Requests the program makes (all answered from the state):
//   GET  /ContestAPI.aspx?action=list&id=&pw=               contest list (ESL link, download)
//   GET  /ContestAPI.aspx?action=get&contests=1|2&id=&pw=   contests with their attendees
//   GET  /api/ales/contests                                  ALES contests + "Create new contest" rows
//   POST /api/ales/createcontest?sharedTabModuleId=&contestName=&startDate=&endDate=&clubName=&cdName=
//   POST /DesktopModules/ESLScore/API/ESLScore/UpsertESLScoreInstance   contest upload -> instance id
//   POST /DesktopModules/ESLScore/API/ESLScore/UpsertGroupScores        scores of a scored group
//   GET  /DesktopModules/ESLScore/API/ESLScore/SetOnlineEntryAllowedFlag?InstanceId=&Allowed=True|False
//   GET  /DesktopModules/ESLScore/API/ESLScore/GetAllFlightAuditRecords?key=<instance id>
//   GET  /DesktopModules/ESLScore/API/ESLScore/DeleteFlightAudit?key=<flight audit id>
// What people would do on the site (any method, answers plain text):
//   /site/adduser?login=&password=          a ContestAPI login (while none exists, any login works)
//   /site/addcontest?name=&start=yyyy-MM-dd[&end=][&location=][&moduleId=1][&clubName=][&cdName=][&id=]
//   /site/addpilot?ama=&first=&last=[&flightClass=Novice|Sportsman|Expert][&channel=][&contest=<id>][&primaryChannel=]
//                                           registers a pilot; with contest= also enters him in it
//   /site/addflightaudit?instanceId=&pilotId=&roundNumber=&minutes=&seconds=&landing=[&userFirstName=][&userLastName=]
//                                           an online score entry by a timer (needs entry allowed and
//                                           the uploaded pilot and flight); answers its FlightAuditId
//   /site/state                             the whole state as XML (uploads, scores, entries)
// e.g. curl 'http://127.0.0.1/site/addcontest?name=Summer%20ESL&start=2016-07-16&end=2016-07-17'
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using ZenleTo.Modules.ESLScoreInstance;
using AlesContest = com.Welnero.Modules.ALESHomeInstance.ALESHomeInstance.Contest;

namespace ContestSite
{
    class Program
    {
        const string ApiPath = "/DesktopModules/ESLScore/API/ESLScore/";
        static SiteState state = new SiteState();
        static string stateFile;

        static void Main(string[] args)
        {
            int port = 80;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                    port = int.Parse(args[i + 1]);
                else if (args[i] == "--state")
                    stateFile = args[i + 1];
            }
            if (stateFile != null && File.Exists(stateFile))
            {
                using (FileStream f = File.OpenRead(stateFile))
                    state = (SiteState)new DataContractSerializer(typeof(SiteState)).ReadObject(f);
            }
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Console.WriteLine("ContestSite listening on http://127.0.0.1:{0}/", port);
            while (true)
            {
                HttpListenerContext c = listener.GetContext();
                Console.WriteLine("{0} {1}", c.Request.HttpMethod, c.Request.Url.PathAndQuery);
                try
                {
                    Handle(c);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("  " + ex.Message);
                    try
                    {
                        Reply(c, 400, "text/plain", "Bad request: " + ex.Message);
                    }
                    catch
                    { }
                }
            }
        }

        static void Handle(HttpListenerContext c)
        {
            string path = c.Request.Url.AbsolutePath;
            NameValueCollection q = c.Request.QueryString;
            if (path.Equals("/ContestAPI.aspx", StringComparison.OrdinalIgnoreCase))
                ContestApi(c, q);
            else if (path == "/api/ales/contests")
                ReplyXml(c, Dcs(AlesContests()));
            else if (path == "/api/ales/createcontest")
            {
                SiteContest sc = new SiteContest
                {
                    ModuleId = int.Parse(q["sharedTabModuleId"]),
                    Name = q["contestName"],
                    Location = "",
                    ClubName = q["clubName"],
                    CDName = q["cdName"],
                    // the program writes the dates with ToShortDateString, in its (this machine's) culture
                    StartDate = DateTime.Parse(q["startDate"], CultureInfo.CurrentCulture).Date,
                    EndDate = DateTime.Parse(q["endDate"], CultureInfo.CurrentCulture).Date,
                    ContestId = state.NextContestId++
                };
                state.Contests.Add(sc);
                Save();
                ReplyXml(c, Dcs(sc.ContestId));
            }
            else if (path.StartsWith(ApiPath, StringComparison.OrdinalIgnoreCase))
                EslScoreApi(c, path.Substring(ApiPath.Length), q);
            else if (path.StartsWith("/site/"))
                SiteCommand(c, path.Substring(6), q);
            else
                Reply(c, 404, "text/plain", "Not found");
        }

        // ContestAPI documents
        static void ContestApi(HttpListenerContext c, NameValueCollection q)
        {
            StringBuilder sb = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("ContestAPI");
                bool loggedIn = state.Users.Count == 0 || state.Users.Any(u => u.Login == q["id"] && u.Password == q["pw"]);
                w.WriteElementString("LoginStatus", loggedIn ? "Success" : "Failed");
                if (loggedIn && q["action"] == "list")
                {
                    ContestDataSet("ContestDataSet", state.Contests).WriteXml(w, XmlWriteMode.WriteSchema);
                }
                else if (loggedIn && q["action"] == "get")
                {
                    List<SiteContest> picked = q["contests"].Split('|').Select(id => state.Contests.FirstOrDefault(sc => sc.ContestId.ToString() == id))
                        .Where(sc => sc != null).ToList();
                    // the pilots entered in the picked contests, for the master pilot list
                    DataSet attendees = new DataSet("Attendees");
                    DataTable pilots = attendees.Tables.Add("Pilot");
                    foreach (string column in new[] { "AMANumber", "FirstName", "LastName", "FlightClass", "Channel" })
                        pilots.Columns.Add(column);
                    foreach (SitePilot p in state.Pilots.Where(p => picked.Any(sc => sc.Entries.Any(e => e.AMANumber == p.AMANumber))))
                        pilots.Rows.Add(p.AMANumber, p.FirstName, p.LastName, p.FlightClass, p.Channel);
                    attendees.WriteXml(w, XmlWriteMode.WriteSchema);
                    foreach (SiteContest sc in picked)
                    {
                        ContestDataSet("Contest-" + sc.ContestId, new[] { sc }).WriteXml(w, XmlWriteMode.WriteSchema);
                        // the entered pilots fly every day of the contest
                        for (DateTime day = sc.StartDate; day <= sc.EndDate; day = day.AddDays(1))
                        {
                            w.WriteStartElement("Contest-" + sc.ContestId + "-" + day.DayOfWeek + "-Attendees");
                            foreach (SiteEntry e in sc.Entries)
                            {
                                w.WriteStartElement("AMANumber");
                                if (!string.IsNullOrEmpty(e.PrimaryChannel))
                                    w.WriteAttributeString("PrimaryChannel", e.PrimaryChannel);
                                w.WriteString(e.AMANumber);
                                w.WriteEndElement();
                            }
                            w.WriteEndElement();
                        }
                    }
                }
                w.WriteEndElement();
            }
            Reply(c, 200, "text/xml; charset=utf-8", sb.ToString());
        }

        static DataSet ContestDataSet(string name, IEnumerable<SiteContest> contests)
        {
            DataSet ds = new DataSet(name);
            DataTable t = ds.Tables.Add("Contest");
            t.Columns.Add("ContestId", typeof(int));
            t.Columns.Add("ModuleId", typeof(int));
            // no offset in the dates, so the program reads the contest day as it is
            t.Columns.Add("StartDate", typeof(DateTime)).DateTimeMode = DataSetDateTime.Unspecified;
            t.Columns.Add("EndDate", typeof(DateTime)).DateTimeMode = DataSetDateTime.Unspecified;
            t.Columns.Add("Name");
            t.Columns.Add("Location");
            foreach (SiteContest sc in contests)
                t.Rows.Add(sc.ContestId, sc.ModuleId, sc.StartDate, sc.EndDate, sc.Name ?? "", sc.Location ?? "");
            return ds;
        }

        static List<AlesContest> AlesContests()
        {
            List<AlesContest> list = state.Contests.Select(sc => new AlesContest
            {
                ContestId = sc.ContestId, SharedTabModuleId = sc.ModuleId, ContestName = sc.Name,
                ContestDate = sc.StartDate, CDName = sc.CDName, ClubName = sc.ClubName
            }).ToList();
            // one "Create new contest" row per shared module: picking it makes the program create its contest there
            foreach (int module in state.Contests.Select(sc => sc.ModuleId).DefaultIfEmpty(1).Distinct())
                list.Add(new AlesContest { ContestId = -1, SharedTabModuleId = module, ContestName = "Create new contest", ContestDate = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified) });
            return list;
        }

        // ESLScore web API
        static void EslScoreApi(HttpListenerContext c, string action, NameValueCollection q)
        {
            SiteInstance inst;
            switch (action)
            {
                case "UpsertESLScoreInstance":
                    ESLScoreInstance upload = Read<ESLScoreInstance>(c);
                    ESLScoreInstance.Contest uc = upload.theContest;
                    // a contest linked again comes without its instance id: it is found by its contest
                    inst = state.Instances.FirstOrDefault(i => uc.ESLScoreInstanceID > 0 && i.InstanceId == uc.ESLScoreInstanceID)
                        ?? state.Instances.FirstOrDefault(i => i.Upload.theContest.ContestAdminModuleId == uc.ContestAdminModuleId && i.Upload.theContest.ContestID == uc.ContestID);
                    if (inst == null)
                    {
                        inst = new SiteInstance { InstanceId = state.NextInstanceId++ };
                        state.Instances.Add(inst);
                    }
                    inst.Upload = upload;
                    inst.OnlineEntryAllowed = uc.OnlineEntryAllowed;
                    Save();
                    ReplyXml(c, Dcs(inst.InstanceId.ToString()));
                    return;
                case "UpsertGroupScores":
                    ESLScoreGroupScores groupScores = Read<ESLScoreGroupScores>(c);
                    inst = FindInstance(groupScores.ESLScoreInstanceID.ToString());
                    if (inst == null)
                        break;
                    foreach (FlightScore fs in groupScores.FlightScoreList ?? new List<FlightScore>())
                    {
                        inst.GroupScores.RemoveAll(s => s.PilotId == fs.PilotId && s.RoundNumber == fs.RoundNumber);
                        inst.GroupScores.Add(fs);
                    }
                    Save();
                    Reply(c, 200, "text/plain", "");
                    return;
                case "SetOnlineEntryAllowedFlag":
                    inst = FindInstance(q["InstanceId"]);
                    if (inst == null)
                        break;
                    inst.OnlineEntryAllowed = bool.Parse(q["Allowed"]);
                    Save();
                    Reply(c, 200, "text/plain", "");
                    return;
                case "GetAllFlightAuditRecords":
                    inst = FindInstance(q["key"]);
                    ReplyXml(c, Dcs(inst == null ? new List<ESLScoreFlightAudit>() : inst.FlightAudits));
                    return;
                case "DeleteFlightAudit":
                    foreach (SiteInstance i in state.Instances)
                        i.FlightAudits.RemoveAll(a => a.FlightAuditId.ToString() == q["key"]);
                    Save();
                    Reply(c, 200, "text/plain", "");
                    return;
            }
            Reply(c, 404, "text/plain", "Unknown action or instance");
        }

        static SiteInstance FindInstance(string id)
        {
            return state.Instances.FirstOrDefault(i => i.InstanceId.ToString() == id);
        }

        // what people would do on the site itself
        static void SiteCommand(HttpListenerContext c, string command, NameValueCollection q)
        {
            switch (command)
            {
                case "adduser":
                    state.Users.Add(new SiteUser { Login = q["login"], Password = q["password"] });
                    Save();
                    Reply(c, 200, "text/plain", "OK");
                    return;
                case "addcontest":
                    SiteContest sc = new SiteContest
                    {
                        ContestId = q["id"] != null ? int.Parse(q["id"]) : state.NextContestId,
                        ModuleId = q["moduleId"] != null ? int.Parse(q["moduleId"]) : 1,
                        Name = q["name"],
                        Location = q["location"] ?? "",
                        ClubName = q["clubName"] ?? "",
                        CDName = q["cdName"] ?? "",
                        StartDate = DateTime.Parse(q["start"], CultureInfo.InvariantCulture).Date,
                        EndDate = DateTime.Parse(q["end"] ?? q["start"], CultureInfo.InvariantCulture).Date
                    };
                    state.NextContestId = Math.Max(state.NextContestId, sc.ContestId + 1);
                    state.Contests.Add(sc);
                    Save();
                    Reply(c, 200, "text/plain", sc.ContestId.ToString());
                    return;
                case "addpilot":
                    SitePilot p = state.Pilots.FirstOrDefault(x => x.AMANumber == q["ama"]);
                    if (p == null)
                    {
                        p = new SitePilot { AMANumber = q["ama"] };
                        state.Pilots.Add(p);
                    }
                    p.FirstName = q["first"];
                    p.LastName = q["last"];
                    p.FlightClass = q["flightClass"] ?? "Novice";
                    p.Channel = q["channel"] ?? "";
                    if (q["contest"] != null)
                    {
                        SiteContest contest = state.Contests.First(x => x.ContestId.ToString() == q["contest"]);
                        contest.Entries.RemoveAll(e => e.AMANumber == p.AMANumber);
                        contest.Entries.Add(new SiteEntry { AMANumber = p.AMANumber, PrimaryChannel = q["primaryChannel"] });
                    }
                    Save();
                    Reply(c, 200, "text/plain", "OK");
                    return;
                case "addflightaudit":
                    AddFlightAudit(c, q);
                    return;
                case "state":
                    ReplyXml(c, Dcs(state));
                    return;
            }
            Reply(c, 404, "text/plain", "Unknown site command");
        }

        /// <summary>
        /// A timer's online score entry: the site shows the pilot and his flight as last uploaded,
        /// and keeps the entry until the program fetches and deletes it.
        /// </summary>
        static void AddFlightAudit(HttpListenerContext c, NameValueCollection q)
        {
            SiteInstance inst = FindInstance(q["instanceId"]);
            if (inst == null)
            {
                Reply(c, 404, "text/plain", "No such instance");
                return;
            }
            if (!inst.OnlineEntryAllowed)
            {
                Reply(c, 403, "text/plain", "Online entry is not allowed for this contest");
                return;
            }
            int pilotId = int.Parse(q["pilotId"]);
            int roundNumber = int.Parse(q["roundNumber"]);
            DataRow pilot = Table(inst.Upload.pilotDataTableAsXml).Select("PilotID = " + pilotId).FirstOrDefault();
            DataRow flight = Table(inst.Upload.flightDataTableAsXml).Select("PilotID = " + pilotId + " AND RoundNumber = " + roundNumber).FirstOrDefault();
            if (pilot == null || flight == null)
            {
                Reply(c, 404, "text/plain", "No such pilot or flight");
                return;
            }
            ESLScoreFlightAudit audit = new ESLScoreFlightAudit
            {
                ESLScoreInstanceID = inst.InstanceId,
                FlightAuditId = state.NextFlightAuditId++,
                PilotId = pilotId,
                PilotLastName = pilot["LastName"].ToString(),
                PilotFirstName = pilot["FirstName"].ToString(),
                UserLastName = q["userLastName"] ?? "",
                UserFirstName = q["userFirstName"] ?? "",
                RoundNumber = roundNumber,
                OrigFlightMinutes = flight["FlightMinutes"] as int? ?? 0,
                OrigFlightSeconds = flight["FlightSeconds"] as int? ?? 0,
                OrigLandingScore = flight["LandingScore"] as int? ?? 0,
                FlightMinutes = int.Parse(q["minutes"]),
                FlightSeconds = int.Parse(q["seconds"]),
                LandingScore = int.Parse(q["landing"])
            };
            inst.FlightAudits.Add(audit);
            Save();
            Reply(c, 200, "text/plain", audit.FlightAuditId.ToString());
        }

        static DataTable Table(string xmlWithSchema)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(new StringReader(xmlWithSchema), XmlReadMode.ReadSchema);
            return ds.Tables[0];
        }

        static T Read<T>(HttpListenerContext c)
        {
            return (T)new DataContractSerializer(typeof(T)).ReadObject(c.Request.InputStream);
        }

        static string Dcs<T>(T value)
        {
            MemoryStream ms = new MemoryStream();
            new DataContractSerializer(typeof(T)).WriteObject(ms, value);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        static void Save()
        {
            if (stateFile != null)
            {
                using (FileStream f = File.Create(stateFile))
                    new DataContractSerializer(typeof(SiteState)).WriteObject(f, state);
            }
        }

        static void ReplyXml(HttpListenerContext c, string xml)
        {
            Reply(c, 200, "application/xml; charset=utf-8", xml);
        }

        static void Reply(HttpListenerContext c, int status, string contentType, string body)
        {
            byte[] bytes = new UTF8Encoding(false).GetBytes(body);
            c.Response.StatusCode = status;
            c.Response.ContentType = contentType;
            c.Response.ContentLength64 = bytes.Length;
            c.Response.OutputStream.Write(bytes, 0, bytes.Length);
            c.Response.Close();
        }
    }
}
