/*
 * Collects the parts of a PQ quantity description through chained setters and turns them into a
 * PQChannel whose QuantityInfo uses the phase wiring fixed at construction. Phase type and number
 * may be given directly or parsed from a phase name by QuantityInfoProvider. Fields keep their
 * last values across builds, and any field never set is passed as its type's default.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Utils;

namespace Elsalix.PowerView.V3.Common.Xml
{
    public class PQChannelBuilder
    {
        private readonly PhaseWiring _phaseWiring;
        private int _harmonicNumber;
        private bool _isHarmonicListSnapshot;
        private IntervalType _intervalType;
        private QuantityType _qType;
        private PhaseType _phaseType;
        private AdditionalQuantityInfo _additionalQuantityInfo;
        private int _phaseNumber;
        private readonly IProvideQuantityInfo _quantityInfoProvider;

        public PQChannelBuilder(PhaseWiring phaseWiring)
        {
            _phaseWiring = phaseWiring;
            _quantityInfoProvider = new QuantityInfoProvider();
        }

        /// <summary>
        /// Returns this same instance without clearing earlier values, so a reused builder carries
        /// settings from the previous channel into the next.
        /// </summary>
        public PQChannelBuilder StartBuilding()
        {
            return this;
        }

        public PQChannelBuilder WithHarmonicNumber(int value)
        {
            _harmonicNumber = value;
            return this;
        }

        public PQChannelBuilder WithIsHarmonicListSnapshot(bool value)
        {
            _isHarmonicListSnapshot = value;
            return this;
        }

        public PQChannelBuilder WithIntervalType(IntervalType value)
        {
            _intervalType = value;
            return this;
        }

        public PQChannelBuilder WithQuantityType(QuantityType value)
        {
            _qType = value;
            return this;
        }

        public PQChannelBuilder WithAdditionalQuantityInfo(AdditionalQuantityInfo value)
        {
            _additionalQuantityInfo = value;
            return this;
        }

        public PQChannelBuilder WithPhaseType(PhaseType value)
        {
            _phaseType = value;
            return this;
        }

        public PQChannelBuilder WithPhaseNumber(int value)
        {
            _phaseNumber = value;
            return this;
        }

        public PQChannelBuilder WithPhaseType(string value)
        {
            // Keeps only the phase type from the parsed name; pass the same name to
            // WithPhaseNumber(string) to take its number too.
            _phaseType = _quantityInfoProvider.GetPhaseTypeOrNumberFromName(value).PhaseType;
            return this;
        }

        public PQChannelBuilder WithPhaseNumber(string value)
        {
            _phaseNumber = _quantityInfoProvider.GetPhaseTypeOrNumberFromName(value).PhaseNumber;
            return this;
        }

        public PQChannel Build()
        {
            // Reads the fields at call time, so setter order does not matter and the builder can
            // be built again after one field changes.
            return new PQChannel(new QuantityInfo(
                _qType,
                _phaseType,
                _phaseNumber,
                _intervalType,
                _phaseWiring,
                _harmonicNumber,
                _isHarmonicListSnapshot,
                _additionalQuantityInfo));
        }

    }
}
