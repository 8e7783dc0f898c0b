namespace Elsalix.PowerView.Reporting.CodigoDeRed.Rows
{
    /// <summary>
    /// One line of the requirements page: the number and text of a requirement of the grid code
    /// and whether the measurement met it.
    /// </summary>
    public class ReportRequirementRow
    {
        public int Index { get; set; }

        public string Requirement { get; set; }

        public bool Passed { get; set; }

        /// <summary>
        /// The coloured passed or failed text.
        /// </summary>
        public string Result { get; set; }
    }
}
