using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Utils;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    /// <summary>
    /// Filter for two wire vector fundamental data.
    /// </summary>
    class TwoWireVfdFilter : VfdFilterBase
    {
        /// <summary>
        /// Only phases 1 and 2 pass, and only with the Normal phase type; phase 3 is rejected.
        /// </summary>
        private static readonly int[] PhaseNumbers = { 1, 2};
        private const PhaseType PType = PhaseType.Phase;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TwoWireVfdFilter()
            : base(PType, PhaseNumbers)
        {
        }
    }
}
