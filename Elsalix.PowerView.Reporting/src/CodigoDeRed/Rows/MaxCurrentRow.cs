namespace Elsalix.PowerView.Reporting.CodigoDeRed.Rows
{
    /// <summary>
    /// One of the highest currents of the current page: rank, time, value and phase.
    /// </summary>
    public class MaxCurrentRow : ReportRow
    {
        public string Id { get; set; }

        public string Time { get; set; }

        public string Value { get; set; }

        public string Phase { get; set; }
    }
}
