/*
 * Lets the user choose how many pilots of each flight class (0, 1, 2) to draw at random from the
 * master pilot list, and copies them into the current contest's pilot table. On load, both Pilot
 * tables are filled and a list of master rows is built for each class. The size of each list caps
 * its track bar. OK draws from those lists without repeats, adds copied rows to the contest data
 * set, saves them with one Update, then closes and refreshes the main form's standings.
 */
using System;
using System.Linq;
using System.Windows.Forms;


namespace com.ZenleTo.ESLScore
{
    public partial class AddRandomPilotsForm : Form
    {
        /// <summary>
        /// Set only by the two-argument constructor; Load reads currentContest and OK calls into
        /// mainForm, so both need that constructor.
        /// </summary>
        private ESLScoreForm mainForm;
        private Contest currentContest;
        /// <summary>
        /// Candidate master rows for one class; each drawn row is removed so no pilot is picked
        /// twice.
        /// </summary>
        private System.Collections.Generic.List<System.Data.DataRow> novicePilots;
        private System.Collections.Generic.List<System.Data.DataRow> sportsmenPilots;
        private System.Collections.Generic.List<System.Data.DataRow> expertPilots;
        private com.ZenleTo.ESLScore.ESLMasterDataSetTableAdapters.PilotTableAdapter masterPilotTableAdapter = new com.ZenleTo.ESLScore.ESLMasterDataSetTableAdapters.PilotTableAdapter();
        private ESLMasterDataSet ESLMasterDB = new ESLMasterDataSet();
        private com.ZenleTo.ESLScore.ESLScoreDBTableAdapters.PilotTableAdapter contestPilotTableAdapter = new com.ZenleTo.ESLScore.ESLScoreDBTableAdapters.PilotTableAdapter();
        private ESLScoreDB ESLScoreDB = new ESLScoreDB();

        public AddRandomPilotsForm()
        {
            InitializeComponent();
        }

        public AddRandomPilotsForm(ESLScoreForm mainForm, Contest currentContest)
        {
            this.mainForm = mainForm;
            this.currentContest = currentContest;

            InitializeComponent();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            var rnd = new Random();

            // Track bar values never exceed the list sizes set in Load, and each pass shrinks the
            // list by one, so rnd.Next always has at least one row. E.g. 3 novices and a value of
            // 2: the first draw is from indexes 0..2, the second from 0..1 after the removal.
            for (int i = 0; i < novicesTrackBar.Value; i++)
            {
                int randomPilotNum = rnd.Next(novicePilots.Count());
                string randomPilotAMANumber = (string)novicePilots[randomPilotNum]["AMANumber"];
                movePilotByAMANumber(randomPilotAMANumber, ESLMasterDB, ESLScoreDB);
                novicePilots.Remove(novicePilots.ElementAt(randomPilotNum));
            }

            for (int i = 0; i < sportsmenTrackBar.Value; i++)
            {
                int randomPilotNum = rnd.Next(sportsmenPilots.Count());
                string randomPilotAMANumber = (string)sportsmenPilots[randomPilotNum]["AMANumber"];
                movePilotByAMANumber(randomPilotAMANumber, ESLMasterDB, ESLScoreDB);
                sportsmenPilots.Remove(sportsmenPilots.ElementAt(randomPilotNum));
            }

            for (int i = 0; i < expertsTrackBar.Value; i++)
            {
                int randomPilotNum = rnd.Next(expertPilots.Count());
                string randomPilotAMANumber = (string)expertPilots[randomPilotNum]["AMANumber"];
                movePilotByAMANumber(randomPilotAMANumber, ESLMasterDB, ESLScoreDB);
                expertPilots.Remove(expertPilots.ElementAt(randomPilotNum));
            }

            // Rows were only added in memory by movePilotByAMANumber; this single Update writes
            // all of them to the contest database.
            contestPilotTableAdapter.Update(ESLScoreDB);

            Cursor.Current = Cursors.Default;

            Close();

            mainForm.refreshPilotStandingsView(false);

            Status.Show("Message", "Pilot list has been updated.");
        }

        /// <summary>
        /// Looks up one master pilot by AMANumber with Rows.Find, which needs AMANumber to be the
        /// master table's primary key. Copies its columns into a new contest Pilot row. The master
        /// row stays as it is, and nothing is saved here.
        /// </summary>
        private void movePilotByAMANumber(string AMANumber, System.Data.DataSet fromDataSet, System.Data.DataSet toDataSet)
        {
            System.Data.DataRow fromRow = fromDataSet.Tables["Pilot"].Rows.Find(AMANumber);
            System.Data.DataRow toRow = toDataSet.Tables["Pilot"].NewRow();
            // PilotID gets -1 rather than the master value; the other columns are copied
            // unchanged.
            toRow["PilotID"] = -1;
            toRow["AMANumber"] = fromRow["AMANumber"];
            toRow["LastName"] = fromRow["LastName"];
            toRow["FirstName"] = fromRow["FirstName"];
            toRow["FlightClass"] = fromRow["FlightClass"];
            toRow["Channel"] = fromRow["Channel"];
            toRow["ShortName"] = fromRow["ShortName"];
            toRow["AvgContestScore"] = fromRow["AvgContestScore"];
            toDataSet.Tables["Pilot"].Rows.Add(toRow);

        }

        private void AddRandomPilotsForm_Load(object sender, EventArgs e)
        {
            DataUtils.fillMasterPilotTableAdapter(ref masterPilotTableAdapter, ESLMasterDB);

            contestPilotTableAdapter.Connection.ConnectionString = currentContest.getConnectionString();
            contestPilotTableAdapter.Fill(ESLScoreDB.Pilot);

            // Runs after both tables are filled and before the class lists are built, so whatever
            // it changes in the master Pilot table decides which pilots can be drawn.
            DataUtils.MakeContestPilotsUnavailable(ESLMasterDB.Pilot, ESLScoreDB.Pilot);

            novicePilots = ESLMasterDB.Pilot.Select("FlightClass = 0").ToList();
            sportsmenPilots = ESLMasterDB.Pilot.Select("FlightClass = 1").ToList();
            expertPilots = ESLMasterDB.Pilot.Select("FlightClass = 2").ToList();

            // Starts at 0 to match the track bar's default Value; the Scroll handlers keep the
            // label in step afterwards.
            novicesLabel.Text = "Novices: 0";
            // Capping Maximum at the list size keeps okButton_Click from asking for more pilots
            // than the list holds.
            novicesTrackBar.Maximum = novicePilots.Count();
    
            sportsmenLabel.Text = "Sportsmen: 0";
            sportsmenTrackBar.Maximum = sportsmenPilots.Count();

            expertsLabel.Text = "Experts: 0";
            expertsTrackBar.Maximum = expertPilots.Count();
        }

        private void novicesTrackBar_Scroll(object sender, EventArgs e)
        {
            novicesLabel.Text = "Novices: " + novicesTrackBar.Value.ToString();
        }

        private void sportsmenTrackBar_Scroll(object sender, EventArgs e)
        {
            sportsmenLabel.Text = "Sportsmen: " + sportsmenTrackBar.Value.ToString();
        }

        private void expertsTrackBar_Scroll(object sender, EventArgs e)
        {
            expertsLabel.Text = "Experts: " + expertsTrackBar.Value.ToString();
        }
    }
}
