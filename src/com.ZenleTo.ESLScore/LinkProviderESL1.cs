/*
 * Gets the contest list by loading XML from Host/Path1 with action=list and the escaped login and
 * password as query parameters. When LoginStatus reads Success, the embedded ContestDataSet is
 * read with its schema into a DataSet, and each row of its first table becomes a LinkContest. Any
 * other status gives an empty list and a retry message. Contest creation is not supported and
 * always throws.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;

namespace com.ZenleTo.ESLScore
{
    class LinkProviderESL1 : ILinkProvider
    {
        public List<LinkContest> GetEventList(ESLMasterDataSet.WebProviderRow provider, string password, out string resultMessage)
        {
            resultMessage = "Select a contest";
            List<LinkContest> contests = new List<LinkContest>();
            XmlDocument xdoc = new XmlDocument();
            using XmlTextReader xr = new XmlTextReader("http://" + provider.Host + "/" + provider.Path1 + "?action=list&id=" + Uri.EscapeDataString(provider.Login) + "&pw=" + Uri.EscapeDataString(password));
            // A DOCTYPE in the reply is skipped, not processed, so it does not stop the load.
            xr.DtdProcessing = DtdProcessing.Ignore;
            xdoc.Load(xr);
            xr.Close();
            // If the LoginStatus node is absent, SelectSingleNode returns null and this line
            // throws.
            if (xdoc.SelectSingleNode("/ContestAPI/LoginStatus").InnerText.Equals("Success"))
            {
                XmlNodeReader xrd = new XmlNodeReader(xdoc.SelectSingleNode("/ContestAPI/ContestDataSet"));
                DataSet ds = new DataSet();
                // ReadSchema uses the inline schema for column types, and the int and DateTime
                // casts below rely on those types.
                ds.ReadXml(xrd, XmlReadMode.ReadSchema);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    LinkContest contest = new LinkContest();
                    contest.ContestId = (int)dr["ContestId"];
                    contest.SharedTabModuleId = (int)dr["ModuleId"];
                    contest.StartDate = (DateTime)dr["StartDate"];
                    contest.EndDate = (DateTime)dr["EndDate"];
                    contest.Name = dr["Name"].ToString();
                    contest.Location = dr["Location"].ToString();
                    contests.Add(contest);
                }
            }
            else
            {
                resultMessage = "Login failed, please try again";
            }
            return contests;
        }

        public int CreateContest(ESLMasterDataSet.WebProviderRow provider, string password, int sharedTabModuleId, string Name, DateTime startDate, DateTime endDate, string clubName, string cdName)
        {
            throw new NotImplementedException("ESL implementation does not allow contest creation");
        }
    }
}
