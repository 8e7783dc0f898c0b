/*
 * Derives the short-circuit current from the transformer rating, bus voltage and percent
 * impedance, then divides it by the load current. The result is the ratio that selects a TDD limit
 * band.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    internal class ShortCircuitCurrentCalculator : IShortCircuitCurrent
    {
        public ShortCircuitCurrentCalculator(PhaseType phaseType, double nominalVoltage,
            double transformerCapacity, double transformerImpedance, double trafoLoadCurr)
        {
            _phaseType = phaseType;
            _nominalVoltage = nominalVoltage;
            _transformerCapacity = transformerCapacity;
            _transformerImpedance = transformerImpedance;
            _trafoLoadCurr = trafoLoadCurr;
        }

        public PhaseType PhaseType => _phaseType;

        private readonly PhaseType _phaseType;
        private readonly double _nominalVoltage;
        private readonly double _transformerCapacity;
        private readonly double _transformerImpedance;
        private readonly double _trafoLoadCurr;

        /// <summary>
        /// Three-phase adds a √3 factor; example: capacity 1000, voltage 480, impedance 5 gives
        /// 1,000,000 / (1.732 × 480 × 0.05) ≈ 24,056. Any other phase type throws
        /// NotImplementedException.
        /// </summary>
        public double CalculateShortCircuitCurrent()
        {
            if (_phaseType == PhaseType.SingleSplit)
            {
                // The single or split phase path uses no phase factor. Example: capacity
                // 1000, voltage 480, impedance 5 gives 1,000,000 / 24 ≈ 41,667.
                return _transformerCapacity * 1000 / (_nominalVoltage * _transformerImpedance / 100);
            }

            if (_phaseType == PhaseType.ThreePhase)
            {
                return _transformerCapacity * 1000 /
                       (Math.Sqrt(3) * _nominalVoltage * _transformerImpedance / 100);
            }

            throw new NotImplementedException("Phase type not supported for TDDCalculator");
        }

        /// <summary>
        /// Zero load current returns 0 instead of dividing; example: 24,056 / 1,000 ≈ 24, which
        /// sits in the [20, 50) band.
        /// </summary>
        public double CalculateCurrentRatio()
        {
            if (!_trafoLoadCurr.Equals(0))
            {
                return CalculateShortCircuitCurrent() / _trafoLoadCurr;
            }

            return 0;
        }
    }
}
