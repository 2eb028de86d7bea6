// Stand-in for Microsoft.Reporting.WinForms.ReportViewer (Microsoft Report Viewer control), which
// is not available here. RefreshReport shows the report's name and parameters above one grid per
// data source, listing its rows. Its toolbar's Print button prints the shown report as the report
// forms print it without preview (LocalReportPrinter), one copy.
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer : UserControl
    {
        private TabControl sourceTabs = new TabControl() { Dock = DockStyle.Fill };
        private Label heading = new Label() { Dock = DockStyle.Top, AutoSize = true };

        public ReportViewer()
        {
            Controls.Add(sourceTabs);
            Controls.Add(heading);
            ToolStrip toolbar = new ToolStrip() { Dock = DockStyle.Top };
            toolbar.Items.Add("Print", null, (sender, e) => new com.ZenleTo.ESLScore.LocalReportPrinter().PrintIt(LocalReport, 1));
            Controls.Add(toolbar);
        }

        private bool loaded;

        /// <summary>
        /// Raises Load once: Mono raises a UserControl's Load twice when its form is shown, and
        /// the report forms print on Load.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            if (!loaded)
            {
                loaded = true;
                base.OnLoad(e);
            }
        }

        public ProcessingMode ProcessingMode { get; set; } = ProcessingMode.Local;
        public LocalReport LocalReport { get; private set; } = new LocalReport();

        /// <summary>
        /// Back to a fresh LocalReport in local mode, with nothing shown.
        /// </summary>
        public void Reset()
        {
            LocalReport = new LocalReport();
            ProcessingMode = ProcessingMode.Local;
            heading.Text = "";
            sourceTabs.TabPages.Clear();
        }

        public void SetDisplayMode(DisplayMode mode)
        {
        }

        public void RefreshReport()
        {
            heading.Text = string.Join("\n", new[] { LocalReport.DisplayName }.Concat(
                LocalReport.Parameters.Select(p => p.Name + ": " + string.Join(", ", p.Values.Cast<string>()))));
            sourceTabs.TabPages.Clear();
            foreach (ReportDataSource source in LocalReport.DataSources)
            {
                DataGridView grid = new DataGridView()
                {
                    Dock = DockStyle.Fill,
                    ReadOnly = true,
                    AllowUserToAddRows = false,
                    AllowUserToDeleteRows = false,
                    DataSource = source.Value
                };
                TabPage page = new TabPage(source.Name);
                page.Controls.Add(grid);
                sourceTabs.TabPages.Add(page);
            }
        }
    }
}
