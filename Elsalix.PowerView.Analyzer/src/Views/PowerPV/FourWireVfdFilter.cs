using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Utils;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    /// <summary>
    /// Filter for four wire vector fundamental data.
    /// </summary>
    class FourWireVfdFilter : VfdFilterBase
    {
        /// <summary>
        /// All three phases pass, but only with the Normal phase type; Delta readings are rejected.
        /// </summary>
        private static readonly int[] PhaseNumbers = { 1, 2, 3 };
        private const PhaseType PType = PhaseType.Phase;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FourWireVfdFilter()
            : base(PType, PhaseNumbers)
        {
        }
    }
}
