/*
 * One saved channel description; activating a filter checks the leaves that match all four of
 * these values.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    public class TreeNodeFilterElement
    {
        public int HarmonicNumber { get; set; }
        public int PhaseNumber { get; set; }
        public PhaseType PhaseType { get; set; }
        public QuantityType QuantityType { get; set; }
    }
}
