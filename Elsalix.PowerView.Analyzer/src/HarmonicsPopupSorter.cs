using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Orders the harmonic popup's intervals as HarmonicThdAxis lays out its slots: the harmonics by their number,
    /// then the THD last.
    /// </summary>
    internal class HarmonicsPopupSorter : IHarmonicsPopupSorter
    {
        public List<MultipleIntervals> SortByHarmonicNumber(IReadOnlyCollection<MultipleIntervals> phaseIntervals)
        {
            return phaseIntervals
                .OrderBy(i => i.QuantityInfo.IsHarmonic ? 0 : 1)
                .ThenBy(i => i.QuantityInfo.IsHarmonic ? i.QuantityInfo.HarmonicNumber : 0)
                .ToList();
        }
    }
}
