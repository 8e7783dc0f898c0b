using Elsalix.PowerView.PQ;
using System;
using System.Collections;
using System.Linq;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    /// <summary>
    /// Measurement with ability to make changes to data, by assigning
    /// projection to the update function.
    /// </summary>
    public class ProjectionValueMeasurement : ValueMeasurement.ValueMeasurement
    {
        private double[] _data;
        private float[] _floatData;
        private readonly float[] _initialArray;
        private readonly MeasurementIndexer<double, double> _indexer;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectionValueMeasurement"/> class by
        /// copying into a new instance from an existing value measurement, with projections defined.
        /// </summary>
        /// <param name="originalMeasurement">The original measurement.</param>
        /// <param name="projection">Projection implemented as a delegate.For example: source => source; does nothing, so does not have to be
        /// assigned, since this is the default behavior. source => source * 2; multiplies all values by two.</param>
        public ProjectionValueMeasurement(ValueMeasurement.ValueMeasurement originalMeasurement,
            Func<double[], double[]> projection) : base(originalMeasurement)
        {
            _indexer = new DefaultGenericIndexer<double, double>(this);
            Projection = projection;
            // The source array is kept and projected lazily when data is first read, or again
            // whenever the cache is invalidated.
            _initialArray = originalMeasurement.Array;
        }

        /// <summary>
        /// Gets the projection and caches it.
        /// </summary>
        private void GetProjection()
        {
            // Min and max are recalculated along with the data so they match the current
            // projection.
            _data = GetProjection(_initialArray);
            _floatData = ToFloat(_data);
            _min = GetMin();
            _max = GetMax();
        }

        /// <summary>
        /// Gets the projection from a source array.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>The projected array.</returns>
        protected virtual double[] GetProjection(double[] source)
        {
            return Projection(source);
        }

        /// <summary>
        /// The float source is widened to double before projecting, and the result is narrowed back
        /// to float for Array.
        /// </summary>
        private double[] GetProjection(float[] source)
        {
            double[] inMemory = new double[source.Length];
            for (int i = 0; i < source.Length; i++)
            {
                inMemory[i] = source[i];
            }

            return GetProjection(inMemory);
        }

        private float[] ToFloat(double[] source)
        {
            float[] floatInMemory = new float[source.Length];
            for (int i = 0; i < source.Length; i++)
            {
                floatInMemory[i] = (float) source[i];
            }

            return floatInMemory;
        }

        /// <summary>
        /// Invalidates the cache and recalculates the projection.
        /// </summary>
        public override void InvalidateCache()
        {
            base.InvalidateCache();
            GetProjection();
        }

        /// <summary>
        /// Gets the projected data as a float array, calculating it on first access.
        /// </summary>
        public override float[] Array
        {
            get
            {
                if (_floatData == null)
                {
                    GetProjection();
                }

                return _floatData;
            }
        }

        /// <summary>
        /// Gets the projected data.
        /// </summary>
        /// <value>
        /// The projected data.
        /// </value>
        protected double[] ProjectedData
        {
            get { return Data as double[]; }
        }

        public override IList Data
        {
            get
            {
                if (_data == null)
                {
                    GetProjection();
                }

                return _data;
            }
        }

        public override MeasurementIndexer<double, double> DefaultData
        {
            get { return _indexer; }
        }

        /// <summary>
        /// Subclasses can override Projection; the constructor assigns only the getter's backing
        /// field, so an override ignores the delegate passed in.
        /// </summary>
        protected virtual Func<double[], double[]> Projection { get; } = DoNothing;

        private static double[] DoNothing(double[] source)
        {
            return source;
        }

        private double _min = Double.NaN;

        private double GetMax()
        {
            double[] projection = ProjectedData;
            if (projection.Length == 0)
            {
                return 0;
            }

            // Max starts from the first value even if it is NaN or infinite, and only finite
            // larger values replace it.
            double max = projection[0];
            for (int i = 1; i < projection.Length; i++)
            {
                if (double.IsNaN(projection[i]) || double.IsInfinity(projection[i]) || max >= projection[i])
                {
                    continue;
                }

                max = projection[i];
            }

            return max;
        }

        private double GetMin()
        {
            double[] projection = ProjectedData;
            if (projection.Length == 0)
            {
                return 0;
            }

            // Min starts from the first finite value, or 0 when none is finite; an empty array
            // also returns 0.
            double min = projection.FirstOrDefault(x => x.IsFinite());
            for (int i = 1; i < projection.Length; i++)
            {
                if (!projection[i].IsFinite() || min <= projection[i])
                {
                    continue;
                }

                min = projection[i];
            }

            return min;
        }

        private double _max = Double.NaN;

        public override double Min
        {
            get
            {
                // NaN marks a value not yet calculated, so a cached NaN result is calculated again
                // on every read.
                if (Double.IsNaN(_min))
                {
                    _min = GetMin();
                }

                return _min;
            }
        }

        public override double Max

        {
            get
            {
                if (Double.IsNaN(_max))
                {
                    _max = GetMax();
                }

                return _max;
            }
        }
    }
}
