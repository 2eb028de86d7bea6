/*
 * Builds a pilot report card for a chosen set of pilots and shows or prints it in a local-mode
 * report viewer. On load the form closes with an error when any flight is unscored. Otherwise
 * GetReportData turns the contest standings into one flat row per selected pilot per round flight,
 * each paired with the best flight of the same group in that round. The rows feed an embedded
 * report definition as its data source. The saved print preview option then decides whether the
 * viewer stays open, the user is asked, or the report goes straight to the printer.
 */
using com.ZenleTo.ESLScore.ESLScoreDBTableAdapters;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Data;

namespace com.ZenleTo.ESLScore
{
    public partial class PilotReportCardForm : Form
    {
        /// <summary>
        /// Contest whose database connection and standings feed the report.
        /// </summary>
        private Contest contest;
        /// <summary>
        /// Ids of the pilots to include; flights of every other pilot are skipped.
        /// </summary>
        private List<int> pilotIDList;
        /// <summary>
        /// Source of the contest name and date passed to the report as parameters.
        /// </summary>
        private ESLScoreForm calriVioForm;

        /// <summary>
        /// Leaves contest, pilotIDList and calriVioForm null, yet Load dereferences them, so a form
        /// that is shown must come from the three-argument constructor.
        /// </summary>
        public PilotReportCardForm()
        {
            InitializeComponent();
        }

        public PilotReportCardForm(Contest contest, List<int> pilotIDList, ESLScoreForm calriVioForm)
        {
            InitializeComponent();
            this.contest = contest;
            this.pilotIDList = pilotIDList;
            this.calriVioForm = calriVioForm;
        }

