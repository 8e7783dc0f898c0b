/*
 * Checks whether a named record in a session, or a whole session, is running.
 */
namespace Elsalix.PowerView.V3.Common
{
    public interface IRunningRecordChecker
    {
        bool IsRecordRunning(string name, string session);

        bool IsSessionRunning(string session);
    }
}
