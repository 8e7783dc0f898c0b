/*
 * Copies the Measurement of each item in measData.Measurements into a new SmartQUList, in order,
 * casting each item to ISingleMeasurement.
 */
namespace Elsalix.PowerView.Instrument
{
    using Elsalix.PowerView.PQ;

    public static class ISingleMeasurementExtension
    {
        public static SmartQUList<IPQMeasurement> GetIPQMeasurements(this IMeasurementData measData)
        {
            var result = new SmartQUList<IPQMeasurement>();

            foreach (ISingleMeasurement measurement in measData.Measurements)
            {
                result.Add(measurement.Measurement);
            }

            return result;
        }
    }
}
