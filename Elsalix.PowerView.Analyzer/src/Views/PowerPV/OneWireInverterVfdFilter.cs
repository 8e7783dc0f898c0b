using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Utils;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    /// <summary>
    /// Filter for one wire inverter vector fundamental data.
    /// </summary>
    class OneWireInverterVfdFilter : VfdFilterBase
    {
        /// <summary>
        /// Readings pass only when their phase number is 1 and their phase type is Normal.
        /// </summary>
        private static readonly int[] PhaseNumbers = { 1 };
        private const PhaseType PType = PhaseType.Phase;
        public OneWireInverterVfdFilter()
            : base(PType, PhaseNumbers)
        {
        }
    }
}
