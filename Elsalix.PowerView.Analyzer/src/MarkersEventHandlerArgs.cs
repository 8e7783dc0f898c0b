/*
 * Event arguments that carry a list of chart distance grid data and one chart distance
 * measurement, both set once in the constructor and read-only afterward.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Analyzer
{
    internal class MarkersEventHandlerArgs : EventArgs
    {
        public IList<ChartDistanceGridData> Data { get; }
        public ChartDistanceMeasurement TipInfoChartDistanceMeasurement { get; }

        /// <summary>
        /// Stores both arguments as given, without null checks, so the handler sees the caller's
        /// own list instance.
        /// </summary>
        public MarkersEventHandlerArgs(IList<ChartDistanceGridData> data, ChartDistanceMeasurement tipInfoChartDistanceMeasurement)
        {
            Data = data;
            TipInfoChartDistanceMeasurement = tipInfoChartDistanceMeasurement;
        }
    }
}
