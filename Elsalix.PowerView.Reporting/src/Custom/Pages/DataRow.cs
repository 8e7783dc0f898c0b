namespace Elsalix.PowerView.Reporting.Custom.Pages
{
    /// <summary>
    /// Row of the custom report's "Data" table: a measurement's description and its minimum,
    /// maximum and average, formatted alike.
    /// </summary>
    public class DataRow
    {
        public string Description { get; set; }
        public string Min { get; set; }
        public string Max { get; set; }
        public string Avg { get; set; }
    }
}
