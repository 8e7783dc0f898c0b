/*
 * Pairs each category label, such as a harmonic name, with the measurement value at the same
 * index, producing ColumnChartDataRow items for a column chart. The measurement must be non-null
 * and hold at least as many values as there are labels.
 */
using System.Collections;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Rows;

namespace Elsalix.PowerView.Reporting.Common.Chart;

public class ColumnChartDataCollection : CollectionBase
{
    #region Constructor

    public ColumnChartDataCollection(string[] values, IPQMeasurement meas)
    {
        _values = values;
        _meas = meas;

        for (int i = 0; i < _values.Length; i++)
        {
            this.Add(new ColumnChartDataRow { Time = _values[i], Value = Values[i]});
        }
    }
        

    #endregion

    #region Fields

    private readonly string[] _values;

    private readonly IPQMeasurement _meas;

    #endregion

    #region Properties

    /// <summary>
    /// Reads AsArray from the measurement on every access, including once per row in the
    /// constructor loop.
    /// </summary>
    public float[] Values => _meas.AsArray;

    public string[] Times => _values;

    #endregion

    #region Methods

    public void Add(ColumnChartDataRow h) => List.Add(h);

    #endregion
}
