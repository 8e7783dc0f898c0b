/*
 * Maps a quantity's phase type and phase number to an R/S/T label.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ
{
    public class PhaseToRstMapper
    {
        private readonly IDictionary<PhaseType, string[]> _mapper = new Dictionary<PhaseType, string[]>
            {
                {PhaseType.Phase, new[] {"N", "R", "S", "T"}},
                {PhaseType.Line, new[] {"", "RS", "ST", "TR"}},
                {PhaseType.Totals, new[] {"Tot"}}
            };

        public string Get(QuantityInfo qInfo)
        {
            return _mapper[qInfo.PhaseType][qInfo.PhaseNumber];
        }
    }
}
