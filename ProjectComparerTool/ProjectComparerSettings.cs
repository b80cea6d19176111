namespace ProjectComparerTool
{
    /// <summary>
    /// The texts of the about box, read by XmlSerializer from the configuration item
    /// "ProjectComparer.Settings". Both are empty when nothing is configured.
    /// </summary>
    public class ProjectComparerSettings
    {
        public ProjectComparerSettings()
        {
            this.Copyright = string.Empty;
            this.VendorAddress = string.Empty;
        }

        public string Copyright { get; set; }

        public string VendorAddress { get; set; }
    }
}
