/*
 * Turns a voltage ratio and delta-star factor, or a caller's value and prefix, into voltage
 * figures scaled to a suitable unit prefix. Each method first gets its raw number, asks the range
 * provider which range definition that number falls in, and then hands the value and that
 * definition to the normaliser, so the lookup must come before normalisation. Every lookup uses
 * the one injected set of range definitions, which is the only state the methods share. Results
 * come back as a totals voltage ScalarValue tagged with the chosen range's prefix or, for
 * boundaries, as start and end values each paired with its own prefix.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.NominalVoltageLogic.Base;
using Elsalix.PowerView.V3.Common.NominalVoltageLogic.Helpers;

namespace Elsalix.PowerView.V3.Common.NominalVoltageLogic
{
    public class NominalVoltageFacade : INominalVoltageFacade
    {
        private readonly INominalVoltageBoundryFactory _nominalVoltageBoundryFactory;
        private readonly INominalVoltageDefaultValueProvider _nominalVoltageDefaultValueProvider;
        /// <summary>
        /// Every lookup below uses this set, so changing it changes the range, and therefore the
        /// prefix, that each method picks.
        /// </summary>
        private readonly IEnumerable<RangeDefinitionInfo> _rangeDefinitionInfos;
        private readonly IRangeDefinitionByValueProvider _rangeDefinitionByValueProvider;
        private readonly INominalVoltageNormalizer _nominalVoltageNormalizer;

        public NominalVoltageFacade(INominalVoltageBoundryFactory nominalVoltageBoundryFactory, INominalVoltageDefaultValueProvider nominalVoltageDefaultValueProvider, IEnumerable<RangeDefinitionInfo> rangeDefinitionInfos, IRangeDefinitionByValueProvider rangeDefinitionByValueProvider, INominalVoltageNormalizer nominalVoltageNormalizer)
        {
            _nominalVoltageBoundryFactory = nominalVoltageBoundryFactory;
            _nominalVoltageDefaultValueProvider = nominalVoltageDefaultValueProvider;
            _rangeDefinitionInfos = rangeDefinitionInfos;
            _rangeDefinitionByValueProvider = rangeDefinitionByValueProvider;
            _nominalVoltageNormalizer = nominalVoltageNormalizer;
        }

        /// <summary>
        /// Default volts are ratio × 100 × deltaStar, rescaled to the prefix of the range that
        /// value falls in.
        /// </summary>
        public ScalarValue GetNormalizedDefaultVolts(int voltageRatio, float deltaStar)
        {
            var value = _nominalVoltageDefaultValueProvider.Get(voltageRatio, deltaStar);
            // The raw value is passed with UnitPrefix.None, so it is read as unprefixed before a
            // range and its prefix are chosen.
            var rangeDef = _rangeDefinitionByValueProvider.GetRangeDefinitionForValue(value, UnitPrefix.None,
                _rangeDefinitionInfos);
            var valueToSet = _nominalVoltageNormalizer.GetNormalisedValue(value, UnitPrefix.None,
                rangeDef);
            // The number is returned under the range's prefix, so a caller must read it together
            // with that prefix and not as plain volts.
            return new ScalarValue(new QuantityInfo(QuantityType.Voltage, PhaseType.Totals), rangeDef.Prefix,
                valueToSet);
        }

        /// <summary>
        /// Start and end are looked up separately, so they may end up with different prefixes.
        /// </summary>
        public NominalVoltageBoundryInfo GetNormalizedBoundary(int voltageRatio, float deltaStar)
        {
            var boundryInfo = _nominalVoltageBoundryFactory.Create(voltageRatio, deltaStar);
            var startRangeDef = _rangeDefinitionByValueProvider.GetRangeDefinitionForValue(boundryInfo.Start, UnitPrefix.None,
                _rangeDefinitionInfos);
            var endRangeDef = _rangeDefinitionByValueProvider.GetRangeDefinitionForValue(boundryInfo.End, UnitPrefix.None,
                _rangeDefinitionInfos);
            var end = _nominalVoltageNormalizer.GetNormalisedValue(boundryInfo.End, UnitPrefix.None,
                endRangeDef);
            var start = _nominalVoltageNormalizer.GetNormalisedValue(boundryInfo.Start, UnitPrefix.None,
                startRangeDef);
            return new NominalVoltageBoundryInfo(start, startRangeDef.Prefix, end, endRangeDef.Prefix);
        }

        /// <summary>
        /// The caller's prefix tells the provider how the incoming value is already scaled; the
        /// facade adds only its own range set.
        /// </summary>
        public RangeDefinitionInfo GetRangeDefinitionForValue(float value, UnitPrefix prefix)
        {
            return _rangeDefinitionByValueProvider.GetRangeDefinitionForValue(value, prefix, 
                _rangeDefinitionInfos);
        }

        public ScalarValue GetNormalizedValue(float value, UnitPrefix prefix)
        {
            var rangeDefinition = _rangeDefinitionByValueProvider.GetRangeDefinitionForValue(value, prefix,
                _rangeDefinitionInfos);

            // Unlike the other methods, the input here may already carry a prefix, and that prefix
            // is passed to both the lookup and the normaliser.
            double normalizedValue = _nominalVoltageNormalizer.GetNormalisedValue(value, prefix, rangeDefinition);
            // Rounded again with the range's decimal places; the normaliser has already rounded as
            // a float, so this mainly matches double precision.
            normalizedValue = Math.Round(normalizedValue, rangeDefinition.DecimalPlaces);

            return new ScalarValue(new QuantityInfo(QuantityType.Voltage, PhaseType.Totals), 
                rangeDefinition.Prefix,
                normalizedValue);
        }
    }
}
