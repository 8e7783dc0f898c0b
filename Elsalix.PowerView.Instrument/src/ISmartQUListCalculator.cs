/*
 * One-method contract that takes a measurement and its existing scalars and returns a SmartQUList
 * of ScalarValue.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public interface ISmartQUListCalculator
    {
        SmartQUList<ScalarValue> GetCalculatedValues(ISingleMeasurement measurement, SmartQUList<ScalarValue> existingScalars);
    }
}
