/*
 * Computes chart distance-measurement grid data off the calling thread and publishes it, with its
 * measurement, through MarkersUpdated. The last published args are kept so Restore can raise them
 * again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer
{
    internal class ValueMeasurementDistanceRenderer
    {
        internal delegate void MarkersEventHandler(object sender, MarkersEventHandlerArgs args);
        public event MarkersEventHandler MarkersUpdated;

        private MarkersEventHandlerArgs _lastMarkers;

        internal async Task UpdateAsync(IChartData tipInfo)
        {
            // GetData runs on the thread pool. The await resumes on the caller's context if it has
            // one, and the event is raised there.
            var data = await Task.Run(() =>
            {
                return GetData(tipInfo);
            });

            OnMarkersUpdated(data, tipInfo.ChartDistanceMeasurement);
        }

        internal void Restore()
        {
            // Before the first UpdateAsync, _lastMarkers is null and subscribers receive null
            // args.
            MarkersUpdated?.Invoke(this, _lastMarkers);
        }

        private void OnMarkersUpdated(IList<ChartDistanceGridData> data, ChartDistanceMeasurement tipInfoChartDistanceMeasurement)
        {
            _lastMarkers = new MarkersEventHandlerArgs(data, tipInfoChartDistanceMeasurement);
            // Invalid markers still get computed, but the list is emptied before publishing, so
            // subscribers see no rows.
            if (!tipInfoChartDistanceMeasurement.AreMarkersValid)
            {
                _lastMarkers.Data.Clear();
            }

            Restore();
        }

        private static IList<ChartDistanceGridData> GetData(IChartData tipInfo)
        {
            var adapter = new ChartDistanceDataAdapter(tipInfo.ChannelAxisList, tipInfo.ChartDistanceMeasurement);
            return adapter.GetData();
        }
    }
}
