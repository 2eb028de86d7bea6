/*
 * Shows the group-assignment rows in a ReportViewer using the embedded by-group report definition,
 * and can send the report to the printer. The constructor stores the parent form, the rows and a
 * preview flag. When the viewer's Load event fires, the handler builds a local report from the
 * embedded RDL and fills in its parameters and data. It then acts on the saved print-preview
 * setting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace com.ZenleTo.ESLScore
{
    public class GroupAssignmentsByGroupForm : Form
    {
        /// <summary>
        /// Supplies the current contest whose name and date head the report. The load handler reads
        /// it without a null check, so the three-argument constructor must be used before the form
        /// is shown.
        /// </summary>
        private ESLScoreForm eslScoreForm;
        private List<GroupAssignmentReportData> groupAssignments;
        /// <summary>
        /// When true, the Preview parameter carries a banner text; otherwise it gets an empty
        /// string.
        /// </summary>
        private bool previewMode;

        private System.ComponentModel.IContainer components = null;
        private ReportViewer rv;

        public GroupAssignmentsByGroupForm()
        {
            InitializeComponent();
        }

        public GroupAssignmentsByGroupForm(ESLScoreForm eslScoreForm, List<GroupAssignmentReportData> groupAssignments, bool previewMode)
        {
            InitializeComponent();
            this.eslScoreForm = eslScoreForm;
            this.groupAssignments = groupAssignments;
            this.previewMode = previewMode;
        }

        /// <summary>
        /// Hooked to the viewer's Load event rather than the form's, so it runs when the
        /// ReportViewer control itself loads.
        /// </summary>
        private void GroupAssignmentsByGroupForm_Load(object sender, EventArgs e)
        {
            // Reset returns the viewer to its defaults. The mode is then switched from the
            // designer's Remote to Local so the embedded definition can be loaded from a stream.
            this.rv.Reset();
            this.rv.ProcessingMode = ProcessingMode.Local;

            using Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("com.ZenleTo.ESLScore.Reports.GroupAssignmentsByGroup.rdl");
            this.rv.LocalReport.LoadReportDefinition(stream);
            List<ReportParameter> parameters = new List<ReportParameter>();
            parameters.Add(new ReportParameter("Contest", eslScoreForm.currentContest.getName()));
            parameters.Add(new ReportParameter("Date", eslScoreForm.currentContest.getDate()));
            parameters.Add(new ReportParameter("Preview", previewMode ? "*** PREVIEW ***" : ""));
            this.rv.LocalReport.SetParameters(parameters);
            rv.LocalReport.DisplayName = "Group Assignments By Group";
            // The name "GroupAssignments" has to match the dataset name declared in the RDL; each
            // list element becomes one report row.
            ReportDataSource rds = new ReportDataSource("GroupAssignments", groupAssignments);
            this.rv.LocalReport.DataSources.Add(rds);
            this.rv.SetDisplayMode(DisplayMode.PrintLayout);
            this.rv.RefreshReport();

            int copies = Properties.Settings.Default.GroupAssignmentCopies;
            // PREVIEW asks the user: answering No prints the copies and closes the form, while Yes
            // keeps the viewer open. AUTO_PRINT prints and closes without asking. Any other value
            // leaves the report on screen.
            switch (Properties.Settings.Default.PrintPreviewOption)
            {
                case (int)PrintPreviewOption.PREVIEW:
                    if (MessageBox.Show("Do you want to preview the report?", "Preview report?", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        new LocalReportPrinter().PrintIt(rv.LocalReport, copies);
                        this.Close();
                    }
                    break;
                case (int)PrintPreviewOption.AUTO_PRINT:
                    new LocalReportPrinter().PrintIt(rv.LocalReport, copies);
                    this.Close();
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the viewer is docked to fill the 1028 by 560 client area, and its Load
        /// event is tied to the report-building handler.
        /// </summary>
        private void InitializeComponent()
        {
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
            this.rv.Load += new EventHandler(this.GroupAssignmentsByGroupForm_Load);
            // 
            // GroupAssignmentsByGroupForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1028, 560);
            this.Controls.Add(this.rv);
            this.Name = "GroupAssignmentsByGroupForm";
            this.Text = "Group Assignments By Group";
            this.ResumeLayout(false);
        }
    }
}
