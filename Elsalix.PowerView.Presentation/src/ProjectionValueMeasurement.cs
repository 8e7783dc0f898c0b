/*
 * Wraps a measurement and exposes a transformed view of its values. The float array read from the
 * original at construction is converted to double and passed through the projection function. The
 * result is cached as double data, a float copy, a minimum and a maximum. The first read of Array
 * or Data computes them and InvalidateCache recomputes them at once; Min and Max compute on demand
 * while their field is still NaN.
 */
using System;
using System.Collections;

namespace Elsalix.PowerView.Presentation
{
    public class ProjectionValueMeasurement : ValueMeasurement
    {
        /// <summary>
        /// Subclasses may override this property or GetProjection(double[]) to change the
        /// transform.
        /// </summary>
        protected virtual Func<double[], double[]> Projection
        {
            get 
            {
                return _projection;
            }
        }

        /// <summary>
        /// Identity transform that returns the same array instance it receives.
        /// </summary>
        private static double[] DoNothing(double[] source)
        {
            return source;
        }

        public ProjectionValueMeasurement(ValueMeasurement originalMeasurement) : this(originalMeasurement, DoNothing) { }

        private readonly Func<double[], double[]> _projection = DoNothing;
        private double[] _data;
        private float[] _floatData;
        /// <summary>
        /// The array obtained from the original at construction; each recomputation reads this one
        /// and does not ask the original again.
        /// </summary>
        private float[] _initialArray;
        private MeasurementIndexer<double, double> _indexer;

        /// <summary>
        /// NaN marks a value that has not been computed yet.
        /// </summary>
        private double _min = double.NaN;
        private double _max = double.NaN;

        public ProjectionValueMeasurement(ValueMeasurement originalMeasurement, Func<double[], double[]> projection) : base(originalMeasurement)
        {
            _indexer = new DefaultGenericIndexer<double, double>(this);

            _projection = projection;
            _initialArray = originalMeasurement.Array;
        }

        private void GetProjection()
        {
            // _data must be assigned before GetMin and GetMax run, because they read it through
            // ProjectedData, and Data would otherwise re-enter this method.
            _data = GetProjection(_initialArray);
            _floatData = ToFloat(_data);
            _min = GetMin();
            _max = GetMax();
        }

        protected virtual double[] GetProjection(double[] source)
        {
            return Projection(source);
        }

        private double[] GetProjection(float[] source)
        {
            var converted = new double[source.Length];
            for (var i = 0; i < source.Length; i++)
            {
                converted[i] = source[i];
            }
            return GetProjection(converted);
        }

        private float[] ToFloat(double[] source)
        {
            var converted = new float[source.Length];
            for (var i = 0; i < source.Length; i++)
            {
                converted[i] = (float)source[i];
            }
            return converted;
        }

        public override void InvalidateCache()
        {
            base.InvalidateCache();
            // Recomputes eagerly right after the base cache is cleared.
            GetProjection();
        }

        public override float[] Array
        {
            get
            {
                if (_floatData == null) GetProjection();
                return _floatData;
            }
        }

        protected double[] ProjectedData
        {
            get { return Data as double[]; }
        }

        public override IList Data
        {
            get
            {
                if (_data == null) GetProjection();
                return _data;
            }
        }

        public override MeasurementIndexer<double, double> DefaultData 
        { 
            get { return _indexer; }
        }

        private double GetMax()
        {
            var measurements = ProjectedData;
            // Empty data gives 0. After the first element, NaN and infinite values are skipped, so
            // [3, NaN, 7, 1] gives a maximum of 7 and a minimum of 1.
            if (measurements.Length == 0) return 0;
            var currentMax = measurements[0];
            for (var i = 1; i < measurements.Length; i++)
            {
                if (double.IsNaN(measurements[i]) || double.IsInfinity(measurements[i]))
                    continue;
                if (currentMax < measurements[i]) currentMax = measurements[i];
            }
            return currentMax;
        }

        private double GetMin()
        {
            var measurements = ProjectedData;
            if (measurements.Length == 0) return 0;
            var currentMin = measurements[0];
            for (var i = 1; i < measurements.Length; i++)
            {
                if (double.IsNaN(measurements[i]) || double.IsInfinity(measurements[i]))
                    continue;
                if (currentMin > measurements[i]) currentMin = measurements[i];
            }
            return currentMin;
        }

        public override double Min
        {
            get
            {
                if (double.IsNaN(_min)) _min = GetMin();
                return _min;
            }
        }

        public override double Max
        {
            get
            {
                if (double.IsNaN(_max)) _max = GetMax();
                return _max;
            }
        }
    }
}
