// Stand-in for Microsoft.Reporting.WinForms.ReportDataSource and its collection of the Microsoft ReportViewer runtime.
namespace Microsoft.Reporting.WinForms
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Names the data a report's data set reads.
    /// </summary>
    public sealed class ReportDataSource
    {
        public ReportDataSource(string name, object dataSourceValue)
        {
            this.Name = name;
            this.Value = dataSourceValue;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }
    }

    /// <summary>
    /// The data sources of a report.
    /// </summary>
    public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }
}
