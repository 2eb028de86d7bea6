/*
 * Builds the standings report with round history for the round chosen in the standings dialog,
 * then prints or previews it. When the viewer loads, it fetches scoring details using the class
 * and prior-round options from the saved settings, and unscored flights end with an error and
 * close. Otherwise an embedded report definition is bound to those details with contest name and
 * date parameters. The print-preview setting then decides whether the report prints at once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

#nullable enable
namespace com.ZenleTo.ESLScore
{
    public partial class StandingsWithRoundHistoryForm : Form
    {
        private ESLScoreForm? eslScoreForm;
        private int selectedRound = 0;

        public StandingsWithRoundHistoryForm()
        {
            InitializeComponent();
        }

        public StandingsWithRoundHistoryForm(int selectedRound, ESLScoreForm eslScoreForm)
        {
            InitializeComponent();
            this.eslScoreForm  = eslScoreForm;
            this.selectedRound = selectedRound;
        }

        /// <summary>
        /// Wired to the ReportViewer's Load event rather than the form's, so it runs when the
        /// viewer control loads.
        /// </summary>
        private void StandingsWithRoundHistoryForm_Load(object sender, EventArgs e)
        {
            List<ScoringDetail>? report;
            try
            {
                report = Standings.getScoringDetails(eslScoreForm!.currentContest!, this.selectedRound, 8,
                                                     Properties.Settings.Default.StandingsReportCombinedOption,
                                                     Properties.Settings.Default.StandingsReportSeparateOption,
                                                     Properties.Settings.Default.StandingsIncludePrior);
            }
            catch (UnscoredException)
            {
                // Closing and returning here stops the viewer from being set up without data.
                MessageBox.Show("Unscored flights exist - correct and retry", "Cannot Print Scoring Detail Report",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }

            rv!.Reset();  // also clears flights from previous, cancelled print requests

            // Switches from the designer's Remote mode so the viewer renders the embedded
            // definition locally.
            rv.ProcessingMode = ProcessingMode.Local;
            using System.IO.Stream? reportDefinition = System.Reflection.Assembly.GetExecutingAssembly().
                                                 GetManifestResourceStream("com.ZenleTo.ESLScore.Reports.StandingsWithRoundHistory.rdl");
            // The using declaration keeps the resource stream open until Load returns, which is
            // after the definition has been read from it.
            rv.LocalReport.LoadReportDefinition(reportDefinition);
            List<ReportParameter> paramList = new List<ReportParameter>();
            // Parameter names, like the ScoringDetail data source name below, must match those
            // declared in the report definition.
            paramList.Add(new ReportParameter("Contest", eslScoreForm!.currentContest!.getName()!));
            paramList.Add(new ReportParameter("Date", eslScoreForm!.currentContest!.getDate()!));
            rv.LocalReport.SetParameters(paramList);
            rv.LocalReport.DisplayName = "Standings with Round History";
            ReportDataSource scoringDetailDataSource = new ReportDataSource("ScoringDetail", report);
            rv.LocalReport.DataSources.Add(scoringDetailDataSource);
            rv.SetDisplayMode(DisplayMode.PrintLayout);
            rv.RefreshReport();
            // The copy count saved by the standings dialog is used on whichever print path runs.
            int copies = Properties.Settings.Default.StandingsReportCopies;
            // AUTO_PRINT prints and closes without a preview, and ALWAYS_PREVIEW leaves the preview
            // open. On PREVIEW, Yes previews and No prints. Any other value also leaves the preview open.
            switch (Properties.Settings.Default.PrintPreviewOption)
            {
                case (int)PrintPreviewOption.AUTO_PRINT:
                    LocalReportPrinter printer = new LocalReportPrinter();
                    printer.PrintIt(rv!.LocalReport, copies);
                    Close();
                    break;

                case (int)PrintPreviewOption.ALWAYS_PREVIEW:
                    break;

                case (int)PrintPreviewOption.PREVIEW:
                    if (MessageBox.Show("Do you want to preview the report?", "Preview report?", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        LocalReportPrinter localReportPrinter = new LocalReportPrinter();
                        localReportPrinter.PrintIt(rv!.LocalReport, copies);
                        Close();
                    }
                    break;
            }
        }
    }
}
