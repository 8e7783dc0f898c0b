/*
 * Presents another value measurement rescaled to a unit prefix chosen from its largest value. The
 * constructor and InvalidateCache run Recalculate, which sets _data, _scale and _unitInfo
 * together; Data, UnitInfo, Min and Max then read those fields. AsSafeArray recalculates again
 * from the wrapped measurement's Data and places the results around the positions that the wrapped
 * safe array marks with the NaN display value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class RescaledMeasurement : ValueMeasurement.ValueMeasurement
    {
        private readonly ValueMeasurement.ValueMeasurement _meas;
        private double _scale;
        private UnitInfo _unitInfo;
        private double[] _data;
        private readonly MeasurementIndexer<double, double> _indexer;

        public RescaledMeasurement(ValueMeasurement.ValueMeasurement original) : base(original)
        {
            _meas = original;
            _indexer = new DefaultGenericIndexer<double, double>(this);
            // Must run here so that _data and _unitInfo are set before any property reads them.
            Recalculate();
        }

        public override double[] AsSafeArray { get { return GetSafeArray(); } }

        /// <summary>
        /// Walks the wrapped safe array and the recalculated values together. Each run of the NaN
        /// display value is copied through, and each recalculated value, turned into its display
        /// value, goes into the next position after that run. With markers M, [M, x, M, y] and
        /// recalculated [a, b] give [M, a', M, b']. Recalculated values past the end of the result
        /// are dropped, and the last loop copies trailing markers.
        /// </summary>
        private double[] GetSafeArray()
        {
            var nanValues = _meas.AsSafeArray;
            var recalculate = Recalculate(_meas.Data as double[]);

            var result = new double[nanValues.Length];

            var valueDefinedAtNanPositions = PresentationOptions.ProcessingOptions.GetSafeDisplayValue(Double.NaN);

            int recalculateIdx = 0;
            int i = 0;

            for (; recalculateIdx < recalculate.Length; recalculateIdx++)
            {
                while (i < nanValues.Length && nanValues[i] == valueDefinedAtNanPositions)
                {
                    result[i++] = valueDefinedAtNanPositions;
                }

                if (i < result.Length)
                {
                    result[i] = PresentationOptions.ProcessingOptions.GetSafeDisplayValue(recalculate[recalculateIdx]);
                }

                i++;
            }

            while (i < nanValues.Length && nanValues[i] == valueDefinedAtNanPositions)
            {
                result[i++] = valueDefinedAtNanPositions;
            }

            return result;
        }

        private void Recalculate()
        {
            _data = Recalculate(_meas.Data as double[]);
        }

        /// <summary>
        /// Also overwrites _scale and _unitInfo, so each AsSafeArray read updates them. The largest
        /// value, multiplied by the ratio for the wrapped measurement's prefix, picks the new
        /// prefix, and _scale combines both ratios. When the prefix is unchanged, the input array
        /// itself is returned.
        /// </summary>
        private double[] Recalculate(double[] array)
        {
            var max = array.Max();
            var measUnitPerfix = _meas.UnitInfo.UnitPrefix;
            var measToRealRatio = PQConversion.GetRatioFromUnitPrefix(measUnitPerfix);
            var prefixInfo = new UnitPrefixInfo(max * measToRealRatio, 2d, true);
            _scale = prefixInfo.Ratio * measToRealRatio;
            _unitInfo = new UnitInfo(_meas.UnitInfo.Unit, prefixInfo.UnitPrefix);

            if (_unitInfo.UnitPrefix == measUnitPerfix)
            {
                return array;
            }

            var result = new double[array.Length];
            for(int i = 0; i < array.Length; i++)
            {
                result[i] = array[i] * _scale;
            }

            return result;
        }

        public override void InvalidateCache()
        {
            // The wrapped measurement is cleared first so that Recalculate reads its fresh data.
            _meas.InvalidateCache();
            base.InvalidateCache();
            Recalculate();
        }



        public override UnitInfo UnitInfo => _unitInfo;
        public override IList Data => _data;

        public override MeasurementIndexer<double, double> DefaultData => _indexer;

        public override double Max => _data.Max();

        public override double Min => _data.Min();
    }
}
