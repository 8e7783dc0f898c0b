/*
 * Wraps a NominalVoltageFacade built from fixed helpers and forwards each call to it, changing
 * only the boundary result. The constructor creates one BasicScaler that the range-by-value
 * provider and the normalizer share, and a boundary factory that splits on whether the voltage
 * ratio is 1. GetNormalizedBoundary expands kilo-prefixed ends into plain units, so its callers
 * get numbers without prefixes.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.NominalVoltageLogic.Base;
using Elsalix.PowerView.V3.Common.NominalVoltageLogic.Helpers;

namespace Elsalix.PowerView.V3.Common.NominalVoltageLogic
{
    public class DefaultNominalVoltageFacade : INominalVoltageFacade
    {
        private readonly INominalVoltageFacade _nominalVoltageFacade;

        /// <summary>
        /// Each instance builds its own set of helpers; nothing here is static or shared between
        /// instances.
        /// </summary>
        public DefaultNominalVoltageFacade()
        {
            var scaler = new BasicScaler();
            var boundryFactory = new NominalVoltageBoundryFactory(new NominalVoltageRatioOneBoundryFactory(),
                new NominalVoltageRatioLargerThanOneBoundryFactory());

            _nominalVoltageFacade = new NominalVoltageFacade(boundryFactory,
                new NominalVoltageDefaultValueProvider(),
                new RangeDefinitionFactory().Create(),
                new RangeDefinitionByValueProvider(scaler),
                new NominalVoltageNormalizer(scaler));
        }

        public ScalarValue GetNormalizedDefaultVolts(int voltageRatio, float deltaStar)
        {
            return _nominalVoltageFacade.GetNormalizedDefaultVolts(voltageRatio, deltaStar);
        }

        public NominalVoltageBoundryInfo GetNormalizedBoundary(int voltageRatio, float deltaStar)
        {
            // Only Kilo is expanded: a Start of 0.2 with StartPrefix Kilo becomes 200, while any
            // other prefix leaves the number as it is. The two-argument constructor then marks
            // both ends as having no prefix.
            var rangeInfo = _nominalVoltageFacade.GetNormalizedBoundary(voltageRatio, deltaStar);
            var start = rangeInfo.Start;
            var end = rangeInfo.End;
            if (rangeInfo.StartPrefix == UnitPrefix.Kilo)
            {
                start *= 1000;
            }
            if (rangeInfo.EndPrefix == UnitPrefix.Kilo)
            {
                end *= 1000;
            }
            return new NominalVoltageBoundryInfo(start, end);
        }

        public RangeDefinitionInfo GetRangeDefinitionForValue(float value, UnitPrefix prefix)
        {
            return _nominalVoltageFacade.GetRangeDefinitionForValue(value, prefix);
        }

        public ScalarValue GetNormalizedValue(float value, UnitPrefix prefix)
        {
            return _nominalVoltageFacade.GetNormalizedValue(value, prefix);
        }
    }
}
