/*
 * Shows a report of per-pilot label rows, where each row carries two strings that list the pilot's
 * rounds and, for each round, the group and winch. The two-argument constructor stores the main
 * form and the assignment rows. The form's Load handler then loads an embedded report definition
 * and fills its Contest and Date parameters from the main form's current contest. It builds the
 * label rows from the assignments and binds them to the report. Depending on the print preview
 * setting, it then prints the report and closes the form, or leaves it on screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.ZenleTo.ESLScore.Properties;
using Microsoft.Reporting.WinForms;

namespace com.ZenleTo.ESLScore
{
    public class GroupAssignmentsByPilotLabelsForm : Form
    {
        private ESLScoreForm eslScoreForm;
        /// <summary>
        /// Rows as passed in, one per assignment. Load reads them as the source of label rows and
        /// again to collect each pilot's rounds.
        /// </summary>
        private List<GroupAssignmentReportData> groupAssignments;
        /// <summary>
        /// Built in Load from groupAssignments and bound to the report, so it stays null until the
        /// form loads.
        /// </summary>
        private List<GroupAssignmentLabelReportData> groupAssignmentLabels;
        private IContainer components = null;
        private ReportViewer rv;

        /// <summary>
        /// Builds only the controls: eslScoreForm and groupAssignments stay null, and the Load
        /// handler reads both.
        /// </summary>
        public GroupAssignmentsByPilotLabelsForm() {
            InitializeComponent();
        }

        public GroupAssignmentsByPilotLabelsForm(ESLScoreForm eslScoreForm, List<GroupAssignmentReportData> groupAssignments) {
            InitializeComponent();
            this.eslScoreForm = eslScoreForm;
            this.groupAssignments = groupAssignments;
        }

        private void GroupAssignmentsByPilotLabelsForm_Load(object sender, EventArgs e) {
            // Reset returns the viewer to its default state. ProcessingMode is then set to Local
            // because InitializeComponent set it to Remote, and this report renders an embedded
            // definition with in-memory data.
            rv.Reset();
            rv.ProcessingMode = ProcessingMode.Local;
            // GetManifestResourceStream returns null if this name does not match an embedded
            // resource exactly.
            using var report = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream
                  ("com.ZenleTo.ESLScore.Reports.GroupAssignmentsByPilotLabels.rdl");
            rv.LocalReport.LoadReportDefinition(report);

            // SetParameters accepts only parameters declared in the loaded definition, which is
            // why this comes after LoadReportDefinition.
            var reportParameters = new List<ReportParameter>();
            reportParameters.Add(new ReportParameter("Contest", eslScoreForm.currentContest.getDescription()));
            reportParameters.Add(new ReportParameter("Date", eslScoreForm.currentContest.getDate()));
            rv.LocalReport.SetParameters(reportParameters);

            rv.LocalReport.DisplayName = "Group Assignments By Pilot Labels";
            groupAssignmentLabels = groupAssignments.Select(ga => new GroupAssignmentLabelReportData()
            {
                RoundNumber = ga.RoundNumber,
                PilotId = ga.PilotId,
                ShortName = ga.ShortName,
                PilotSortId = ga.PilotSortId
            }).Distinct().ToList();

            // Each row's labels are rebuilt from every assignment of the same pilot, in ascending
            // round order, so all rows of one pilot carry the same two strings.
            foreach (var galrd in groupAssignmentLabels)
            {
                galrd.Label1 = "";
                galrd.Label2 = "";
                foreach (var ga in groupAssignments.Where(ga => ga.PilotId == galrd.PilotId).OrderBy(ga => ga.RoundNumber))
                {
                    // Round 2 becomes " 2   ", made of a space, the number left-aligned in three
                    // characters, and a space: five characters per round.
                    galrd.Label1 += string.Format(" {0,-3:0} ", ga.RoundNumber);
                    // Group code A with winch 3 becomes "A:3  ". With a one-character group code,
                    // each entry is also five characters wide and lines up under its round number
                    // in Label1.
                    galrd.Label2 += string.Format("{0}:{1,-2} ", ga.GroupCode, ga.WinchNumber);
                }
            }

            // The name GroupAssignments must match the dataset name in the report definition, or
            // the rows do not bind.
            var groupAssignmentsDataSource = new ReportDataSource("GroupAssignments", groupAssignmentLabels); 
            rv.LocalReport.DataSources.Add(groupAssignmentsDataSource);

            rv.SetDisplayMode(DisplayMode.PrintLayout);
            rv.RefreshReport();

            // Settings values with no matching case below leave the report displayed, just as
            // ALWAYS_PREVIEW does.
            var copies = Settings.Default.GroupAssignmentCopies;
            switch (Settings.Default.PrintPreviewOption)
            {
                case (int)PrintPreviewOption.AUTO_PRINT:
                    {
                        LocalReportPrinter printer = new LocalReportPrinter();
                        printer.PrintIt(rv.LocalReport, copies);
                        Close();
                        break;
                    }
                case (int)PrintPreviewOption.ALWAYS_PREVIEW:
                    {
                        // do nothing, report is currently displayed
                        break;
                    }
                case (int)PrintPreviewOption.PREVIEW:
                    {
                        // Answering No prints at once and closes the form. Yes leaves the report
                        // in the viewer.
                        if (MessageBox.Show("Do you want to preview the report?", "Preview report?", MessageBoxButtons.YesNo) == DialogResult.No)
                        {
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

        private void InitializeComponent() {
            this.rv = new ReportViewer();
            this.SuspendLayout();
            // 
            // rv
            // 
            this.rv.Dock = DockStyle.Fill;
            this.rv.Location = new Point(0, 0);
            this.rv.Name = "rv";
            this.rv.ProcessingMode = ProcessingMode.Remote;
            this.rv.Size = new Size(1028, 560);
            this.rv.TabIndex = 0;
            // 
            // GroupAssignmentsByPilotLabelsForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1028, 560);
            this.Controls.Add(this.rv);
            this.Name = "GroupAssignmentsByPilotLabelsForm";
            this.Text = "Group Assignments By Pilot Labels";
            this.Load += new EventHandler(this.GroupAssignmentsByPilotLabelsForm_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Row type bound to the report. The report reads its public properties by name, so they
        /// must match the field names in the definition.
        /// </summary>
        private class GroupAssignmentLabelReportData
        {
            public int RoundNumber { get; set; }
            public int PilotId { get; set; }
            public string ShortName { get; set; }
            public int PilotSortId { get; set; }
            /// <summary>
            /// Round numbers of every round the pilot flies.
            /// </summary>
            public string Label1 { get; set; }
            /// <summary>
            /// Group code and winch for each round, in the same order as Label1.
            /// </summary>
            public string Label2 { get; set; }
        }
    }
}
