/*
 * Declares plotting measurements over an array of timestamps into the report chart named by
 * plotName, with or without constant limit lines. VoltagePage uses the overload with limit lines
 * and passes the VoltageChart name.
 */
#region

using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Chart;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

#endregion

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    internal interface IChartPlotter
    {
        void TimePlot(StiReport report, DateTime[] dateTime,
            IEnumerable<IPQMeasurement> measurements, string plotName,
            IEnumerable<IConstantLine> limitLines);

        void TimePlot(StiReport report, DateTime[] dateTime, IEnumerable<IPQMeasurement> measurements, string plotName);
    }
}
