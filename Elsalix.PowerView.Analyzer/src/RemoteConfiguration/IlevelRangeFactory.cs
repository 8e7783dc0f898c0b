/*
 * Declares one factory method that returns an ILevelRange for a trigger source and settings.
 */
using Elsalix.PowerView.PQ.PV;
namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public interface IlevelRangeFactory
    {
        ILevelRange GetRange(PVTriggerEnum triggerSource, int trikot, double ratio, bool areClampsSmart);
    }
}
