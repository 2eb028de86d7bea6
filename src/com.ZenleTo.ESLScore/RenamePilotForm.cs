/*
 * Looks up the pilot row by id when the dialog loads and fills the two name boxes. On OK it writes
 * the trimmed names back through UpdatePilotByAMANumber, leaving the pilot's other columns as they
 * were, then refreshes the main window's round and standings views. A blank first or last name is
 * refused and the dialog stays open.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Renames a contest pilot (first and last name); the master list is left as it is.
    /// </summary>
    public partial class RenamePilotForm : Form
    {
        private int pilotID;
        private ESLScoreForm mainForm;
        private ESLScoreDB.PilotRow pilot;

        public RenamePilotForm(int pilotID, string shortName, ESLScoreForm mainForm)
        {
            this.pilotID = pilotID;
            this.mainForm = mainForm;
            InitializeComponent();
            Text = "Rename " + shortName;
        }

        private void RenamePilotForm_Load(object sender, EventArgs e)
        {
            // First throws if no row has this id, so the id passed to the constructor must belong
            // to an existing pilot.
            pilot = mainForm.pilotTableAdapter.GetData().First(p => p.PilotID == pilotID);
            firstNameTextBox.Text = pilot.FirstName;
            lastNameTextBox.Text = pilot.LastName;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string firstName = firstNameTextBox.Text.Trim();
            string lastName = lastNameTextBox.Text.Trim();
            if (firstName.Length == 0 || lastName.Length == 0)
            {
                MessageBox.Show(this, "First and last name must not be blank.", "Correct and retry", MessageBoxButtons.OK);
                return;
            }
            // Channel, class and AMA number are written back unchanged.
            int? flightClass = pilot["FlightClass"] == DBNull.Value ? (int?)null : (int)pilot["FlightClass"];
            // A null Channel is sent as an empty string and a null FlightClass as null.
            mainForm.pilotTableAdapter.UpdatePilotByAMANumber(firstName, lastName, (pilot["Channel"] as string) ?? "", flightClass, pilot.AMANumber, pilot.AMANumber);
            mainForm.refreshFlightsByRoundUI();
            mainForm.refreshPilotStandingsView(true);
            // The old names come from the row read at load, which this update does not change.
            Status.Show("Message", pilot.LastName + ", " + pilot.FirstName + " renamed to " + lastName + ", " + firstName);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
