/*
 * Picks a level range for a trigger source: voltage and current levels share one range type built
 * from trikot and ratio, while envelope gets another that takes no trikot.
 */
using System;
using Elsalix.PowerView.PQ.PV;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class LevelRangeXtFactory : IlevelRangeFactory
    {
        public ILevelRange GetRange(PVTriggerEnum triggerSource, int trikot, double ratio, bool areClampsSmart)
        {
            // The XT variants return unrounded ranges. Unknown trigger sources throw.
            switch (triggerSource)
            {
                case PVTriggerEnum.LEVELU:
                case PVTriggerEnum.LEVELI:
                    // Both level triggers fall through here, and the trigger source itself is not
                    // passed on.
                    return new LevelRangeXt(areClampsSmart, trikot, ratio);
                case PVTriggerEnum.ENVELOPE:
                    return new EnvelopeRangeXt(areClampsSmart, ratio);
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
