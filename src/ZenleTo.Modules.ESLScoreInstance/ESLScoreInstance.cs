using System;
using System.CodeDom.Compiler;
using System.ComponentModel;

namespace ZenleTo.Modules.ESLScoreInstance
{
    /// <summary>
    /// This carries one contest's settings plus its pilot, round and flight tables as XML text.
    /// </summary>
    [System.CLSCompliant(true)]
    public class ESLScoreInstance
    {
        /// <summary>
        /// The nested Contest holds settings only. Pilot, round and flight data live on the outer
        /// class.
        /// </summary>
        public class Contest
        {
            /// <summary>
            /// ContestAdminModuleId
            /// </summary>
            public int ContestAdminModuleId { get; set; }
            /// <summary>
            /// ESLScoreInstanceID
            /// </summary>
            public int ESLScoreInstanceID { get; set; }
            /// <summary>
            /// ContestID
            /// </summary>
            public int ContestID { get; set; }
            /// <summary>
            /// UploadedFileName
            /// </summary>
            public string UploadedFileName { get; set; }
            /// <summary>
            /// Name
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// ContestDate
            /// </summary>
            public DateTime ContestDate { get; set; }
            /// <summary>
            /// Description
            /// </summary>
            public string Description { get; set; }
            /// <summary>
            /// Format
            /// </summary>
            public string Format { get; set; }
            /// <summary>
            /// Group Size
            /// </summary>
            public int GroupSize { get; set; }
            /// <summary>
            /// Starting Group
            /// </summary>
            public string StartingGroup { get; set; }
            /// <summary>
            /// Min Landing
            /// </summary>
            public int MinLanding { get; set; }
            /// <summary>
            /// Max Landing
            /// </summary>
            public int MaxLanding { get; set; }
            /// <summary>
            /// Version
            /// </summary>
            public string Version { get; set; }
            /// <summary>
            /// LandingFormat
            /// </summary>
            public string LandingFormat { get; set; }
            /// <summary>
            /// CDeltaMax
            /// </summary>
            public int CDeltaMax { get; set; }
            /// <summary>
            /// BusyFlag
            /// </summary>
            public int BusyFlag { get; set; }
            /// <summary>
            /// OnlineEntryAllowed
            /// </summary>
            public bool OnlineEntryAllowed { get; set; }
            /// <summary>
            /// FirstDropRound
            /// </summary>
            public int FirstDropRound { get; set; }
            /// <summary>
            /// SecondDropRound
            /// </summary>
            public int SecondDropRound { get; set; }
        }

        /// <summary>
        /// This is a public field that the constructor never sets, so it is null until a caller
        /// assigns a Contest.
        /// </summary>
        public Contest theContest;
        /// <summary>
        /// The pilot table travels as XML text rather than as objects. Readers must parse it, and
        /// it stays null until assigned.
        /// </summary>
        public string pilotDataTableAsXml;
        /// <summary>
        /// This holds the round table as XML text. It follows the same rules as the pilot table: it
        /// must be parsed and is null until set.
        /// </summary>
        public string roundDataTableAsXml;
        /// <summary>
        /// This holds the flight table as XML text. It is parsed the same way and is also null
        /// until assigned.
        /// </summary>
        public string flightDataTableAsXml;

        /// <summary>
        /// The constructor sets nothing, so every field starts at its default: null for the contest
        /// and the three XML strings.
        /// </summary>
        public ESLScoreInstance()
            : base()
        {

        }

    } 
}
