namespace com.ZenleTo.ESLScore
{
    public static class ESLClasses
    {
        public static class LinkProvider
        {
            /// <summary>
            /// WebProvider.ProviderType: SendContest sites take a linked contest's scores,
            /// GetContest sites give contests to download.
            /// </summary>
            public enum Types { SendContest = 1, GetContest = 2 }
        }
    }
}
