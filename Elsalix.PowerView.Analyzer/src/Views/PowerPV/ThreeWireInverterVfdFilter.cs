using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Utils;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    /// <summary>
    /// Filter for three wire inverter vector fundamental data.
    /// </summary>
    class ThreeWireInverterVfdFilter : VfdFilterBase
    {
        /// <summary>
        /// Delta phase type means these numbers select the three line-to-line phases, not
        /// line-to-neutral ones.
        /// </summary>
        private static readonly int[] PhaseNumbers = { 1, 2, 3 };
        private const PhaseType PType = PhaseType.Line;
        public ThreeWireInverterVfdFilter()
            : base(PType, PhaseNumbers)
        {
        }
    }
}
