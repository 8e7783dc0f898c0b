/*
 * Wraps a value measurement and rescales its data to a unit prefix chosen from the data maximum.
 * Recalculate runs in the constructor and again on InvalidateCache, and it sets _scale, _unitInfo
 * and _data together; UnitInfo, Data, Scale, Min and Max then read these fields. AsSafeArray
 * rebuilds the scaled values on each call and places them back among the placeholders of the
 * original safe array.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Instrument.Setup;
using Elsalix.PowerView.Instrument.View;

namespace Elsalix.PowerView.Presentation
{
    public class RescaledMeasurement : ValueMeasurement
    {
        private ValueMeasurement _meas;
        private double _scale;
        private UnitInfo _unitInfo;
        private double[] _data;
        private MeasurementIndexer<double, double> _indexer;

        public RescaledMeasurement(ValueMeasurement original)
            : base(original)
        {
            _meas = original;
            _indexer = new DefaultGenericIndexer<double, double>(this);
            // This call must run here so that _data and _unitInfo are set before any property is
            // read.
            Recalculate();
        }

        private void Recalculate()
        {
            _data = Recalculate(_meas.Data as double[]);
        }

        public override double[] AsSafeArray
        {
            get
            {
                return GetSafeArray();
            }
        }

        private double[] GetSafeArray()
        {
            double[] originalArray = _meas.AsSafeArray;
            double[] adjusted = Recalculate(_meas.Data as double[]);

            double[] result = new double[originalArray.Length];

            // Entries in the original safe array that equal the safe display value for NaN are
            // gaps with no data sample, and they keep their positions in the result.
            double safe = PresentationOptions.ProcessingOptions.GetSafeDisplayValue(double.NaN);
            // For example, original [s, a, b, s] with adjusted [A, B] gives [s, A, B, s], with
            // each scaled value passed through GetSafeDisplayValue; the final while loop copies
            // the trailing s.
            int count = 0;
            int i = 0;

            // Loop through all recalculated values
            for (; count < adjusted.Length; i++)
            {
                // Copy provided safe place holders
                while (i < originalArray.Length && originalArray[i] == safe) result[i++] = safe;
                // Copy calculated results
                if (i < result.Length) result[i] = PresentationOptions.ProcessingOptions.GetSafeDisplayValue(adjusted[count]);
                count++;
            }
            while (i < originalArray.Length && originalArray[i] == safe) result[i++] = safe;
            return result;
        }

        private double[] Recalculate(double[] array)
        {
            // The wrapped Data must be a non-empty double[], because Max throws on an empty
            // sequence.
            double max = array.Max();
            var existingPrefix = _meas.UnitInfo.UnitPrefix;
            var p = PQConversion.GetRatioFromUnitPrefix(existingPrefix);

            var ex = new UnitPrefixInfo(max * p, 2.0, true);
            // _scale combines the existing prefix ratio p with the ratio of the newly chosen
            // prefix, since ex was built from max * p.
            _scale = ex.Ratio * p;

            _unitInfo =
                new UnitInfo(_meas.UnitInfo.Unit, ex.UnitPrefix);

            // When the prefix is unchanged, the input array itself is returned, so _data is then
            // the wrapped measurement's own array.
            if (_unitInfo.UnitPrefix == existingPrefix) return array;

            double[] arr = new double[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                arr[i] = array[i] * _scale;
            }
            return arr;
        }

        public override void InvalidateCache()
        {
            // The wrapped measurement is invalidated first so that Recalculate reads its refreshed
            // Data.
            _meas.InvalidateCache();
            base.InvalidateCache();
            Recalculate();
        }

        public double Scale
        {
            get
            {
                return _scale;
            }
        }

        public override UnitInfo UnitInfo
        {
            get
            {
                return _unitInfo;
            }
        }

        public override System.Collections.IList Data
        {
            get
            {
                return _data;
            }
        }

        public override MeasurementIndexer<double, double> DefaultData
        {
            get
            {
                return _indexer;
            }
        }

        public override double Max
        {
            get
            {
                return _data.Max();
            }
        }

        public override double Min
        {
            get
            {
                return _data.Min();
            }
        }

    }
}
