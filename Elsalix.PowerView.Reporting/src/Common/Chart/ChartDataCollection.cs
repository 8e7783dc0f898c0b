/*
 * Turns a time array and one measurement into ChartDataRow items for a chart data source, and
 * records the extreme values while it builds them. Each time gets a row whose value is the
 * measurement value at the same index. A value that is not finite becomes a null Value, which
 * leaves a gap in the chart.
 */
using System;
using System.Collections;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Rows;

namespace Elsalix.PowerView.Reporting.Common.Chart;

public class ChartDataCollection : CollectionBase
{
    #region Constructor

    public ChartDataCollection(DateTime[] times, IPQMeasurement meas)
    {
        _times    = times;
        // A null measurement is replaced by a NaN for each time, so every row gets a null Value.
        // Otherwise the measurement array must have at least as many entries as times.
        _values   = meas != null ? meas.AsArray : Enumerable.Repeat(float.NaN, this._times.Length).ToArray();

        _min      = float.NaN;
        _max      = float.NaN;

        for (var index = 0; index < _times.Length; index++)
        {
            var currentValue  = _values[index];
            var dataRow       = new ChartDataRow()
            {
                Time = _times[index], Value = currentValue.IsFinite() ? currentValue : null
            };

            Add(dataRow);

            // The IsNaN check lets the first value seed Min and Max. A NaN never wins a
            // comparison, so NaNs are skipped once a number is held. For [NaN, 3, 1], Min goes
            // NaN, then 3, then 1. Min and Max stay NaN only when every value is NaN or times is
            // empty.
            if (currentValue < _min || float.IsNaN(_min))
            {
                _min = currentValue;
            }
            if (currentValue > _max || float.IsNaN(_max))
            {
                _max = currentValue;
            }
        }
    }

    #endregion

    #region Fields

    private readonly float[] _values;
    private readonly DateTime[] _times;

    private readonly float _min;
    private readonly float _max;

    #endregion

    #region Properties

    public float[] Values => _values;

    public DateTime[] Times => _times;

    public float Min => _min;

    public float Max => _max;

    #endregion

    #region Methods

    public void Add(ChartDataRow h) => List.Add(h);

    /// <summary>
    /// AddRange writes straight to InnerList, so CollectionBase's OnValidate and OnInsert hooks are
    /// not raised, unlike the other mutators, which go through List.
    /// </summary>
    public void AddRange(ChartDataRow[] h) => InnerList.AddRange(h);

    public bool Contains(ChartDataRow h) => List.Contains(h);

    public int IndexOf(ChartDataRow h) => List.IndexOf(h);

    public void Insert(int index, ChartDataRow h) => List.Insert(index, h);

    public void Remove(ChartDataRow h) => List.Remove(h);

    #endregion
}
