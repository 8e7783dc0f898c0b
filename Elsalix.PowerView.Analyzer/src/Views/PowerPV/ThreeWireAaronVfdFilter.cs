using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Utils;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    /// <summary>
    /// Filter for three wirre aaron vector fundamental data.
    /// </summary>
    class ThreeWireAaronVfdFilter : VfdFilterBase
    {
        /// <summary>
        /// Delta phase type with numbers 1 to 3, so only line-to-line readings pass.
        /// </summary>
        private static readonly int[] PhaseNumbers = {1, 2, 3};
        private const PhaseType PType = PhaseType.Line;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ThreeWireAaronVfdFilter()
            : base(PType, PhaseNumbers)
        {
        }
    }
}
