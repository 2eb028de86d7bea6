/*
 * Talks to a contest server with HTTP GET requests whose query carries an action, the provider
 * login and the password, then reads the XML answer. GetEventList uses action=list and turns the
 * ContestDataSet section into WebEvent items for the form's grid. GetSelectedContests uses
 * action=get with the '|'-joined ids. It merges the Attendees section into the master pilots
 * through the form. Then, for each id and each day from start to end date, it creates a contest
 * and copies that day's attendees into it. Both check /ContestAPI/LoginStatus first, and anything
 * other than "Success" shows a login-failure message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace com.ZenleTo.ESLScore
{
    // Provider to talk to the contest server
    class WebProviderELRALIX1 : IWebProvider
    {
        public List<WebEvent> GetEventList(ESLMasterDataSet.WebProviderRow provider, string password, out string resultMessage)
        {
            List<WebEvent> lwe = new List<WebEvent>();
            
            // get list of contests based on login/password
            XmlDocument Doc = new XmlDocument();
            // External resources that the document refers to are not resolved, neither by the
            // document nor by the reader below.
            Doc.XmlResolver = null;

            // Escaping keeps characters such as & or = in the login or password from splitting the
            // query.
            String theQuery = String.Format("action=list&id={0}&pw={1}", Uri.EscapeDataString(provider.Login), Uri.EscapeDataString(password));
            // The URL is built from the provider row's Host and Path1 with the http scheme.
            UriBuilder b = new UriBuilder() 
            { 
                Scheme = Uri.UriSchemeHttp, 
                Host = provider.Host, 
                Path = provider.Path1, 
                Query = theQuery 
            };
            using XmlTextReader theReader = new XmlTextReader(b.ToString());
            theReader.XmlResolver = null;
 
            Doc.Load(theReader);
            theReader.Close();
            string status = Doc.SelectSingleNode("/ContestAPI/LoginStatus").InnerText;
            if (status.Equals("Success"))
            {
                
                XmlNodeReader nodeReader = new XmlNodeReader(Doc.SelectSingleNode("/ContestAPI/ContestDataSet"));
                DataSet dataSet = new DataSet();
                // ReadSchema applies the schema sent inline, which gives the typed columns that
                // the int and DateTime casts below need.
                dataSet.ReadXml(nodeReader, XmlReadMode.ReadSchema);

                // When there are no rows, the list is returned empty and the message explains why.
                if (dataSet.Tables[0].Rows.Count == 0)
                {
                    resultMessage = "No contests available for you to download";
                }
                else
                {
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        WebEvent webEvent = new WebEvent();
                        webEvent.EventId = (int)row["ContestId"];
                        webEvent.StartDate = (DateTime)row["StartDate"];
                        webEvent.EndDate = (DateTime)row["EndDate"];
                        webEvent.EventName = (string)row["Name"];
                        lwe.Add(webEvent);
                    }

                    resultMessage = "Select from available contests and press \"Create Selected Contests\"";
                }
            }
            else
            {
                // A failed login resets the status text and returns an empty list.
                resultMessage = "Enter your ID and Password and press \"List Contests\" to start";
                MessageBox.Show("Unable to login, correct and retry", "Login Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return lwe;
        }
        public List<string> GetSelectedContests(CreateContestFromInternetForm form, ESLMasterDataSet.WebProviderRow provider, string password, String contestIds, out string resultMessage)
        {
            List<string> contestNames = new List<string>(); // return value
            resultMessage = "";
            // get contents of contest
            XmlDocument Doc = new XmlDocument();
            Doc.XmlResolver = null;

            // The id list is escaped as well, so "12|15" is sent as "12%7C15".
            String theQuery = String.Format("action=get&contests={2}&id={0}&pw={1}", Uri.EscapeDataString(provider.Login), Uri.EscapeDataString(password), Uri.EscapeDataString(contestIds));
            UriBuilder b = new UriBuilder()
            {
                Scheme = Uri.UriSchemeHttp,
                Host = provider.Host,
                Path = provider.Path1,
                Query = theQuery
            };
            using XmlTextReader theReader = new XmlTextReader(b.ToString());
            theReader.XmlResolver = null;

            Doc.Load(theReader);
            theReader.Close();
            string status = Doc.SelectSingleNode("/ContestAPI/LoginStatus").InnerText;
            if (status.Equals("Success"))
            {
                XmlNodeReader nodeReader = new XmlNodeReader(Doc.SelectSingleNode("/ContestAPI/Attendees"));
                DataSet dataSet = new DataSet();
                // Read without ReadSchema, so column types are inferred. updateMasterDatabase
                // reads each value through ToString.
                dataSet.ReadXml(nodeReader);
                // Existing pilots are overwritten with the downloaded data. This happens before
                // any contest is made, so copyPilotToContest finds every attendee.
                form.updateMasterDatabase(dataSet.Tables[0], true);

                char[] delimiterChars = { '|' };
                foreach (String theContestId in contestIds.Split(delimiterChars))
                {                

                    // make the contest
                    XmlNode contestNode = Doc.SelectSingleNode("/ContestAPI/Contest-" + theContestId);
                    if (contestNode != null)
                    {
                        nodeReader = new XmlNodeReader(contestNode);
                        DataSet contestDataSet = new DataSet();
                        contestDataSet.ReadXml(nodeReader, XmlReadMode.ReadSchema);
                        // Only the first row of the contest element is used.
                        DataRow row = contestDataSet.Tables[0].Rows[0];
                        // One contest per day, both end days included: a start on Saturday and an
                        // end on Sunday give two files. An end date before the start gives none.
                        for (DateTime theDate = (DateTime)row["StartDate"]; theDate <= (DateTime)row["EndDate"]; theDate = theDate.AddDays(1))
                        {
                            Contest theContest = form.createContest(row["Name"].ToString(), row["Location"].ToString(), theDate);

                            // copy the data to the contest
                            foreach (XmlNode pn in Doc.SelectNodes("/ContestAPI/Contest-" + row["ContestId"] + "-" + theDate.DayOfWeek + "-Attendees/AMANumber"))
                            {
                                string primaryChannel = null;
                                // When the optional PrimaryChannel attribute is absent, null is
                                // passed and copyPilotToContest falls back to the pilot's stored
                                // channel.
                                if (pn.Attributes["PrimaryChannel"] != null)
                                {
                                    primaryChannel = pn.Attributes["PrimaryChannel"].Value;
                                }
                                form.copyPilotToContest(pn.InnerText, primaryChannel, theContest);
                            }
                            contestNames.Add(theContest.getFullyQualifiedName());
                        }
                    }
                } 
            }
            else
            {
                // On a failed login the status text is reset and an empty list is returned, so the
                // form stays open.
                MessageBox.Show("Unable to login, correct and retry", "Login Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                form.showStartMessage();
            }
            return contestNames;
        }
    }
}
