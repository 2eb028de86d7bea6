/*
 * Shows timer worksheets as a local report built from worksheet rows the caller supplies together
 * with the main form. The form's Load handler loads the embedded definition and sets the Contest
 * and Date parameters from the main form's current contest. It then binds the rows and prints,
 * asks or displays according to the print preview setting. The number of copies comes from the
 * same GroupAssignmentCopies setting that the group assignment reports use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace com.ZenleTo.ESLScore
{
    public class GroupAssignmentsTimerWorksheetsForm : Form
    {
        private ESLScoreForm eslScoreForm;
        /// <summary>
        /// Bound to the report unchanged; no rows are built or reordered in this form.
        /// </summary>
        List<TimerWorksheetsReportData> timerWorksheetsReportData;
        private IContainer components = null;
        private ReportViewer rv;

        /// <summary>
        /// Builds only the controls: eslScoreForm and the worksheet rows stay null, and the Load
        /// handler reads both.
        /// </summary>
        public GroupAssignmentsTimerWorksheetsForm() {
            InitializeComponent();
        }

        public GroupAssignmentsTimerWorksheetsForm(ESLScoreForm eslScoreForm, List<TimerWorksheetsReportData> timerWorksheetsReportData) {
            InitializeComponent();
            this.eslScoreForm = eslScoreForm;
            this.timerWorksheetsReportData = timerWorksheetsReportData;
        }

        private void GroupAssignmentsTimerWorksheetsForm_Load(object sender, EventArgs e) {
            // Reset clears earlier viewer state. Local mode is then needed because the definition
            // is an embedded resource, not a report on a server.
            rv.Reset();
            rv.ProcessingMode = ProcessingMode.Local;
            using var report = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream
                ("com.ZenleTo.ESLScore.Reports.GroupAssignmentsTimerWorksheets.rdl");
            rv.LocalReport.LoadReportDefinition(report);

            var reportParameters = new List<ReportParameter>();
            // Parameter names must match those declared in the loaded definition; Contest gets the
            // contest's name.
            reportParameters.Add(new ReportParameter("Contest", eslScoreForm.currentContest.getName()));
            reportParameters.Add(new ReportParameter("Date", eslScoreForm.currentContest.getDate()));
            rv.LocalReport.SetParameters(reportParameters);

            rv.LocalReport.DisplayName = "Timer Worksheets";
            // Unlike the group assignment forms, this data source is named
            // TimerWorksheetsReportData, which must match the dataset name in this definition.
            var timerWorksheetsReportDataSource = new ReportDataSource("TimerWorksheetsReportData", timerWorksheetsReportData);
            rv.LocalReport.DataSources.Add(timerWorksheetsReportDataSource);

            rv.SetDisplayMode(DisplayMode.PrintLayout);
            rv.RefreshReport();

            // Properties is written out because this file has no using directive for the
            // Properties namespace.
            var copies = Properties.Settings.Default.GroupAssignmentCopies;
            switch (Properties.Settings.Default.PrintPreviewOption) {
                case (int)PrintPreviewOption.AUTO_PRINT: {
                        LocalReportPrinter printer = new LocalReportPrinter();
                        printer.PrintIt(rv.LocalReport, copies);
                        Close();
                        break;
                    }
                case (int)PrintPreviewOption.ALWAYS_PREVIEW: {
                        // do nothing, report is currently displayed
                        break;
                    }
                case (int)PrintPreviewOption.PREVIEW: {
                        // No prints and closes the form; Yes keeps the worksheets on screen.
                        if (MessageBox.Show("Do you want to preview the report?", "Preview report?", MessageBoxButtons.YesNo) == DialogResult.No) {
                            LocalReportPrinter printer = new LocalReportPrinter();
                            printer.PrintIt(rv.LocalReport, copies);
                            Close();
                        }
                        break;
                    }
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The form's Load event runs the build handler, and the viewer fills the whole client
        /// area.
        /// </summary>
        private void InitializeComponent() {
            this.rv = new ReportViewer();
            this.SuspendLayout();
            // 
            // rv
            // 
            this.rv.Dock = DockStyle.Fill;
            this.rv.Location = new Point(0, 0);
            this.rv.Name = "rv";
            this.rv.Size = new Size(1028, 560);
            this.rv.TabIndex = 0;
            // 
            // GroupAssignmentsTimerWorksheetsForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1028, 560);
            this.Controls.Add(this.rv);
            this.Name = "GroupAssignmentsTimerWorksheetsForm";
            this.Text = "Timer Worksheets";
            this.Load += new EventHandler(this.GroupAssignmentsTimerWorksheetsForm_Load);
            this.ResumeLayout(false);
        }
    }
}
