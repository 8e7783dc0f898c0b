using System;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    /// <summary>
    /// Abstraction for gettting the number of records to average give a timespan.
    /// </summary>
    public interface INumberOfRecordsToAverageProvider
    {
        /// <summary>
        /// Get the number of necessary records for averaging.
        /// </summary>
        /// <param name="timeSpan">The time span object.</param>
        /// <param name="loggingData">The parent node of the logged data.</param>
        /// <returns>The required number of records for computing average.</returns>
        int Get(TimeSpan timeSpan, DataNode loggingData);
    }
}
