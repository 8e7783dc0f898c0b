/*
 * Supplies a fixed short-circuit current instead of computing one, so the ratio depends only on
 * the given current and load.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    internal class ShortCircuitCurrentPredefined : IShortCircuitCurrent
    {
        public ShortCircuitCurrentPredefined(PhaseType phaseType, double transformerLoadCurrent,
            double shortCircuitCurrent)
        {
            _phaseType = phaseType;
            _transformerLoadCurrent = transformerLoadCurrent;
            _shortCircuitCurrent = shortCircuitCurrent;
        }

        public PhaseType PhaseType => _phaseType;

        private readonly PhaseType _phaseType;
        private readonly double _transformerLoadCurrent;
        private readonly double _shortCircuitCurrent;

        public double CalculateShortCircuitCurrent()
        {
            return _shortCircuitCurrent;
        }

        /// <summary>
        /// Zero load returns 0; example: 2,000 / 100 = 20, which the inclusive lower bound places
        /// in [20, 50) rather than [0, 20).
        /// </summary>
        public double CalculateCurrentRatio()
        {
            if (!_transformerLoadCurrent.Equals(0))
            {
                return _shortCircuitCurrent / _transformerLoadCurrent;
            }

            return 0;
        }
    }
}
