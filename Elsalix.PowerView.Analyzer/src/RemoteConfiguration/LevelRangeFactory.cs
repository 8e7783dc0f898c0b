/*
 * Picks the range calculation for a trigger source, giving each call a new floor rounding with
 * transient denominators.
 */
using System;
using Elsalix.PowerView.PQ.PV;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class LevelRangeFactory : IlevelRangeFactory
    {
        public ILevelRange GetRange(PVTriggerEnum triggerSource, int trikot, double ratio, bool areClampsSmart)
        {
            var rounding = new RoundingToFloor(new TransientRoundingCriteria());

            switch (triggerSource)
            {
                case PVTriggerEnum.LEVELU:
                case PVTriggerEnum.LEVELI:
                    return new LevelRange(rounding, areClampsSmart, trikot, ratio);
                case PVTriggerEnum.ENVELOPE:
                    return new EnvelopeRange(rounding, areClampsSmart, ratio);
                // Only LEVELU, LEVELI and ENVELOPE are handled, and any other source throws
                // NotImplementedException. The Xt range classes are never returned from here.
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
