/*
 * Fetches flight audit records from the ESL Home server on a background thread, stores each new
 * one in the local database and shows it in the main form's flight audit grid.
 * GetFlightAuditEntries starts at most one worker at a time, using the static thread and dialog
 * fields as shared state. The worker inserts each record and asks the server to delete it. Grid
 * updates, closing the dialog and applying scores are passed back to the UI thread through Invoke.
 * FlightSummary copies the display fields of one local flight row.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Windows.Forms;
using ZenleTo.Modules.ESLScoreInstance;

namespace com.ZenleTo.ESLScore
{
  /// <summary>
  /// One flight's result, copied from a local database flight row for display.
  /// </summary>
  public class FlightSummary
  {
    public int FlightId { get; set; }
    public int PilotId { get; set; }
    public int RoundNumber { get; set; }
    public string PilotName { get; set; }
    public int FlightMinutes { get; set; }
    public int FlightSeconds { get; set; }
    public int Landing { get; set; }
    public double Score { get; set; }
    public string GroupCode { get; set; }
    public string Improvement { get; set; }

    /// <summary>
    /// PilotName and Improvement are not set here and stay null.
    /// </summary>
    public FlightSummary(ESLScoreDB.FlightRow flight)
    {
      FlightId = flight.FlightID;
      RoundNumber = flight.RoundNumber;
      FlightMinutes = flight.FlightMinutes;
      FlightSeconds = flight.FlightSeconds;
      Landing = flight.LandingScore;
      Score = flight.NormalizedScore;
      GroupCode = flight.GroupCode;
      PilotId = flight.PilotID;
    }
  }

  class FlightAuditController
  {
    /// <summary>
    /// Shared by every call so that a new fetch is refused while the previous worker is still
    /// alive.
    /// </summary>
    public static Thread singleWorkerThread = null;
    
    private static FlightAuditCancelForm cancelForm;
    public static bool cancelFormIsActive = false;

    public static void GetFlightAuditEntries(ESLScoreForm mainForm, bool showCancelDialog, bool applyFlightAuditTableScores)
    {
      // A fetch starts only when no worker is alive and no cancel dialog is flagged as open;
      // otherwise the request is dropped with a status message.
      if ((singleWorkerThread == null || !singleWorkerThread.IsAlive) && !cancelFormIsActive)
      {
        if (showCancelDialog)
        {
          cancelFormIsActive = true;
          cancelForm = new FlightAuditCancelForm();
          cancelForm.Show(mainForm);
        }
        // The worker gets its own copy of the form and the apply flag, so later calls cannot
        // change a run already in progress.
        singleWorkerThread = new Thread(new GetFlightAuditEntriesThreadClass(mainForm, applyFlightAuditTableScores).DoTheWork);
        singleWorkerThread.Start();
      }
      else
        Status.Show("Message", "Worker thread is busy, will try later");
    }


    public class GetFlightAuditEntriesThreadClass
    {
      private ESLScoreForm mainForm;
      private bool applyFlightAuditTableScores;
      public GetFlightAuditEntriesThreadClass(ESLScoreForm mainForm, bool applyFlightAuditTableScores)
      {
        this.mainForm = mainForm;
        this.applyFlightAuditTableScores = applyFlightAuditTableScores;
      }

      // This method is called when the thread is started
      public void DoTheWork()
      {
        try
        {
          using HttpClientHandler handler = new HttpClientHandler
          {
            Credentials = new NetworkCredential(mainForm.remoteLinkUserId, mainForm.remoteLinkPassword)
          };
          using HttpClient client = new HttpClient(handler);
          client.BaseAddress = new System.Uri(mainForm.remoteLinkUrlRoot);
          client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));

          // The worker thread waits on Result, which blocks it but not the UI. Any status other
          // than 200 throws, and the outer catch shows that status as text, such as "404 (Not
          // Found)".
          HttpResponseMessage response = client.GetAsync("DesktopModules/ESLScore/API/ESLScore/GetAllFlightAuditRecords?key=" + mainForm.currentContest.remoteContest.ESLScoreInstanceId).Result;
          if (response.StatusCode != HttpStatusCode.OK)
            throw new System.Exception(string.Format("{0} ({1})", (int)response.StatusCode, response.ReasonPhrase));

          System.Collections.Generic.List<ESLScoreFlightAudit> auditList = response.Content.ReadAsAsync<System.Collections.Generic.List<ESLScoreFlightAudit>>().Result;

          ESLScoreDBTableAdapters.FlightAuditTableAdapter adapter = new ESLScoreDBTableAdapters.FlightAuditTableAdapter();
          // The connection string is set before any insert or query, so records go to the current
          // contest's database.
          adapter.Connection.ConnectionString = mainForm.currentContest.getConnectionString();

          // The loop walks an array copy because auditList.Remove inside the loop would break
          // enumeration of the list itself.
          foreach (ESLScoreFlightAudit audit in auditList.ToArray())
          {
            try
            {
              adapter.InsertFlightAudit(
                  audit.ESLScoreInstanceID,
                  audit.FlightAuditId,
                  audit.PilotLastName,
                  audit.PilotFirstName,
                  audit.UserLastName,
                  audit.UserFirstName,
                  audit.RoundNumber,
                  audit.OrigFlightMinutes,
                  audit.OrigFlightSeconds,
                  audit.OrigLandingScore,
                  audit.FlightMinutes,
                  audit.FlightSeconds,
                  audit.LandingScore,
                  false,
                  audit.PilotId);
            }
            catch (System.Exception)
            {
              // A record the local database already holds goes on to be removed from the server.
              // Any other failure leaves it there, to be fetched again, and out of the grid.
              if (!adapter.GetData().Any(r => r.FlightAuditId == audit.FlightAuditId))
              {
                // Skipping to the next record also skips the server delete below.
                auditList.Remove(audit);
                continue;
              }
            }

            // Always tell ESL Home that the call was successful in order to remove the call from the log
            try
            {
              // Runs also when the insert above failed on a duplicate FlightAuditId, so that
              // record is removed from the server and is not fetched again.
              response = client.GetAsync("DesktopModules/ESLScore/API/ESLScore/DeleteFlightAudit?key=" + audit.FlightAuditId).Result;
            }
            catch (System.Exception)
            {
              // Ignore any api errors
            }
          }

          // A record whose insert failed as a duplicate is still in auditList here, so it also
          // gets a grid row.
          if (auditList.Count > 0)
          {
            // The grid belongs to the UI thread, so the rows are added there. Invoke waits until
            // they are added. Nothing is added if the grid has no BindingSource or table bound.
            mainForm.Invoke((MethodInvoker)(() =>
            {
              BindingSource bs = (BindingSource)mainForm.flightAuditGridView.DataSource;
              if (bs != null) 
              { 
                ESLScoreDB.FlightAuditUIViewDataTable fauvDataTable = (ESLScoreDB.FlightAuditUIViewDataTable)bs.DataSource;
                if (fauvDataTable != null)
                {
                  foreach (ESLScoreFlightAudit audit in auditList)
                  {
                    ESLScoreDB.FlightAuditUIViewRow uiRow = (ESLScoreDB.FlightAuditUIViewRow)fauvDataTable.NewRow();
                    uiRow.FlightAuditId = audit.FlightAuditId;
                    uiRow.PilotId = audit.PilotId;
                    uiRow.ProcessedFlag = false;
                    uiRow.RoundNumber = audit.RoundNumber;
                    uiRow.PilotName = audit.PilotLastName + ", " + audit.PilotFirstName;
                    // Seconds are padded to two digits and minutes are not: 3 minutes 5 seconds
                    // shows as "3:05".
                    uiRow.Time = string.Format("{0:D1}:{1:D2}", audit.FlightMinutes, audit.FlightSeconds);
                    uiRow.Landing = string.Format("{0:D1}", audit.LandingScore);
                    uiRow.TimerName = audit.UserLastName + ", " + audit.UserFirstName;
                    uiRow.PrevTime = string.Format("{0:D1}:{1:D2}", audit.OrigFlightMinutes, audit.OrigFlightSeconds);
                    uiRow.PrevLanding = string.Format("{0:D1}", audit.OrigLandingScore);
                    fauvDataTable.AddFlightAuditUIViewRow(uiRow);
                  }
                }
              }
            }));
          }

          // Runs after every fetch that gets this far, even when no records came back, so the
          // dialog closes and the status is refreshed.
          mainForm.Invoke((MethodInvoker)(() =>
          {
            if (cancelFormIsActive)
            {
              cancelForm.DialogResult = DialogResult.OK;
              cancelForm.Close(); 
            }

            if (applyFlightAuditTableScores)
            {
              int updatedScoresCount = mainForm.ApplyFlightAuditTableScores();
              Status.Show("Message", updatedScoresCount + " scores have been updated.");
            }

            mainForm.updateOnlineScoreStatus(null);
            // The status is cleared only if it still shows the checking text, so a newer message,
            // such as the score count, is kept.
            if (Status.Get("Message") == "Checking for online scores")
              Status.Show("Message", "");

          }));
        }
        catch (ThreadAbortException)
        {
          // Invoke can itself throw if the form is already gone, and that failure is ignored so
          // the thread can end quietly.
          try
          {
            mainForm.Invoke((MethodInvoker)(() => Status.Show("Message", "Check for online scores has been cancelled")));
          }
          catch {}
        }
        catch (System.Exception ex)
        {
          try
          {
            // Any failure in the fetch, such as a server error status, a parse failure or a
            // database error outside the per-record catch, ends the whole run here. That skips the
            // dialog close and score apply above.
            mainForm.Invoke((MethodInvoker)(() => Status.Show("Message", ex.Message)));
          }
          catch {}
        }
      }
    }
  }
}
