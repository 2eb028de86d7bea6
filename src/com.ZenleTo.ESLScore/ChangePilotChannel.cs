/*
 * Offers a pilot's current channel, in an editable list of channels already in use, and on OK
 * writes the trimmed text back to that pilot's row before refreshing the main form's standings and
 * closing.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Changes a contest pilot's radio channel; the standings are refreshed so that channel
    /// conflicts show at once. Shown modeless.
    /// </summary>
    public partial class ChangePilotChannel : Form
    {
        private ESLScoreForm mainForm;
        private int pilotID;
        private ESLScoreDBTableAdapters.PilotTableAdapter pilotTableAdapter;

        public ChangePilotChannel(ESLScoreForm mainForm, string shortName, string channel, int pilotID, ESLScoreDBTableAdapters.PilotTableAdapter pilotTableAdapter)
        {
            this.mainForm = mainForm;
            this.pilotID = pilotID;
            this.pilotTableAdapter = pilotTableAdapter;
            InitializeComponent();
            Text = "Channel for " + shortName;
            // The channels already in use are offered; any other text may be typed.
            channelComboBox.Items.AddRange(pilotTableAdapter.GetData().Select(p => p["Channel"] as string)
                                           .Where(c => !string.IsNullOrEmpty(c)).Distinct().OrderBy(c => c).ToArray());
            // Set after the items are added, so the current channel shows even when it is empty or
            // not in the list.
            channelComboBox.Text = channel;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The table is read again here, and First throws if the pilot no longer exists.
            ESLScoreDB.PilotRow pilot = pilotTableAdapter.GetData().First(p => p.PilotID == pilotID);
            // Read by column name because FlightClass may be DBNull, which the int cast cannot
            // take.
            int? flightClass = pilot["FlightClass"] == DBNull.Value ? (int?)null : (int)pilot["FlightClass"];
            // The AMA number is passed both as the new value and as the row key, so it stays the
            // same; the other fields are written back as read.
            pilotTableAdapter.UpdatePilotByAMANumber(pilot.FirstName, pilot.LastName, channelComboBox.Text.Trim(), flightClass, pilot.AMANumber, pilot.AMANumber);
            mainForm.refreshPilotStandingsView(true);
            Status.Show("Message", "Channel for " + pilot.LastName + ", " + pilot.FirstName + " is now " + channelComboBox.Text.Trim());
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
