using System;
using System.Collections.Generic;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// A contest web site the open contest can be linked to (LinkToWebForm); chosen by the
    /// WebProvider row's ImplName.
    /// </summary>
    interface ILinkProvider
    {
        List<LinkContest> GetEventList(ESLMasterDataSet.WebProviderRow provider, string password, out string resultMessage);

        /// <summary>
        /// Creates a contest on the site and returns its remote ContestId.
        /// </summary>
        int CreateContest(ESLMasterDataSet.WebProviderRow provider, string password, int sharedTabModuleId,
                          string Name, DateTime startDate, DateTime endDate, string clubName, string cdName);
    }
}
