/*
 * Builds a phase-A row from samples: signed max and min, RMS as the mean, and the RMS of the
 * smallest 95% of values taken in signed order.
 */
using System.Linq;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.Reporting.PV.Chinese.DataRow;

namespace Elsalix.PowerView.Reporting.PV.Chinese.Page4
{
    internal class RowType4Builder
    {
        /// <summary>
        /// The 95% cut uses integer division: 10 samples give 950/100 = 9, so only the largest one
        /// is dropped.
        /// </summary>
        public ThreePhaseMinMaxRow Build(float[] data)
        {
            return new ThreePhaseMinMaxRow
            {
                MaximumA = EnumerableHelper.Max(data),
                MinimumA = EnumerableHelper.Min(data),
                MeanA = (float)data.RootMeanSquare(),
                ProbabilityA = (float)data.OrderBy(y => y).Take(data.Count() * 95 / 100).ToArray().RootMeanSquare()
            };
        }
    }
}
