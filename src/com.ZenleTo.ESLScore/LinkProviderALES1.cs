/*
 * Connects to an HTTP service using the provider row's Login and the given password as network
 * credentials, and asks for XML replies. GetEventList sends a GET to Host plus Path1 and turns
 * each contest in the reply into a LinkContest. CreateContest sends a POST to Host plus Path2 with
 * the contest data in the query string and returns the integer id the service sends back. Both
 * calls wait on the async results and turn any status other than 200 into an exception that holds
 * the code and reason phrase. Each call builds its own handler and client, so no state is kept
 * between calls.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Collections.Generic;

namespace com.ZenleTo.ESLScore
{
    class LinkProviderALES1 : ILinkProvider
    {
        public List<LinkContest> GetEventList(ESLMasterDataSet.WebProviderRow provider, string password, out string resultMessage)
        {
            List<LinkContest> contests = new List<LinkContest>();
            // This message is set before the request runs; it is the only message a normal return
            // gives, and failures reach the caller as exceptions.
            resultMessage = "Select a contest";
            try
            {
                using var handler = new HttpClientHandler() { Credentials = new NetworkCredential(provider.Login, password) };
                using var client = new HttpClient(handler);
                client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/xml"));
                using HttpResponseMessage response = client.GetAsync("http://" + provider.Host + provider.Path1).Result;
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    throw new Exception(string.Format("{0} ({1})", (int)response.StatusCode, response.ReasonPhrase));
                }
                // ReadAsAsync deserializes the body into the ALES module's Contest type, choosing
                // a formatter from the reply's content type.
                var returnedContests = response.Content.ReadAsAsync<List<com.Welnero.Modules.ALESHomeInstance.ALESHomeInstance.Contest>>().Result;

                foreach (var c in returnedContests)
                {
                    LinkContest contest = new LinkContest();
                    contest.ContestId = c.ContestId;
                    contest.SharedTabModuleId = c.SharedTabModuleId;
                    contest.Name = c.ContestName;
                    // The service sends one contest date, so the same value fills both StartDate
                    // and EndDate, and Location stays empty.
                    contest.StartDate = c.ContestDate;
                    contest.EndDate = c.ContestDate;
                    contest.Location = "";
                    contests.Add(contest);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return contests;
        }


        public int CreateContest(ESLMasterDataSet.WebProviderRow provider, string password, int sharedTabModuleId, string Name, DateTime startDate, DateTime endDate, string clubName, string cdName)
        {
            using var handler = new HttpClientHandler() { Credentials = new NetworkCredential(provider.Login, password) };
            using var client = new HttpClient(handler);
            client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/xml"));

            // Empty club or director names are sent as n/a; a null value throws here because of
            // the Length call.
            if (clubName.Length == 0) { clubName = "n/a"; };
            if (cdName.Length == 0) { cdName = "n/a"; };
            // Text values are URL-encoded, but the dates are not; ToShortDateString uses the
            // current culture's short date pattern.
            string contestParms = string.Format("http://" + provider.Host + provider.Path2 + "?sharedTabModuleId={0}&contestName={1}&startDate={2}&endDate={3}&clubName={4}&cdName={5}", sharedTabModuleId, System.Web.HttpUtility.UrlEncode(Name), startDate.ToShortDateString(), endDate.ToShortDateString(), System.Web.HttpUtility.UrlEncode(clubName), System.Web.HttpUtility.UrlEncode(cdName));
            using HttpResponseMessage response = client.PostAsync(contestParms, null).Result;
            if (response.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception(string.Format("{0} ({1})", (int)response.StatusCode, response.ReasonPhrase));
            }
            return response.Content.ReadAsAsync<Int32>().Result;
        }
    }
}