        private void PilotReportCardForm_Load(object sender, EventArgs e)
        {
            FlightsByRoundTableAdapter flightTableAdapter = new FlightsByRoundTableAdapter();
            flightTableAdapter.Connection = contest.getConnection();
            var flightRows = flightTableAdapter.GetAllFlights().Cast<ESLScoreDB.FlightsByRoundRow>();
            // A single flight with FlightIsScored other than 1 anywhere in the contest, not only
            // among the chosen pilots, stops the report.
            if (flightRows.Where(flight => flight.FlightIsScored != 1).Count() > 0)
            {
                MessageBox.Show("Unscored flights exist - correct and retry", "Cannot Print Pilot Report Cards", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }

            List<PilotReportCardRow> reportData;

            // An UnscoredException while building the rows gets the same message and close as the
            // check above.
            try {
                reportData = GetReportData();
            } catch (UnscoredException) {
                MessageBox.Show("Unscored flights exist - correct and retry", "Cannot Print Pilot Report Cards", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }
            this.rv.Reset();
            this.rv.ProcessingMode = Microsoft.Reporting.WinForms.ProcessingMode.Local;
            using Stream rdlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("com.ZenleTo.ESLScore.Reports.PilotReportCard.rdl");
            this.rv.LocalReport.LoadReportDefinition(rdlStream);

            List<ReportParameter> parameters = new List<ReportParameter>();
            // The names Contest and Date must match parameters declared in the embedded report
            // definition.
            parameters.Add(new ReportParameter("Contest", calriVioForm.currentContest.getName()));
            parameters.Add(new ReportParameter("Date", calriVioForm.currentContest.getDate()));
            this.rv.LocalReport.SetParameters(parameters);

            this.rv.LocalReport.DisplayName = "PilotReportCard";
            // The data source name must match the dataset name the report definition expects, or
            // the rows are not bound.
            ReportDataSource reportDataSource = new ReportDataSource("PilotReportCard", reportData);
            this.rv.LocalReport.DataSources.Add(reportDataSource);

            this.rv.SetDisplayMode(Microsoft.Reporting.WinForms.DisplayMode.PrintLayout);
            this.rv.RefreshReport();

            // Every print path below sends exactly one copy.
            int copies = 1;
            // A setting value matching none of the three cases leaves the viewer open, as
            // ALWAYS_PREVIEW does.
            switch (Properties.Settings.Default.PrintPreviewOption)
            {
                case (int)PrintPreviewOption.PREVIEW: // ask always
                    // Answering No prints without preview and closes the form; Yes leaves the
                    // rendered report on screen.
                    if (MessageBox.Show("Do you want to preview the report?", "Preview report?",
                        MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        LocalReportPrinter localReportPrinter = new LocalReportPrinter();
                        localReportPrinter.PrintIt(rv.LocalReport, copies);
                        Close();
                    }
                    break;
                case (int)PrintPreviewOption.ALWAYS_PREVIEW: // always preview it
                    break;
                case (int)PrintPreviewOption.AUTO_PRINT: // Don't preview it - just default print
                    LocalReportPrinter localReportPrinter2 = new LocalReportPrinter();
                    localReportPrinter2.PrintIt(rv.LocalReport, copies);
                    Close();
                    break;
            }
        }

        /// <summary>
        /// Walks every round of the standings detail and, for each flight by a selected pilot,
        /// fills one row with that flight's time and scores plus the best flight of the same group
        /// in the same round. Rows come out in the round and flight enumeration order, and the list
        /// is empty when no selected pilot has a flight.
        /// </summary>
        private List<PilotReportCardRow> GetReportData()
        {
            List<PilotReportCardRow> theRows = new List<PilotReportCardRow>();

            StandingsDetail sd = Standings.getStandingsDetail(contest, false, -1, true, true );
            foreach (KeyValuePair<int, List<StandingsFlight>> round in sd.roundDictionary) {
                foreach (var sdf in round.Value) {

                    if (pilotIDList.Contains(sdf.PilotId) ) {
                        // this is a pilot that we care about
                        PilotReportCardRow prc = new PilotReportCardRow();
                        prc.PilotId = sdf.PilotId;
                        // Names appear as "Last, First".
                        prc.PilotName = sd.pilotDictionary[sdf.PilotId].LastName + ", " + sd.pilotDictionary[sdf.PilotId].FirstName;
                        prc.Round = sdf.RoundNumber;
                        prc.Group = sdf.GroupCode;

                        // Minutes are unpadded and seconds padded to two digits, so 3 minutes 7
                        // seconds becomes "3:07".
                        prc.YourFlight = String.Format("{0}:{1:00}", sdf.FlightMinutes, sdf.FlightSeconds);
                        prc.YourLand = sdf.LandingScore;
                        prc.FlightScore = sdf.NormalizedFlightScore;
                        prc.LandScore = sdf.NormalizedLandingScore;
                        prc.RoundScore = sdf.NormalizedScore;

                        // The group always contains sdf itself, so First never sees an empty
                        // sequence; OrderByDescending is stable, so on a tie in NormalizedScore
                        // the flight listed first in the round wins.
                        StandingsFlight sfBest = round.Value.Where(bf => bf.GroupCode == sdf.GroupCode).OrderByDescending(bf => bf.NormalizedScore).First();
                        prc.BestFlight = String.Format("{0}:{1:00}", sfBest.FlightMinutes, sfBest.FlightSeconds);
                        prc.BestLand = sfBest.LandingScore;
                        prc.TopPilot = sd.pilotDictionary[sfBest.PilotId].LastName + ", " + sd.pilotDictionary[sfBest.PilotId].FirstName;

                        theRows.Add(prc);
                    }
                }
            }

            return theRows;

        }



        /// <summary>
        /// Flat row type bound to the report; its property names are the field names the report
        /// definition reads.
        /// </summary>
        public class PilotReportCardRow
        {
            public int PilotId { get; set; }
            public string PilotName { get; set; }
            public int Round { get; set; }
            public string Group { get; set; }
            public string YourFlight { get; set; }
            public int YourLand { get; set; }
            public double FlightScore { get; set; }
            public double LandScore { get; set; }
            public double RoundScore { get; set; }
            public string BestFlight { get; set; }
            public int BestLand { get; set; }
            public string TopPilot { get; set; }

            public PilotReportCardRow() { }
        }

    }
}
