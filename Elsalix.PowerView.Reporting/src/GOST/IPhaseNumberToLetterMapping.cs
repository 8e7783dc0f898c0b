/*
 * Declares mapping a phase number to a letter string.
 */
#region

using Elsalix.PowerView.PQ;

#endregion

namespace Elsalix.PowerView.Reporting.GOST
{
    public interface IPhaseNumberToLetterMapping
    {
        string Map(int phaseNumber);
    }
}
