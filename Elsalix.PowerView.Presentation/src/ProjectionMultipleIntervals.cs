/*
 * Builds a MultipleIntervals from src together with a list holding the result of the given
 * function for each interval of src, in GetAllIntervals order. The helper is static because it
 * runs while the base constructor arguments are being evaluated.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class ProjectionMultipleIntervals : MultipleIntervals
    {
        public ProjectionMultipleIntervals(MultipleIntervals src, Func<ValueMeasurement, ValueMeasurement> valueMeasurementProjection)
            : base(src, GetMeasProjection(src, valueMeasurementProjection))
        {
        }

        private static List<ValueMeasurement> GetMeasProjection(MultipleIntervals multipleIntervals, Func<ValueMeasurement, ValueMeasurement> func)
        {
            var valueMeasurementProjection = new List<ValueMeasurement>();
            foreach (ValueMeasurement measurement in multipleIntervals.GetAllIntervals())
            {
                valueMeasurementProjection.Add(func(measurement));
            }
            
            return valueMeasurementProjection;
        }
    }
}
