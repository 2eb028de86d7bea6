/*
 * Builds the day-1 contest from the given file when the dialog is constructed. The user then loads
 * a day-2 contest through a file dialog, and OK hands both contests and the main window to
 * TwoDayGrandChampionReport. The copy count is read from the user settings on load and written
 * back on every change.
 */
using com.ZenleTo.ESLScore.Properties;
using System;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Takes the open contest as day 1, lets the user pick the day-2 contest file and the number of
    /// copies, then prints the two-day grand champion report.
    /// </summary>
    public partial class PrintTwoDayGrandChampionForm : Form
    {
        private Contest day1Contest;
        private Contest day2Contest;
        private ESLScoreForm parent;

        public PrintTwoDayGrandChampionForm(string day1FullyQualifiedName, ESLScoreForm parent)
        {
            InitializeComponent();
            this.parent = parent;
            // Exceptions from the Contest constructor are not caught here, so they reach whoever
            // creates the dialog.
            day1Contest = new Contest(day1FullyQualifiedName);
            day1Name.Text = day1Contest.getDate() + " - " + day1Contest.getName();
            day2Name.Text = "";
        }

        private void PrintTwoDayGrandChampionForm_Load(object sender, EventArgs e)
        {
            // If the saved count differs from the designer's 1, this raises ValueChanged, which
            // saves the same count again.
            numCopies.Value = Settings.Default.TwoDayGrandChampionCopies;
        }

        private void day2Button_Click(object sender, EventArgs e)
        {
            OpenFileDialog selectDay2 = new OpenFileDialog();
            selectDay2.InitialDirectory = Settings.Default.DefaultFileDirectory;
            selectDay2.Filter = "ESLScore files (*.ESLScore)|*.ESLScore";
            selectDay2.RestoreDirectory = true;
            if (selectDay2.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    day2Contest = new Contest(selectDay2.FileName);
                    day2Name.Text = day2Contest.getDate() + " - " + day2Contest.getName();
                    // The designer starts OK disabled, so it is enabled only once a day-2 file has
                    // loaded; okButton_Click therefore never runs with day2Contest unset.
                    okButton.Enabled = true;
                }
                catch (Exception ex)
                {
                    // On a failed load the earlier day-2 contest and its label stay as they were.
                    Status.Show("Message", ex.Message);
                }
            }
        }

        private void numCopies_ValueChanged(object sender, EventArgs e)
        {
            // Each change is saved at once, so the count persists even when the dialog is
            // cancelled.
            Settings.Default.TwoDayGrandChampionCopies = (int)numCopies.Value;
            Settings.Default.Save();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            new TwoDayGrandChampionReport(day1Contest, day2Contest, parent);
            DialogResult = DialogResult.OK;
        }
    }
}
