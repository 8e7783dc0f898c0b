/*
 * Applies per-measurement aggregation to the PQ channels under a tree node. The filter decides
 * which nodes the enumerator yields, and the record-count provider gives the group size for each
 * channel. The algorithm provider picks min, max, average or RMS processing from the measurement's
 * interval type, and that processing is then run on the measurement's array.
 */
using System;
using Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    public class MeanMeasurementProccessor
    {
        private readonly IFilter<DataNode> _filter;
        private readonly ILoggedDataEnumeratorFactory _loggedDataEnumeratorFactory;
        private readonly IProcessAlgorithmProvider _processAlgorithmProvider;
        private readonly INumberOfRecordsToAverageProvider _numberOfRecordsToAverageProvider;

        public MeanMeasurementProccessor(IFilter<DataNode> filter,
            ILoggedDataEnumeratorFactory loggedDataEnumeratorFactory,
            IProcessAlgorithmProvider processAlgorithmProvider,
            INumberOfRecordsToAverageProvider numberOfRecordsToAverageProvider)
        {
            _filter = filter;
            _loggedDataEnumeratorFactory = loggedDataEnumeratorFactory;
            _processAlgorithmProvider = processAlgorithmProvider;
            _numberOfRecordsToAverageProvider = numberOfRecordsToAverageProvider;
        }

        public void ProccessData(TimeSpan timespan, DataNode dataNode)
        {
            // With LoggedDataEnumeratorFactory, the tree walk runs only when the foreach below
            // starts.
            var channels = _loggedDataEnumeratorFactory.Get(dataNode, _filter);

            foreach (var currentChannel in channels)
            {
                // The cast relies on each yielded node carrying a PQChannel, which
                // LoggedDataEnumerator guarantees.
                var pqChannel = (PQ.PQChannel)currentChannel.ActualData;

                foreach (var currentMeasurement in pqChannel.PQMeasurements)
                {
                    var numberOfRecuds = _numberOfRecordsToAverageProvider.Get(timespan, currentChannel);
                    // A null algorithm means the interval type has no rule, and that measurement
                    // is left untouched.
                    _processAlgorithmProvider.Get(currentMeasurement, currentChannel)?.Process(numberOfRecuds, currentMeasurement.AsArray);
                }
            }
        }
    }

    /// <summary>
    /// Maps a time span and a channel node to the number of records per group.
    /// </summary>
    public interface INumberOfRecordsToAverageProvider
    {
        int Get(TimeSpan timeSpan, DataNode loggingData);
    }
}
