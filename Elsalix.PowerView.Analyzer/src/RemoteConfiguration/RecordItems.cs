/*
 * Contracts for record durations: a plain list of durations, the durations that apply to an
 * interval and profile, and a structure size for each profile.
 */
using Elsalix.PowerView.PQ;
using System.Collections.Generic;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public interface IDurationItems
    {
        IEnumerable<int> GetDurations();
    }

    public interface IRecordDurationCalculator
    {
        IEnumerable<int> GetApplicableDurations(int interval, PQ.ProfileEnum profile);
    }

    public interface IStructureSize
    {
        int GetStructureSize(ProfileEnum profile);
    }
}
