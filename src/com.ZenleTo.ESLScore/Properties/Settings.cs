/*
 * Holds the user-scoped settings as typed properties whose getters and setters go through
 * ApplicationSettingsBase's indexer, keyed by the property's own name. A single instance, Default,
 * is shared by all callers. Values set through the properties stay in memory until Save runs, and
 * Save first touches every key so that untouched defaults are written out as real values.
 */
using System.Configuration;
using System.Runtime.CompilerServices;

namespace com.ZenleTo.ESLScore.Properties
{
    /// <summary>
    /// The user's saved choices, one property per key; Save() writes them to the user's settings file.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Created once on first use of the class and shared by every caller; Synchronized makes
        /// access through the indexer thread-safe, which matters because settings can be read off
        /// the window thread.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Mono saves an empty value for every key still at its default, which reads back as "" for strings
        /// (OnlineScores would lose "Disabled"); setting each key to its own value saves the real values.
        /// </summary>
        public override void Save()
        {
            // Properties holds one entry per property below marked UserScopedSetting, so the loop
            // also covers keys never read or changed this session.
            foreach (SettingsProperty property in Properties)
            {
                // Reading a key loads its default if it was never set, and storing it back marks
                // it as set. The provider then writes the real value, so OnlineScores is saved as
                // "Disabled" rather than empty.
                this[property.Name] = this[property.Name];
            }
            // Only here do values reach the user's settings file; changes made through the
            // properties with no later Save are not written.
            base.Save();
        }

        /// <summary>
        /// CallerMemberName fills key with the calling property's name, so inside
        /// PrintPreviewOption's getter Get&lt;int&gt;() reads this["PrintPreviewOption"]. Renaming
        /// a property therefore renames its saved key, and a value saved under the old name is no
        /// longer read.
        /// </summary>
        private T Get<T>([CallerMemberName] string key = null) { return (T)this[key]; }
        /// <summary>
        /// The value arrives boxed, and the indexer stores it under the calling property's name,
        /// exactly as Get reads it.
        /// </summary>
        private void Set(object value, [CallerMemberName] string key = null) { this[key] = value; }

        // Main window: 0 = print without preview, 1 = always preview, 2 = ask each time.
        [UserScopedSetting, DefaultSettingValue("1")] public int PrintPreviewOption { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("")] public string PrinterSelected { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("")] public string DefaultFileDirectory { get { return Get<string>(); } set { Set(value); } }
        // Seconds between online score checks; must lie within OnlineScoreCheckTimerUpDown's range.
        [UserScopedSetting, DefaultSettingValue("30")] public int OnlineScoreCheckTimerInterval { get { return Get<int>(); } set { Set(value); } }
        // "Automatic", "Manual" or "Disabled".
        [UserScopedSetting, DefaultSettingValue("Disabled")] public string OnlineScores { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("10")] public int DistributedGroupMaxIterations { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("10")] public int DefaultTaskMinutes { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("3")] public int GenerateGroupNumberOfRounds { get { return Get<int>(); } set { Set(value); } }
        /// <summary>
        /// Defaults are strings converted to the property type when first read, so "True" becomes
        /// true and "10" becomes 10.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")] public bool GenerateGroupAvoidLastToFirst { get { return Get<bool>(); } set { Set(value); } }

        // Group assignment printing.
        [UserScopedSetting, DefaultSettingValue("1")] public int GroupAssignmentCopies { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1")] public int GroupAssignmentsByPilotCopies { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1")] public int GroupAssignmentsForRoundCopies { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool GroupAssignmentIncludeAllUnflown { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool GroupAssignmentPrintByGroup { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool GroupAssignmentPrintByPilot { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool GroupAssignmentPrintByPilotLabels { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool PrintAssignmentsPerforatedScorecards { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool GroupAssignmentPrintCondensed { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool GroupAssignmentsPrintTimerWorksheets { get { return Get<bool>(); } set { Set(value); } }

        // Standings and after-contest reports.
        [UserScopedSetting, DefaultSettingValue("1")] public int StandingsReportCopies { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool StandingsReportCombinedOption { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool StandingsReportSeparateOption { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool StandingsPlaceOrder { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool StandingsGroupOrder { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool StandingsLast8 { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool StandingsIncludePrior { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1")] public int CombinedExpertSportsmanCopies { get { return Get<int>(); } set { Set(value); } }
        /// <summary>
        /// Loaded into the two-day grand champion dialog's copies box on load and saved again
        /// whenever that box changes.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")] public int TwoDayGrandChampionCopies { get { return Get<int>(); } set { Set(value); } }

        // Spreadsheet export.
        [UserScopedSetting, DefaultSettingValue("")] public string ExportDirectory { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool SpreadsheetExportESL { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool SpreadsheetExportALES { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool SpreadsheetExportAMA { get { return Get<bool>(); } set { Set(value); } }

        // Link to a contest web site: the last WebProvider row chosen, and whether its password is kept.
        [UserScopedSetting, DefaultSettingValue("0")] public int WebLinkProvider { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool ContestSitePasswordSaveOption { get { return Get<bool>(); } set { Set(value); } }
    }
}
