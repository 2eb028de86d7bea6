using System;
using System.Linq;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Gives a "&lt;Pilot, Drone&gt;" placeholder flight to a real contest pilot who does not fly in
    /// that round yet; the flight's group is then rescored.
    /// </summary>
    public partial class DroneFlightAssignToPilotForm : Form
    {
        private ESLScoreForm mainForm;
        private int flightID;
        private ESLScoreDB.FlightRow flight;

        public DroneFlightAssignToPilotForm(ESLScoreForm mainForm, int flightID)
        {
            this.mainForm = mainForm;
            this.flightID = flightID;
            InitializeComponent();
        }

        private void DroneFlightAssignToPilotForm_Load(object sender, EventArgs e)
        {
            ESLScoreDB.FlightDataTable flights = mainForm.flightTableAdapter.GetData();
            flight = flights.First(f => f.FlightID == flightID);
            Text = "Assign round " + flight.RoundNumber + " group " + flight.GroupCode + " flight to";
            var flying = flights.Where(f => f.RoundNumber == flight.RoundNumber).Select(f => f.PilotID).ToList();
            // The drone placeholder is stored as first name "Drone>".
            pilotListBox.DisplayMember = "ShortName";
            pilotListBox.DataSource = mainForm.pilotTableAdapter.GetData()
                .Where(p => p.FirstName != "Drone>" && !flying.Contains(p.PilotID))
                .OrderBy(p => p.ShortName).ToList();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            ESLScoreDB.PilotRow pilot = pilotListBox.SelectedItem as ESLScoreDB.PilotRow;
            if (pilot == null)
            {
                return;
            }
            flight.PilotID = pilot.PilotID;
            mainForm.flightTableAdapter.Update(flight);
            // As after any flight change: the group is unscored and scored again.
            mainForm.flightsByRoundTableAdapter.UnscoreFlightsInGroupForRound(flight.GroupCode, flight.RoundNumber);
            mainForm.roundTableAdapter.UpdateRoundStatusByRoundNumber("Ready", flight.RoundNumber);
            mainForm.refreshFlightsByRoundUI();
            mainForm.scoreRoundIfPossible(flight.GroupCode, flight.RoundNumber);
            mainForm.refreshPilotStandingsView(true);
            Status.Show("Message", "Drone flight assigned to " + pilot.ShortName);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
