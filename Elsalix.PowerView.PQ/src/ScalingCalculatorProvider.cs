/*
 * Chooses how a measurement's samples and feature values are rescaled: inverter efficiency with a
 * sensor efficiency type is divided by the ratio, and every other measurement is multiplied by it.
 */
namespace Elsalix.PowerView.PQ
{
    public static class ScalingCalculatorProvider
    {
        public static ISignalRescalingCalculator GetCalculator(PQMeasurement measurement)
        {
            // The sensor check walks from the measurement up to its parent record's properties.
            if (measurement.QuantityInfo.QuantityType == QuantityType.InverterEfficiency && measurement.ParentChannel.ParentRecord.ParentPQDataSingleRecord.PQRecordProperties.InverterEfficiencyType == InverterEfficiencyType.Sensor)
            {
                return new SpecificSignalRescalingCalculator();
            }
            return new DefaultSignalRescalingCalculator();
        }

        private class DefaultSignalRescalingCalculator : ISignalRescalingCalculator
        {
            public void Rescale(PQMeasurement measurement, float ratio)
            {
                // Samples are scaled in place through AsArray, then the feature values get the
                // same factor.
                for (int i = 0; i < measurement.AsArray.Length; i++)
                {
                    measurement.AsArray[i] *= ratio;
                }
                measurement.FeatureValues.Rescale((float)ratio);
            }
        }

        private class SpecificSignalRescalingCalculator : ISignalRescalingCalculator
        {
            public void Rescale(PQMeasurement measurement, float ratio)
            {
                // With a ratio of 1000 each sample is multiplied by 0.001, the inverse of the
                // default path.
                float invRatio = 1 / ratio;
                for (int i = 0; i < measurement.AsArray.Length; i++)
                {
                    measurement.AsArray[i] *= invRatio;
                }
                measurement.FeatureValues.Rescale((float)invRatio);
            }
        }
    }
}
