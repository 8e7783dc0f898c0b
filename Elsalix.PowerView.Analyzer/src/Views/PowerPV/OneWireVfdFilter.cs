using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Utils;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    /// <summary>
    /// Filter for one wire vector fundamental data.
    /// </summary>
    class OneWireVfdFilter : VfdFilterBase
    {
          /// <summary>
          /// Only phase 1 passes, and only with the Normal phase type.
          /// </summary>
          private static readonly int[] PhaseNumbers = { 1 };
        private const PhaseType PType = PhaseType.Phase;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public OneWireVfdFilter()
            : base(PType, PhaseNumbers)
        {
        }
    }
}
