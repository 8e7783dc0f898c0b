/*
 * Supplies the channel ratios, clamp data and wiring needed to scale one quantity. ScalingData is
 * a read-only set of values taken from an intermediate data's settings for the quantity's phase.
 * ScalingDataWrapper overrides the voltage ratio or range on top of any IScalingData and forwards
 * every other member to its parent. Because wrappers accept any IScalingData, they can wrap other
 * wrappers, stacking overrides.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public class ScalingData : IScalingData
    {
        public PQChannelRatio VoltageRatio => _voltageRatio;

        public PQChannelRatio CurrentRatio => _currentRatio;

        public PQClampData ClampData => _clampData;

        public QuantityInfo QuantityInfo => _quantityInfo;

        public WiringConfiguration WiringConfiguration => _wiringConfiguration;

        private readonly PQChannelRatio _voltageRatio, _currentRatio;
        private readonly PQClampData _clampData;
        private readonly QuantityInfo _quantityInfo;
        private readonly WiringConfiguration _wiringConfiguration;

        public ScalingData(QuantityInfo quantityInfo,
            PQChannelRatio voltageRatio, PQChannelRatio currentRatio, PQClampData clampData,
            WiringConfiguration wiringConfig)
        {
            _quantityInfo = quantityInfo;
            _clampData = clampData;
            _voltageRatio = voltageRatio;
            _currentRatio = currentRatio;
            _wiringConfiguration = wiringConfig;
        }

        public static ScalingData FromIntermediateData(IntermediateData intermediateData, QuantityInfo quantityInfo)
        {
            // A phase-3 quantity reads the phase-3 ratios and clamp, while a Metric quantity reads
            // phase 1 whatever its PhaseNumber.
            int phaseNumberForScaling = quantityInfo.PhaseNumber;

            // for type metrics we need phase 1 scaling
            // since the value from the measurement is averaged the range is the same for all phases
            if (quantityInfo.PhaseType == PhaseType.Metric)
            {
                phaseNumberForScaling = 1;
            }


            PQChannelRatio voltageRatio = intermediateData.Settings.GetVoltageRatioByPhaseNumber(phaseNumberForScaling);
            PQChannelRatio currentRatio = intermediateData.Settings.GetCurrentRatioByPhaseNumber(phaseNumberForScaling);
            PQClampData clampData = intermediateData.Settings.GetClampDataByPhaseNumber(phaseNumberForScaling);
            WiringConfiguration wiringConfig = intermediateData.Settings.WiringConfiguration;
            return new ScalingData(quantityInfo, voltageRatio, currentRatio, clampData,
                wiringConfig);
        }
    }

    class ScalingDataWrapper : IScalingData
    {
        private readonly IScalingData _parent;
        private readonly PQChannelRatio _voltageRatio;

        private ScalingDataWrapper(IScalingData parent, double newVoltageRatio)
        {
            _parent = parent;
            // Sets Ratio on a new PQChannelRatio built from the parent's ratio, rather than on the
            // parent's own instance.
            _voltageRatio = new PQChannelRatio(parent.VoltageRatio) {Ratio = newVoltageRatio};
        }

        private ScalingDataWrapper(IScalingData parent, PQChannelRatio voltage)
        {
            _parent = parent;
            _voltageRatio = voltage;
        }

        public static ScalingDataWrapper SetVoltageRatio(IScalingData parent, double newVoltageRatio)
        {
            return new ScalingDataWrapper(parent, newVoltageRatio);
        }

        /// <summary>
        /// Starts from this wrapper's VoltageRatio, so an earlier range override becomes the base
        /// for the new ratio.
        /// </summary>
        public ScalingDataWrapper SetVoltageRatio(double newVoltageRatio)
        {
            return SetVoltageRatio(this, newVoltageRatio);
        }

        public static ScalingDataWrapper SetVoltageRange(IScalingData parent, double newVoltageRange)
        {
            var pqChannelRatio = new PQChannelRatio(parent.VoltageRatio) {Range = newVoltageRange};
            return new ScalingDataWrapper(parent, pqChannelRatio);
        }

        public ScalingDataWrapper SetVoltageRange(double newVoltageRange)
        {
            return SetVoltageRange(this, newVoltageRange);
        }

        #region IScalingData Members

        /// <summary>
        /// Every member except VoltageRatio is read from the parent at each access.
        /// </summary>
        public PQClampData ClampData => _parent.ClampData;

        public PQChannelRatio CurrentRatio => _parent.CurrentRatio;

        public QuantityInfo QuantityInfo => _parent.QuantityInfo;
        public PQChannelRatio VoltageRatio => _voltageRatio ?? _parent.VoltageRatio;

        public WiringConfiguration WiringConfiguration => _parent.WiringConfiguration;

        #endregion
    }
}
