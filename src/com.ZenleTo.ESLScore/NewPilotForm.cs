/*
 * Checks the typed fields against a freshly loaded master pilot list, then saves the new pilot to
 * the master Pilot table. It next passes the same values to the owning EditPilotListForm so the
 * pilot joins the contest. The dialog closes with OK only after both steps. On any validation
 * error, all messages are shown together and the form stays open.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Enters a pilot who is not in the master list yet: the pilot is saved to the master list and
    /// then added to the contest through the owner.
    /// </summary>
    public partial class NewPilotForm : Form
    {
        private EditPilotListForm owner;

        public NewPilotForm(EditPilotListForm owner)
        {
            this.owner = owner;
            InitializeComponent();
            // Items follow FlightClass: Novice = 0, Sportsman = 1, Expert = 2.
            classComboBox.Items.AddRange(new object[] { FlightClass.Novice.ToString(), FlightClass.Sportsman.ToString(), FlightClass.Expert.ToString() });
            // With the DropDownList style the user cannot clear the choice, so SelectedIndex read
            // at OK is a valid flight class number.
            classComboBox.SelectedIndex = (int)FlightClass.Novice;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string firstName = firstNameTextBox.Text.Trim();
            string lastName = lastNameTextBox.Text.Trim();
            string amaNumber = amaTextBox.Text.Trim();
            // A blank channel gets the default, as in the master pilot grid.
            string channel = channelTextBox.Text.Trim().Length == 0 ? "2.4G" : channelTextBox.Text.Trim();
            int flightClass = classComboBox.SelectedIndex;

            ESLMasterDataSetTableAdapters.PilotTableAdapter masterPilotTableAdapter = new ESLMasterDataSetTableAdapters.PilotTableAdapter();
            ESLMasterDataSet master = new ESLMasterDataSet();
            // The master list is reloaded on every click, so the duplicate check sees the pilots
            // saved so far.
            DataUtils.fillMasterPilotTableAdapter(ref masterPilotTableAdapter, master);

            string errorMessages = "";
            if (lastName.Length == 0)
                errorMessages += "Last name must not be blank. ";
            if (firstName.Length == 0)
                errorMessages += "First name must not be blank. ";
            if (amaNumber.Length == 0)
                errorMessages += "AMA number must not be blank. ";
            else if (master.Pilot.Rows.Find(amaNumber) != null)
                errorMessages += "AMA Number " + amaNumber + " is already in use.";
            if (errorMessages.Length > 0)
            {
                MessageBox.Show(this, errorMessages, "Correct and retry", MessageBoxButtons.OK);
                return;
            }

            DataRow masterPilot = master.Pilot.NewRow();
            masterPilot["PilotID"] = -1;
            masterPilot["AMANumber"] = amaNumber;
            masterPilot["LastName"] = lastName;
            masterPilot["FirstName"] = firstName;
            // ShortName is built as "LastName, FirstName", for example "Doe, Jane".
            masterPilot["ShortName"] = lastName + ", " + firstName;
            masterPilot["FlightClass"] = flightClass;
            masterPilot["Channel"] = channel;
            masterPilot["AvgContestScore"] = 0d;
            master.Pilot.Rows.Add(masterPilot);
            // The master row is written before the pilot is added to the contest. If Update
            // throws, the contest is unchanged and the dialog stays open.
            masterPilotTableAdapter.Update(masterPilot);

            // The contest entry gets the same values as the master row, including an average score
            // of 0.
            owner.addNewPilotToContest(amaNumber, firstName, lastName, flightClass, channel, 0d);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
