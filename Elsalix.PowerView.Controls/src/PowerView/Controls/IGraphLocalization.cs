using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// Phase names and date/time formats an event chart draws its labels with.
    /// </summary>
    public interface IGraphLocalization
    {
        string GetPhase(PhaseType phaseType, int phaseNo);
        string GetDateFormat();
        string GetTimeFormat();
        string GetTimeMsFormat();
    }
}
