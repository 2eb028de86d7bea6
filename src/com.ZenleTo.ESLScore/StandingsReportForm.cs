/*
 * Collects the round, copy count, class options and report choices for standings reports, then
 * opens one report window per chosen report. Load fills the controls from the saved settings and
 * limits the round to the highest scored round. Each control change is saved to the settings at
 * once, and OK passes only the round and the main form to the report windows, so the class and
 * prior-round choices reach them through those saved settings.
 */
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

#nullable enable
namespace com.ZenleTo.ESLScore
{
    public partial class StandingsReportForm : Form
    {
        /// <summary>
        /// Owns the report windows and supplies the round table adapter. Load dereferences it, so
        /// the form must be built with the ESLScoreForm constructor.
        /// </summary>
        ESLScoreForm? eslScoreForm;

        public StandingsReportForm()
        {
            InitializeComponent();
        }

        public StandingsReportForm(ESLScoreForm eslScoreForm)
        {
            InitializeComponent();
            this.eslScoreForm = eslScoreForm;
        }

        private void StandingsReportForm_Load(object sender, System.EventArgs e)
        {
            FormHelpers.CenterFormUsingScreenCoordinates(this, eslScoreForm!);
            object? result = eslScoreForm!.roundTableAdapter.GetMaxScoredRoundNumber();
            // A null result leaves the round range at 0..0.
            int maxRound = 0;
            if (result != null)
            {
                maxRound = (int)result;
            }
            // Maximum is set before Value because NumericUpDown rejects a Value outside
            // Minimum..Maximum. For example, a highest scored round of 5 gives the range 0..5 with
            // 5 preselected.
            roundUpDown!.Maximum = maxRound;
            roundUpDown.Minimum = 0;
            roundUpDown.Value = maxRound;

            // The stored count must lie within the control's range, whose Minimum the designer
            // sets to 1.
            standingsReportCopies!.Value = Properties.Settings.Default.StandingsReportCopies;

            // Setting Checked raises CheckedChanged only when it differs from the designer's
            // unchecked default. The handler then saves the value just read, so loading leaves the
            // settings unchanged.
            CombinedClassesCheckbox!.Checked = Properties.Settings.Default.StandingsReportCombinedOption;
            SeparateClassesCheckbox!.Checked = Properties.Settings.Default.StandingsReportSeparateOption;
            StandingsPlaceOrderCheckBox!.Checked = Properties.Settings.Default.StandingsPlaceOrder;
            StandingsGroupOrderCheckBox!.Checked = Properties.Settings.Default.StandingsGroupOrder;
            StandingsLast8CheckBox!.Checked = Properties.Settings.Default.StandingsLast8;
            StandingsIncludePriorCheckBox!.Checked = Properties.Settings.Default.StandingsIncludePrior;
        }

        // Process user's selection then exit
        private void okButton_Click(object sender, System.EventArgs e)
        {
            int round = (int)roundUpDown!.Value;

            // A failed check shows a message and returns without closing, so the user can fix the
            // selection and press OK again. Include Prior Rounds is not required.
            if ((CombinedClassesCheckbox!.Checked == false) && (SeparateClassesCheckbox!.Checked == false))
            {
                MessageBox.Show("At least one class must be selected!", "Correct and retry");
                return;
            }

            if ((StandingsPlaceOrderCheckBox!.Checked == false) && (StandingsGroupOrderCheckBox!.Checked == false) && (StandingsLast8CheckBox!.Checked == false))
            {
                MessageBox.Show("At least one report must be selected!", "Correct and retry");
                return;
            }

            // Each checked report opens its own modeless window owned by the main form, all for
            // the same round. Up to three windows can open before this dialog closes.
            if (StandingsPlaceOrderCheckBox!.Checked == true)
            {
                StandingsInPlaceOrderForm standingsInPlaceOrderForm = new StandingsInPlaceOrderForm(round, eslScoreForm!);
                standingsInPlaceOrderForm.Show(eslScoreForm!);
            }

            if (StandingsGroupOrderCheckBox!.Checked == true)
            {
                StandingsInGroupOrderForm standingsInGroupOrderForm = new StandingsInGroupOrderForm(round, eslScoreForm!);
                standingsInGroupOrderForm.Show(eslScoreForm!);
            }

            if (StandingsLast8CheckBox!.Checked == true)
            {
                StandingsWithRoundHistoryForm   standingsWithRoundHistoryForm = new StandingsWithRoundHistoryForm(round, eslScoreForm!);
                standingsWithRoundHistoryForm.Show(eslScoreForm!);
            }

            Close();
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        // User changed the number of copies
        private void standingsReportCopies_ValueChanged(object sender, System.EventArgs e)
        {
            // Saved on every change rather than on OK, so choices made before pressing Cancel are
            // kept for the next time the dialog opens.
            Properties.Settings.Default.StandingsReportCopies = (int)standingsReportCopies!.Value;
            Properties.Settings.Default.Save();
        }

        // Users changed the checkbox
        private void CombinedClassesCheckbox_CheckedChanged(object sender, System.EventArgs e)
        {
            Properties.Settings.Default.StandingsReportCombinedOption = CombinedClassesCheckbox!.Checked;
            Properties.Settings.Default.Save();
        }

        // User changed the checkbox
        private void SeparateClassesCheckbox_CheckedChanged(object sender, System.EventArgs e)
        {
            Properties.Settings.Default.StandingsReportSeparateOption = SeparateClassesCheckbox!.Checked;
            Properties.Settings.Default.Save();
        }

        private void StandingsPlaceOrderCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            Properties.Settings.Default.StandingsPlaceOrder = StandingsPlaceOrderCheckBox!.Checked;
            Properties.Settings.Default.Save();
        }

        private void StandingsGroupOrderCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            Properties.Settings.Default.StandingsGroupOrder = StandingsGroupOrderCheckBox!.Checked;
            Properties.Settings.Default.Save();
        }

        private void StandingsIncludePriorCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            Properties.Settings.Default.StandingsIncludePrior = StandingsIncludePriorCheckBox!.Checked;
            Properties.Settings.Default.Save();
        }

        private void StandingsLast8CheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            Properties.Settings.Default.StandingsLast8 = StandingsLast8CheckBox!.Checked;
            Properties.Settings.Default.Save();
        }
    }
}
