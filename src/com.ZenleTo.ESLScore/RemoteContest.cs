using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Windows.Forms;
using ZenleTo.Modules.ESLScoreInstance;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// The link of the open contest to its copy on a contest web site, and how it is kept in step.
    /// </summary>
    public class RemoteContest
    {
        public enum SyncStatus { Off, Automatic, Manual, Paused }

        public SyncStatus syncStatus = SyncStatus.Off;

        /// <summary>
        /// Id of the contest's instance on the site; -1 until the site has returned one.
        /// </summary>
        public int ESLScoreInstanceId { get; set; }
        public int ContestAdminModuleId { get; set; }
        public int ContestId { get; set; }

        public RemoteContest()
        {
            ESLScoreInstanceId = -1;
            ContestAdminModuleId = -1;
            ContestId = -1;
        }

        public RemoteContest(int sharedTabModuleId, int contestId) : this()
        {
            ContestAdminModuleId = sharedTabModuleId;
            ContestId = contestId;
        }

        /// <summary>
        /// Sends the scores of one just scored group to the site on a worker thread.
        /// </summary>
        public void pushGroupScores(ESLScoreForm mainForm, ESLScoreGroupScores groupScores)
        {
            Thread thread = new Thread(new ThreadStart(new PushGroupScoresThreadClass(mainForm, groupScores).DoTheWork));
            thread.Start();
        }

        class PushGroupScoresThreadClass
        {
            // group pushes go out one at a time, in the order the groups were scored
            static Object pushLock = new Object();

            ESLScoreForm mainForm;
            ESLScoreGroupScores groupScores;

            public PushGroupScoresThreadClass(ESLScoreForm mainForm, ESLScoreGroupScores groupScores)
            {
                this.mainForm = mainForm;
                this.groupScores = groupScores;
            }

            public void DoTheWork()
            {
                lock (pushLock)
                {
                    try
                    {
                        using HttpClientHandler handler = new HttpClientHandler();
                        handler.Credentials = new NetworkCredential(mainForm.remoteLinkUserId, mainForm.remoteLinkPassword);
                        using HttpClient client = new HttpClient(handler);
                        client.BaseAddress = new Uri(mainForm.remoteLinkUrlRoot);
                        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));

                        using var response = client.PostAsXmlAsync("DesktopModules/ESLScore/API/ESLScore/UpsertGroupScores", groupScores).Result;
                        if (response.StatusCode != HttpStatusCode.OK)
                            throw new Exception(string.Format("{0} ({1})", (int)response.StatusCode, response.ReasonPhrase));

                        mainForm.Invoke((MethodInvoker)(() => { Status.Show("Message", "Group scores successfully pushed"); }));
                    }
                    catch (Exception e)
                    {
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
    }
}
