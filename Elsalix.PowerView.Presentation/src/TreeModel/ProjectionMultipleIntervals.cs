using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    /// <summary>
    /// Measurement where intervals have projection defined 
    /// </summary>
    public class ProjectionMultipleIntervals : MultipleIntervals
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectionMultipleIntervals"/> class.
        /// </summary>
        /// <param name="src">Source intervals.</param>
        /// <param name="valueMeasurementProjection">Measurement projection.</param>
        public ProjectionMultipleIntervals(MultipleIntervals src,
            Func<ValueMeasurement.ValueMeasurement, ValueMeasurement.ValueMeasurement> valueMeasurementProjection) : base(src,
            GetMeasProjection(src, valueMeasurementProjection))
        {
            // Empty constructor
        }

        /// <summary>
        /// Applies the projection to each interval in the order GetAllIntervals returns them, so
        /// the result lines up with the source intervals.
        /// </summary>
        private static List<ValueMeasurement.ValueMeasurement> GetMeasProjection(MultipleIntervals multipleIntervals,
            Func<ValueMeasurement.ValueMeasurement, ValueMeasurement.ValueMeasurement> func)
        {
            List<ValueMeasurement.ValueMeasurement> projection = new List<ValueMeasurement.ValueMeasurement>();
            foreach (ValueMeasurement.ValueMeasurement meas in multipleIntervals.GetAllIntervals())
            {
                projection.Add(func.Invoke(meas));
            }

            return projection;
        }
    }
}
