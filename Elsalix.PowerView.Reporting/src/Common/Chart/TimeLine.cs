/*
 * A constant line at a fixed time whose constructor sets it to vertical orientation, so it crosses
 * the time axis.
 */
using System;
using System.Drawing;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Stimulsoft.Report.Chart;

namespace Elsalix.PowerView.Reporting.Common.Chart
{
    internal record TimeLine : ConstantLine<DateTime>
    {
        public TimeLine(DateTime value, Color color) : base(value, color)
        {
            Orientation = StiConstantLines.StiOrientation.Vertical;
        }
    }
}
