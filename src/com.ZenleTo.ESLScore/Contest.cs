/*
 * Loads, creates and saves the settings of one contest held in an Access database file, and pushes
 * the contest to a remote web service on background threads. A contest is opened from an existing
 * file, or created by copying a stock database out of the assembly's resources. When opened, the
 * file is first brought to the current schema and then read from the single row of its Contest
 * table; when created, that row is inserted. UpdateContest writes the in-memory settings back to
 * that row. The push classes snapshot the contest, pilot, round and flight data on the calling
 * thread, send it over HTTP on a new thread, and report the outcome through the main form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Threading;
using System.Windows.Forms;
using com.ZenleTo.ESLScore.ESLScoreDBTableAdapters;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

namespace com.ZenleTo.ESLScore
   {
   public class Contest
      {
		/// <summary>
		/// Path of the .ESLScore file, which is an Access database opened through the Jet provider;
		/// every table adapter here gets its connection string from it.
		/// </summary>
		string fullyQualifiedFileName;

		// these get saved in the Contest Table inside the MS Access Contest db itself
		string name;
		public DateTime date;
		public string description;
		/// <summary>
		/// Kept in the database as the codes MOM, SMOM and Raw; translateFormat and getFormatString
		/// convert between the two forms.
		/// </summary>
		public Format contestFormat;
		/// <summary>
		/// Stored as bonus, normal or cdelta; cDeltaMax only appears in the description when this
		/// is CDelta.
		/// </summary>
		public LandingFormat landingFormat;

		public int maxGroupSize { get; set; }
		public string startingGroup { get; set; }
		public int minLanding { get; set; }
		public int maxLanding { get; set; }
		public int cDeltaMax { get; set; }

		// these are stored in the DataLink table inside the ContestDatabase
		public int ContestAdminModuleId { get; set; }
		public int ContestId { get; set; }

		/// <summary>
		/// Its ESLScoreInstanceId is loaded from the Contest row and replaced by the id the server
		/// returns after each successful push.
		/// </summary>
		public RemoteContest remoteContest = new RemoteContest();

		public string Version { get; set; }

		public bool OnlineEntryAllowed { get; set; }

		/// <summary>
		/// A value of 0 means no drop round; getContestFormat only names the second drop when it is
		/// above 0.
		/// </summary>
		public int FirstDropRound { get; set; }
		public int SecondDropRound { get; set; }

		public string ClubName { get; set; }
		public string CDName { get; set; }

		public enum Format { SeededMOM, MOM, Raw };
		public enum LandingFormat { Bonus, Normalized, CDelta };

		public int getMaxGroupSize()
			{
			return maxGroupSize;
			}

		/// <summary>
		/// Builds a Jet 4.0 connection string whose data source is the contest file; each call to
		/// getConnection returns a new, unopened connection that the caller owns.
		/// </summary>
		public string getConnectionString()
			{
			OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
			builder["Provider"] = "Microsoft.Jet.OLEDB.4.0";
			builder["Data Source"] = fullyQualifiedFileName;
			return builder.ConnectionString;
			}

		public OleDbConnection getConnection()
			{
			return new OleDbConnection(getConnectionString());
			}

		public string getName()
			{
			return name;
			}

		public string getFullyQualifiedName()
			{
			return fullyQualifiedFileName;
			}

		public string getDate()
			{
			return date.ToString("MM/dd/yyyy");
			}

		public string getDescription()
			{
			return description;
			}

		/// <summary>
		/// Builds a readable summary from the format, landing rule and drop rounds. For example
		/// SeededMOM with Normalized landings, FirstDropRound 4 and SecondDropRound 0 gives "Seeded
		/// Man on Man landings normalized - Drop at round 4"; Raw skips the landing part entirely.
		/// </summary>
		public string getContestFormat()
			{
			string result = "";

			switch (contestFormat)
				{
				case Format.MOM:
					result = "Man on Man ";
					break;

				case Format.SeededMOM:
					result = "Seeded Man on Man ";
					break;

				case Format.Raw:
					result = "Open winch raw scores";
					break;
				}

			// Raw scoring has no landing rule, so nothing is appended; the trailing space in the
			// two man-on-man texts is what separates them from the landing text.
			if (contestFormat != Contest.Format.Raw)
				{
				switch (landingFormat)
					{
					case LandingFormat.Bonus:
						result += "landings as bonus";
						break;

					case LandingFormat.CDelta:
						result += "landing C-Delta max: " + cDeltaMax.ToString();
						break;

					case LandingFormat.Normalized:
						result += "landings normalized";
						break;
					}
				}

			// The second drop is checked first so that when both are set the sentence names both
			// rounds; a second drop alone still prints the first value, even if that is 0.
			if (SecondDropRound > 0)
				{
				result += string.Format(" - Drops at rounds {0} and {1}", FirstDropRound, SecondDropRound);
				}
			else if (FirstDropRound > 0)
				{
				result += string.Format(" - Drop at round {0}", FirstDropRound);
				}

			return result;
			}

		/// <summary>
		/// Maps the stored code to the enum; any string other than MOM, SMOM or Raw falls back to
		/// SeededMOM. getFormatString is the inverse.
		/// </summary>
		private Format translateFormat(string formatString)
			{
			Format enumVersion = Format.SeededMOM;

			switch (formatString)
				{
				case "MOM":
					enumVersion = Format.MOM;
					break;

				case "SMOM":
					enumVersion = Format.SeededMOM;
					break;

				case "Raw":
					enumVersion = Format.Raw;
					break;
				}

			return enumVersion;
			}

		/// <summary>
		/// Same mapping for landings; unrecognised text becomes Bonus. getLandingFormatString is
		/// the inverse.
		/// </summary>
		private LandingFormat translateLandingFormat(string landingFormatString)
			{
			LandingFormat enumVersion = LandingFormat.Bonus;

			switch (landingFormatString)
				{
				case "bonus":
					enumVersion = LandingFormat.Bonus;
					break;

				case "normal":
					enumVersion = LandingFormat.Normalized;
					break;

				case "cdelta":
					enumVersion = LandingFormat.CDelta;
					break;
				}

			return enumVersion;
			}

		/// <summary>
		/// Opens an existing contest file. The schema update must come first because the reads
		/// below expect every column to exist; if it reports failure the constructor throws and no
		/// Contest is created. Only the first row of the Contest table is used, and a missing row
		/// or a null cell in any directly cast column throws.
		/// </summary>
		public Contest(string fullyQualifiedFileName)
			{
			this.fullyQualifiedFileName = fullyQualifiedFileName;

			if (!DataTableVersionUpdater.UpdateToCurrentVersion(fullyQualifiedFileName))
				{
				throw new Exception("Unable to update " + fullyQualifiedFileName + " to current version.");
				}

			ContestTableAdapter contestTableAdapter = new ContestTableAdapter();
			contestTableAdapter.Connection.ConnectionString = getConnectionString();
			ESLScoreDB.ContestDataTable contest = contestTableAdapter.GetData();

			// The stored name is made to follow the file name, so a file renamed to Spring
			// Open.ESLScore gets the Name Spring Open, written back at once.
			name = (string)contest.Rows[0]["Name"];
			string nameFromFilename = Path.GetFileNameWithoutExtension(fullyQualifiedFileName);
			if (name != nameFromFilename)
				{
				name = nameFromFilename;
				contest.Rows[0]["Name"] = name;
				contestTableAdapter.Update(contest.Rows[0]); // note this Update operates on a specified row in the dataset, so any changes made by the user won't
				}						// be overwritten ... see http://msdn.microsoft.com/en-us/library/bz9tc508.aspx for more info
			// Time of day is dropped so only the calendar date is kept in memory.
			date = ((DateTime)(contest.Rows[0]["ContestDate"])).Date;
			description = (string)contest.Rows[0]["Description"];
			contestFormat = translateFormat((string)contest.Rows[0]["Format"]);
			maxGroupSize = (int)contest.Rows[0]["GroupSize"];
			landingFormat = translateLandingFormat((string)contest.Rows[0]["LandingFormat"]);
			maxLanding = (int)contest.Rows[0]["MaxLanding"];
			minLanding = (int)contest.Rows[0]["MinLanding"];
			startingGroup = (string)contest.Rows[0]["StartingGroup"];
			cDeltaMax = (int)contest.Rows[0]["CDeltaMax"];

			this.ContestAdminModuleId = (int)contest.Rows[0]["ContestAdminModuleId"];
			this.ContestId = (int)contest.Rows[0]["ContestId"];
			this.remoteContest.ESLScoreInstanceId = (int)contest.Rows[0]["ESLScoreInstanceId"];

			Version = contest.Rows[0]["Version"].ToString();
			OnlineEntryAllowed = (bool)contest.Rows[0]["OnlineEntryAllowed"];

			FirstDropRound = (int)contest.Rows[0]["FirstDropRound"];
			SecondDropRound = (int)contest.Rows[0]["SecondDropRound"];

			// Formatted instead of cast, so a DBNull cell yields an empty string where a cast to
			// string would throw.
			ClubName = String.Format("{0:s}", contest.Rows[0]["ClubName"]);
			CDName = String.Format("{0:s}", contest.Rows[0]["CDName"]);
			}

		/// <summary>
		/// Inverse of translateFormat, producing the code stored in the Format column and sent to
		/// the server.
		/// </summary>
		public string getFormatString()
			{
			string result = "";

			switch (contestFormat)
				{
				case Format.MOM:
					result = "MOM";
					break;

				case Format.SeededMOM:
					result = "SMOM";
					break;

				case Format.Raw:
					result = "Raw";
					break;
				}

			return result;
			}

		/// <summary>
		/// Inverse of translateLandingFormat, producing the text for the LandingFormat column.
		/// </summary>
		public string getLandingFormatString()
			{
			string result = "";

			switch (landingFormat)
				{
				case LandingFormat.Bonus:
					result = "bonus";
					break;

				case LandingFormat.CDelta:
					result = "cdelta";
					break;

				case LandingFormat.Normalized:
					result = "normal";
					break;
				}

			return result;
			}


		/// <summary>
		/// Creates a new contest file named after the contest in the given directory, overwriting
		/// any file of that name, and fills its single Contest row. Drop rounds start at 0 and
		/// Version at 0.9. The file must be written before the adapter connects, because
		/// getConnectionString points at fullyQualifiedFileName.
		/// </summary>
		public Contest(string directory, string name, DateTime date, string description, Format contestFormat, int maxGroupSize, LandingFormat landingFormat, 
										string startingGroup, int maxLanding, int minLanding, int cDeltaMax, bool onlineEntryAllowed, string ClubName, string CDName)
			{
			this.name = name;
			this.date = date.Date;
			this.description = description;
			this.contestFormat = contestFormat;
			this.maxGroupSize = maxGroupSize;
			this.landingFormat = landingFormat;
			this.startingGroup = startingGroup;
			this.maxLanding = maxLanding;
			this.minLanding = minLanding;
			this.cDeltaMax = cDeltaMax;
			this.Version = "0.9";
			this.OnlineEntryAllowed = onlineEntryAllowed;
			this.FirstDropRound = 0;
			this.SecondDropRound = 0;
			this.ClubName = ClubName;
			this.CDName = CDName;

			// stock database is embedded as a resource in the installation executable
			string fileName = name + ".ESLScore";
			// A contest named Spring Open becomes Spring Open.ESLScore inside the directory.
			fullyQualifiedFileName = Path.Combine(directory, fileName);
			using Stream inputFile = Contest.GetEmbeddedFile("com.ZenleTo.ESLScore.ESLScore.mdb");
			using FileStream outputFile = File.Create(fullyQualifiedFileName);
			// Copies the stock database resource byte for byte into the new file.
			inputFile.CopyTo(outputFile);
			inputFile.Close();
			outputFile.Close();

			ESLScoreDBTableAdapters.ContestTableAdapter contestTableAdapter = new ESLScoreDBTableAdapters.ContestTableAdapter();
			contestTableAdapter.Connection.ConnectionString = getConnectionString();
			//use function that has no auto-increment on primary key, so we keep the one from previous contest, allowing user to store multiple prev contests with unique primary keys.
			contestTableAdapter.Insert1(name, date, description, getFormatString(), maxGroupSize, startingGroup, minLanding, maxLanding, 
																		Version, getLandingFormatString(), this.cDeltaMax, -1, -1, -1, ClubName, CDName);
			}

      /// <summary>
      /// Returns a stream over a resource embedded in this assembly, looked up by its full manifest
      /// name; the caller owns the stream. A missing resource, or any other failure, surfaces as an
      /// Exception carrying only the message.
      /// </summary>
      public static Stream GetEmbeddedFile(string fileName)
         {
			try
				{
				System.Reflection.Assembly assembly =
					System.Reflection.Assembly.Load(System.Reflection.Assembly.GetExecutingAssembly().FullName);

				assembly.GetManifestResourceNames();

				Stream result;
				result = assembly.GetManifestResourceStream(fileName);
				if (result == null)
					{
					throw new Exception("Could not locate '" + fileName + "'");
					}
				else
					{
					return result;
					}
				}
			catch (Exception ex)
				{
				throw new Exception(ex.Message);
				}
			}

      /// <summary>
      /// Rewrites every setting except Name and Version into the first Contest row and saves it.
      /// Changes to the public fields stay in memory until this is called; the contest part of a
      /// remote push is taken from those fields, not from the row.
      /// </summary>
      public void UpdateContest()
			{
			ESLScoreDBTableAdapters.ContestTableAdapter contestTableAdapter = new ESLScoreDBTableAdapters.ContestTableAdapter();
			contestTableAdapter.Connection.ConnectionString = getConnectionString();
			ESLScoreDB.ContestDataTable contest = contestTableAdapter.GetData();
			contest.Rows[0]["ContestDate"] = date.Date;
			contest.Rows[0]["Description"] = description;
			contest.Rows[0]["Format"] = getFormatString();
			contest.Rows[0]["GroupSize"] = maxGroupSize;
			contest.Rows[0]["LandingFormat"] = getLandingFormatString();
			contest.Rows[0]["MaxLanding"] = maxLanding;
			contest.Rows[0]["MinLanding"] = minLanding;
			contest.Rows[0]["StartingGroup"] = startingGroup;
			contest.Rows[0]["CDeltaMax"] = cDeltaMax;
			contest.Rows[0]["ContestAdminModuleId"] = this.ContestAdminModuleId;
			contest.Rows[0]["ContestId"] = this.ContestId;
			contest.Rows[0]["ESLScoreInstanceId"] = this.remoteContest.ESLScoreInstanceId;
			contest.Rows[0]["OnlineEntryAllowed"] = this.OnlineEntryAllowed;
			contest.Rows[0]["FirstDropRound"] = this.FirstDropRound;
			contest.Rows[0]["SecondDropRound"] = this.SecondDropRound;
			contest.Rows[0]["ClubName"] = this.ClubName;
			contest.Rows[0]["CDName"] = this.CDName;
			contestTableAdapter.Update(contest);
			}

		/// <summary>
		/// Builds one snapshot of the current contest per instance and uploads the newest pending
		/// one. Snapshots go into a static list shared by all instances; savedDataImagesLock guards
		/// that list and remoteUpdateLock lets only one upload run at a time.
		/// </summary>
		public class PushToRemoteContestThreadClass
			{
			static Object savedDataImagesLock = new Object();
			static List<global::ZenleTo.Modules.ESLScoreInstance.ESLScoreInstance> savedDataImages = new List<global::ZenleTo.Modules.ESLScoreInstance.ESLScoreInstance>();
			static Object remoteUpdateLock = new Object();

			ESLScoreForm mainForm;
			global::ZenleTo.Modules.ESLScoreInstance.ESLScoreInstance savedInstance;

			/// <summary>
			/// Runs on the calling thread, so the database is read before any background thread
			/// starts. The contest part comes from the in-memory fields of mainForm.currentContest;
			/// pilots, rounds and flights are read from the database and stored as XML that
			/// includes the schema.
			/// </summary>
			public PushToRemoteContestThreadClass(ESLScoreForm mainForm)
				{
				this.mainForm = mainForm;

				global::ZenleTo.Modules.ESLScoreInstance.ESLScoreInstance dataImage = new global::ZenleTo.Modules.ESLScoreInstance.ESLScoreInstance();

				// ESLScore contest data image
				dataImage.theContest = new global::ZenleTo.Modules.ESLScoreInstance.ESLScoreInstance.Contest();
				dataImage.theContest.ContestAdminModuleId = mainForm.currentContest.ContestAdminModuleId;
				dataImage.theContest.ESLScoreInstanceID = mainForm.currentContest.remoteContest.ESLScoreInstanceId;
				dataImage.theContest.ContestID = mainForm.currentContest.ContestId;
				dataImage.theContest.UploadedFileName = mainForm.currentContest.name;
				dataImage.theContest.Name = mainForm.currentContest.name;
				dataImage.theContest.ContestDate = mainForm.currentContest.date;
				dataImage.theContest.Description = mainForm.currentContest.description;
				dataImage.theContest.Format = mainForm.currentContest.getFormatString();
				dataImage.theContest.GroupSize = mainForm.currentContest.maxGroupSize;
				dataImage.theContest.StartingGroup = mainForm.currentContest.startingGroup;
				dataImage.theContest.MinLanding = mainForm.currentContest.minLanding;
				dataImage.theContest.MaxLanding = mainForm.currentContest.maxLanding;
				dataImage.theContest.Version = mainForm.currentContest.Version;
				dataImage.theContest.LandingFormat = mainForm.currentContest.getLandingFormatString();
				dataImage.theContest.CDeltaMax = mainForm.currentContest.cDeltaMax;
				dataImage.theContest.BusyFlag = 0;
				dataImage.theContest.OnlineEntryAllowed = mainForm.currentContest.OnlineEntryAllowed;
				dataImage.theContest.FirstDropRound = mainForm.currentContest.FirstDropRound;
				dataImage.theContest.SecondDropRound = mainForm.currentContest.SecondDropRound;

				// pilots data image
				ESLScoreDBTableAdapters.PilotTableAdapter pilotTableAdapter = new ESLScoreDBTableAdapters.PilotTableAdapter();
				pilotTableAdapter.Connection.ConnectionString = mainForm.currentContest.getConnectionString();
				ESLScoreDB.PilotDataTable pilotDataTable = pilotTableAdapter.GetData();
				MemoryStream xmlStream = new MemoryStream();
				pilotDataTable.WriteXml(xmlStream, XmlWriteMode.WriteSchema);
				xmlStream.Position = 0; // move stream pointer to the beginning
				StreamReader reader = new StreamReader(xmlStream);
				dataImage.pilotDataTableAsXml = reader.ReadToEnd();

				// rounds data image
				ESLScoreDBTableAdapters.RoundTableAdapter roundTableAdapter = new ESLScoreDBTableAdapters.RoundTableAdapter();
				roundTableAdapter.Connection.ConnectionString = mainForm.currentContest.getConnectionString();
				ESLScoreDB.RoundDataTable roundDataTable = roundTableAdapter.GetData();
				xmlStream = new MemoryStream();
				roundDataTable.WriteXml(xmlStream, XmlWriteMode.WriteSchema);
				xmlStream.Position = 0; // move stream pointer to the beginning
				reader = new StreamReader(xmlStream);
				dataImage.roundDataTableAsXml = reader.ReadToEnd();

				// flights data image
				ESLScoreDBTableAdapters.FlightTableAdapter flightTableAdapter = new ESLScoreDBTableAdapters.FlightTableAdapter();
				flightTableAdapter.Connection.ConnectionString = mainForm.currentContest.getConnectionString();
				ESLScoreDB.FlightDataTable flightDataTable = flightTableAdapter.GetData();
				xmlStream = new MemoryStream();
				flightDataTable.WriteXml(xmlStream, XmlWriteMode.WriteSchema);
				xmlStream.Position = 0; // move stream pointer to the beginning
				reader = new StreamReader(xmlStream);
				dataImage.flightDataTableAsXml = reader.ReadToEnd();

				lock (savedDataImagesLock)
					{
					savedDataImages.Add(dataImage);
					}
				}

			/// <summary>
			/// Takes the newest snapshot and discards older ones, so queued pushes collapse into
			/// one upload. For example, if snapshots A, B and C are queued while an upload runs,
			/// the next thread to get the lock sends C and the other two return at the empty-list
			/// check. A non-OK status becomes an exception, and any failure is shown through
			/// ShowSyncFailure.
			/// </summary>
			public void DoTheWork()
				{
				lock (remoteUpdateLock) // only one thread at a time will be upserting to the web server, so we don't step on each others toes
					{
					lock (savedDataImagesLock) // get the most recent data and dump the rest
						{
						if (savedDataImages.Count() == 0)
							return;
						savedInstance = savedDataImages.Last();
						savedDataImages.Clear();
						}

					try
						{
						DateTime startTime = DateTime.Now;
						using HttpClientHandler handler = new HttpClientHandler();
						handler.Credentials = new NetworkCredential(mainForm.remoteLinkUserId, mainForm.remoteLinkPassword);

						using HttpClient client = new HttpClient(handler);
						client.BaseAddress = new Uri(mainForm.remoteLinkUrlRoot);
						client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));

						using var response = client.PostAsXmlAsync("DesktopModules/ESLScore/API/ESLScore/UpsertESLScoreInstance", savedInstance).Result;

						if (response.StatusCode != HttpStatusCode.OK)
							throw new System.Exception(string.Format("{0} ({1})", (int)response.StatusCode, response.ReasonPhrase));

						// The response body is read as a string holding the server's instance id;
						// storing it lets later calls such as SetOnlineEntryAllowedFlag address
						// the same remote instance. It lives only in memory until UpdateContest
						// saves it.
						mainForm.currentContest.remoteContest.ESLScoreInstanceId = Convert.ToInt32(response.Content.ReadAsAsync<string>().Result);

						TimeSpan ts = DateTime.Now - startTime;
						// Invoke marshals the status message onto the form's UI thread, since this
						// code runs on a worker thread.
						mainForm.Invoke((MethodInvoker)(() => { Status.Show("Message", "Remote contest successfully updated, elapsed time: " + ts.TotalSeconds.ToString("0.0") + " seconds"); }));
						}
					catch (Exception e)
						{
						// Reporting can itself fail, for instance once the form has been closed,
						// so those errors are ignored rather than escaping the worker thread.
						try
							{
							mainForm.Invoke((MethodInvoker)(() => { mainForm.ShowSyncFailure(e.Message); }));
							}
						catch
							{ }
						}
					}
				}
			}

		/// <summary>
		/// Starts a push only when the remote contest is set to automatic sync; the snapshot is
		/// taken here on the caller's thread.
		/// </summary>
		public void AutomaticPushToRemoteContest(ESLScoreForm mainForm)
			{
			if (mainForm.currentContest.remoteContest.syncStatus == RemoteContest.SyncStatus.Automatic)
				{
				Thread thread = new Thread(new ThreadStart((new PushToRemoteContestThreadClass(mainForm)).DoTheWork));
				thread.Start();
				}
			}

		/// <summary>
		/// Same as the automatic push, but only when sync is set to manual.
		/// </summary>
		public void ManualPushToRemoteContest(ESLScoreForm mainForm)
			{
			if (mainForm.currentContest.remoteContest.syncStatus == RemoteContest.SyncStatus.Manual)
				{
				Thread thread = new Thread(new ThreadStart((new PushToRemoteContestThreadClass(mainForm)).DoTheWork));
				thread.Start();
				}
			}

		/// <summary>
		/// Sends the current OnlineEntryAllowed value for the remote instance id as a GET with both
		/// values in the query string; the bool is written as True or False.
		/// </summary>
		public class PushOnlineEntryAllowedFlagThreadClass
			{
			ESLScoreForm mainForm;

			public PushOnlineEntryAllowedFlagThreadClass(ESLScoreForm mainForm)
				{
				this.mainForm = mainForm;
				}

			public void DoTheWork()
				{
				try
					{
					using HttpClientHandler handler = new HttpClientHandler();
					handler.Credentials = new NetworkCredential(mainForm.remoteLinkUserId, mainForm.remoteLinkPassword);

					using HttpClient client = new HttpClient(handler);
					client.BaseAddress = new Uri(mainForm.remoteLinkUrlRoot);
					client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));

					using var response = client.GetAsync(string.Format("DesktopModules/ESLScore/API/ESLScore/SetOnlineEntryAllowedFlag?InstanceId={0}&Allowed={1}",
																										mainForm.currentContest.remoteContest.ESLScoreInstanceId, mainForm.currentContest.OnlineEntryAllowed)).Result;
					if (response.StatusCode != HttpStatusCode.OK)
						throw new System.Exception(string.Format("{0} ({1})", (int)response.StatusCode, response.ReasonPhrase));
					}
				catch (Exception e)
					{
					try
						{
						mainForm.Invoke((MethodInvoker)(() => { Status.Show("Message", "Remote call to SetOnlineEntryAllowedFlag failed: " + e.Message); }));
						}
					catch
						{ }
					}
				}
			}

		/// <summary>
		/// Sets the flag in memory, then pushes it on a new thread; the worker reads it from
		/// mainForm.currentContest, and the local database changes only on a later UpdateContest.
		/// </summary>
		public void SetRemoteContestOnlineEntryAllowedFlag(ESLScoreForm mainForm, bool newValue)
			{
			OnlineEntryAllowed = newValue;
			Thread thread = new Thread(new ThreadStart((new PushOnlineEntryAllowedFlagThreadClass(mainForm)).DoTheWork));
			thread.Start();
			}
		}
	}
