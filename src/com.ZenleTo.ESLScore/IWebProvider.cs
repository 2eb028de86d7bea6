using System;
using System.Collections.Generic;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// A contest web site contests are downloaded from (CreateContestFromInternetForm).
    /// </summary>
    interface IWebProvider
    {
        List<WebEvent> GetEventList(ESLMasterDataSet.WebProviderRow provider, string password, out string resultMessage);

        /// <summary>
        /// Creates the contest files of the '|' separated contest ids and returns their paths.
        /// </summary>
        List<string> GetSelectedContests(CreateContestFromInternetForm form, ESLMasterDataSet.WebProviderRow provider,
                                         string password, String contestIds, out string resultMessage);
    }
}
