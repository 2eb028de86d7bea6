/*
 * Builds a new contest file from the typed settings when it is given a null contest, and otherwise
 * writes edited settings back onto the contest it was given. The Load handler fills the controls,
 * validationError checks them in a fixed order, and okButton_Click saves through the Contest
 * class. After saving, okButton_Click tells the main form to show the new or changed contest and,
 * when a scoring setting changed, to rescore it. The dialog closes with OK only after a save that
 * threw nothing. A validation message, a refused replace or a save error leaves it open with the
 * typed values intact.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Creates a new contest file (contest == null) or edits the settings of the open contest.
    /// It never pushes to the web: the caller does that after the dialog closes.
    /// </summary>
    public partial class ContestSettingsForm : Form
    {
        /// <summary>
        /// Receives the result: setCurrentContest for a new contest, or showCurrentContest and,
        /// when needed, updateAllScores after an edit.
        /// </summary>
        private ESLScoreForm mainForm;
        /// <summary>
        /// Null selects create mode in both Load and OK; otherwise this is the open contest, whose
        /// fields OK overwrites in place.
        /// </summary>
        private Contest contest;

        public ContestSettingsForm(ESLScoreForm mainForm, Contest contest)
        {
            this.mainForm = mainForm;
            this.contest = contest;
            InitializeComponent();
        }

        private void ContestSettingsForm_Load(object sender, EventArgs e)
        {
            if (contest == null)
            {
                Text = "New Contest";
                datePicker.Value = DateTime.Today;
                // The combo boxes' item order must match the enum values, because the selected
                // index is cast to and from Contest.Format and Contest.LandingFormat here and in
                // okButton_Click.
                formatComboBox.SelectedIndex = (int)Contest.Format.SeededMOM;
                landingComboBox.SelectedIndex = (int)Contest.LandingFormat.Bonus;
                return;
            }
            // The name follows the file name, so it cannot be changed here.
            Text = "Contest Settings";
            nameTextBox.Text = contest.getName();
            nameTextBox.ReadOnly = true;
            datePicker.Value = contest.date;
            descriptionTextBox.Text = contest.description;
            formatComboBox.SelectedIndex = (int)contest.contestFormat;
            landingComboBox.SelectedIndex = (int)contest.landingFormat;
            // A NumericUpDown throws when its Value is set outside its Minimum..Maximum range, so
            // every stored number must lie within the ranges the controls allow.
            cDeltaMaxUpDown.Value = contest.cDeltaMax;
            groupSizeUpDown.Value = contest.maxGroupSize;
            startingGroupTextBox.Text = contest.startingGroup;
            minLandingUpDown.Value = contest.minLanding;
            maxLandingUpDown.Value = contest.maxLanding;
            firstDropUpDown.Value = contest.FirstDropRound;
            secondDropUpDown.Value = contest.SecondDropRound;
            clubTextBox.Text = contest.ClubName;
            cdTextBox.Text = contest.CDName;
            onlineEntryCheckBox.Checked = contest.OnlineEntryAllowed;
        }

        private void landingComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only C-Delta landing scoring uses the C-Delta max, so the box is greyed for the
            // other formats; its value is still saved either way.
            cDeltaMaxUpDown.Enabled = landingComboBox.SelectedIndex == (int)Contest.LandingFormat.CDelta;
        }

        /// <summary>
        /// Returns the first rule the typed values break, or "" when they are all valid.
        /// </summary>
        private string validationError()
        {
            // Trimmed the same way as when the file is created, so spaces around the name neither
            // pass the blank test nor reach the file name.
            string name = nameTextBox.Text.Trim();
            if (name.Length == 0)
                return "The contest name must not be blank.";
            // Any character the system forbids in file names is rejected, including control
            // characters that the message does not list.
            if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return "The contest name is used as the file name and must not contain any of \\ / : * ? \" < > |";
            // Group codes count up from this character (A, B, C...).
            if (startingGroupTextBox.Text.Trim().Length != 1 || !char.IsLetterOrDigit(startingGroupTextBox.Text.Trim()[0]))
                return "The starting group must be a single letter or digit.";
            // Equal values pass: a minimum of 100 with a maximum of 100 is accepted.
            if (minLandingUpDown.Value > maxLandingUpDown.Value)
                return "The minimum landing score must not be above the maximum.";
            // C-Delta scoring divides by the C-Delta max.
            if (landingComboBox.SelectedIndex == (int)Contest.LandingFormat.CDelta && cDeltaMaxUpDown.Value < 1)
                return "The C-Delta max must be above 0.";
            // A second drop needs a first one, in an earlier round.
            if (secondDropUpDown.Value > 0 && (firstDropUpDown.Value == 0 || secondDropUpDown.Value <= firstDropUpDown.Value))
                return "The second drop round must come after a first drop round.";
            // Valid is the empty string, not null; okButton_Click tests its Length.
            return "";
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Validation runs before anything is written, so a rejected value never reaches the
            // file.
            string error = validationError();
            if (error.Length > 0)
            {
                MessageBox.Show(this, error, "Correct and retry", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // These casts rely on the combo items being in enum order.
            Contest.Format format = (Contest.Format)formatComboBox.SelectedIndex;
            Contest.LandingFormat landingFormat = (Contest.LandingFormat)landingComboBox.SelectedIndex;
            // Stored upper-cased, so a typed 'a' is saved as 'A'.
            string startingGroup = startingGroupTextBox.Text.Trim().ToUpper();
            try
            {
                if (contest == null)
                {
                    // The existence check and the Contest constructor must use the same directory
                    // and name, so both are taken once here.
                    string directory = Properties.Settings.Default.DefaultFileDirectory;
                    string name = nameTextBox.Text.Trim();
                    // The Contest constructor replaces a file of the same name.
                    if (File.Exists(Path.Combine(directory, name + ".ESLScore"))
                        && MessageBox.Show(this, "Contest '" + name + "' already exists. Replace it?", "Replace contest?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                    {
                        // The dialog stays open with its values, so another name can be typed.
                        return;
                    }
                    // In this constructor the maximum landing comes before the minimum.
                    Contest created = new Contest(directory, name, datePicker.Value, descriptionTextBox.Text, format, (int)groupSizeUpDown.Value, landingFormat,
                                                  startingGroup, (int)maxLandingUpDown.Value, (int)minLandingUpDown.Value, (int)cDeltaMaxUpDown.Value,
                                                  onlineEntryCheckBox.Checked, clubTextBox.Text, cdTextBox.Text);
                    // Opened again so every stored value (ids, version) is read back; the drop
                    // rounds and the online entry tick are not inserted with the row and are saved here.
                    Contest opened = new Contest(created.getFullyQualifiedName());
                    opened.OnlineEntryAllowed = created.OnlineEntryAllowed;
                    opened.FirstDropRound = (int)firstDropUpDown.Value;
                    opened.SecondDropRound = (int)secondDropUpDown.Value;
                    // One save writes the drop rounds and the online entry tick onto the reopened
                    // contest.
                    opened.UpdateContest();
                    mainForm.setCurrentContest(opened);
                    Status.Show("Message", "Contest '" + opened.getName() + "' created.");
                }
                else
                {
                    // Scores depend on these, so a change rescores the whole contest.
                    bool rescore = contest.contestFormat != format || contest.landingFormat != landingFormat
                                   || contest.cDeltaMax != (int)cDeltaMaxUpDown.Value || contest.maxLanding != (int)maxLandingUpDown.Value;
                    // .Date keeps only the day, so a picker value carrying a time of day is stored
                    // at midnight.
                    contest.date = datePicker.Value.Date;
                    contest.description = descriptionTextBox.Text;
                    contest.contestFormat = format;
                    contest.landingFormat = landingFormat;
                    contest.cDeltaMax = (int)cDeltaMaxUpDown.Value;
                    contest.maxGroupSize = (int)groupSizeUpDown.Value;
                    contest.startingGroup = startingGroup;
                    contest.minLanding = (int)minLandingUpDown.Value;
                    contest.maxLanding = (int)maxLandingUpDown.Value;
                    contest.FirstDropRound = (int)firstDropUpDown.Value;
                    contest.SecondDropRound = (int)secondDropUpDown.Value;
                    contest.ClubName = clubTextBox.Text;
                    contest.CDName = cdTextBox.Text;
                    contest.OnlineEntryAllowed = onlineEntryCheckBox.Checked;
                    // Saved before the main form redraws and rescores, so both read the new
                    // settings.
                    contest.UpdateContest();
                    mainForm.showCurrentContest();
                    if (rescore)
                    {
                        mainForm.updateAllScores();
                    }
                    Status.Show("Message", "Contest settings have been updated.");
                }
            }
            catch (Exception ex)
            {
                // An error from any step of either branch lands here, and the dialog stays open.
                MessageBox.Show(this, ex.Message, "Unable to save contest", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Reached only after a save that threw nothing, so the caller can rely on OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
