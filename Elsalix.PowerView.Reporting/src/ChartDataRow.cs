/*
 * One chart point: a timestamp and a value, null for a missing sample.
 */
using System;

namespace Elsalix.PowerView.Reporting
{
    public class ChartDataRow
    {
        public DateTime Time { get; set; }
        public float? Value { get; set; }
    }

}
