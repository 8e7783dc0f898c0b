namespace Elsalix.PowerView.V3.Common.Xml.WaveformRecordFV18
{
    /// <summary>
    /// Interface for getting system nominal voltages.
    /// </summary>
    public interface IProjectRECORDSRECORD_RESULTSRESULTSSYSM
    {
        /// <summary>
        /// Gets/sets value for nominal voltage.
        /// </summary>
        string A { get; set; }


        /// <summary>
        /// Gets/sets type of system. 1P/3P
        /// </summary>
        string phase { get; set; }
    }
}
