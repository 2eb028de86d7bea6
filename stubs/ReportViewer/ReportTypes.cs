// Stand-in for the report types of Microsoft.Reporting.WinForms (Microsoft Report Viewer), which is
// not available here: ProcessingMode, DisplayMode, ReportParameter, ReportDataSource,
// ReportDataSourceCollection and LocalReport. Reports are not rendered from .rdl definitions; the
// viewer and LocalReportPrinter show the parameters and data sources plainly.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;

namespace Microsoft.Reporting.WinForms
{
    public enum ProcessingMode
    {
        Local,
        Remote
    }

    public enum DisplayMode
    {
        Normal,
        PrintLayout
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Values.Add(value);
        }

        public string Name { get; set; }
        public StringCollection Values { get; } = new StringCollection();
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }

    public class LocalReport
    {
        public string DisplayName { get; set; } = "";
        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();

        /// <summary>
        /// The parameters set so far (stand-in only: read by the viewer and LocalReportPrinter).
        /// </summary>
        public List<ReportParameter> Parameters { get; } = new List<ReportParameter>();

        /// <summary>
        /// No definition is rendered here, so the stream (null when no .rdl is embedded) is ignored.
        /// </summary>
        public void LoadReportDefinition(Stream reportDefinition)
        {
        }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter parameter in parameters)
            {
                Parameters.RemoveAll(p => p.Name == parameter.Name);
                Parameters.Add(parameter);
            }
        }
    }
}
