/*
 * Keeps a running log of scoring events in two places: plain messages in a list, and time-stamped
 * copies in a list box. The main form's scoring calls the two notify methods while its
 * autopilotForm reference points here. Showing the form logs a start message and resets the main
 * form's online status; closing it clears that reference.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// While open, the main form's online score timer applies every fetched score at once and
    /// reports here what it applied and which groups and rounds that completed.
    /// </summary>
    public partial class AutopilotForm : Form
    {
        ESLScoreForm mainForm;
        /// <summary>
        /// Messages are stored here without the time stamp that the list box entries carry.
        /// </summary>
        public readonly List<string> log = new List<string>();

        public AutopilotForm(ESLScoreForm mainForm)
        {
            this.mainForm = mainForm;
            InitializeComponent();
        }

        public void logAutoPilotMessage(string message)
        {
            log.Add(message);
            logListBox.Items.Add(DateTime.Now.ToString("HH:mm:ss") + "  " + message);
            // Scrolling to the last item keeps the newest entry in view.
            logListBox.TopIndex = logListBox.Items.Count - 1;
        }

        public void notifyGroupScored(int round, string group)
        {
            logAutoPilotMessage(string.Format("Round {0} group {1} scored, scores pushed", round, group));
        }

        public void notifyRoundScored(int round)
        {
            logAutoPilotMessage(string.Format("Round {0} scored, contest pushed", round));
        }

        private void AutopilotForm_Shown(object sender, EventArgs e)
        {
            logAutoPilotMessage("Autopilot started");
            mainForm.updateOnlineScoreStatus(null);
        }

        private void AutopilotForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the reference stops scoreRoundIfPossible from notifying a closed form.
            mainForm.autopilotForm = null;
            mainForm.updateOnlineScoreStatus("Autopilot stopped");
        }
    }
}
