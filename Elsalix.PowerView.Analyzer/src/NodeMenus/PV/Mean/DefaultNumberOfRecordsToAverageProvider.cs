/*
 * Record count to average: the time span's whole seconds divided by a fixed record duration,
 * whatever the node.
 */
using System;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    public class DefaultNumberOfRecordsToAverageProvider : INumberOfRecordsToAverageProvider
    {
        private readonly int _durationSeconds;

        public DefaultNumberOfRecordsToAverageProvider(int durationSeconds)
        {
            _durationSeconds = durationSeconds;
        }

        public int Get(TimeSpan timeSpan, DataNode loggingData)
        {
            // The cast truncates before the integer division, so 900.7 s over 3 s gives 300.
            return (int) timeSpan.TotalSeconds/_durationSeconds;
        }
    }
}
