// Stand-in for Microsoft.Reporting.WinForms.Warning of the Microsoft ReportViewer runtime.
namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// A problem found while rendering.
    /// </summary>
    public sealed class Warning
    {
    }
}
