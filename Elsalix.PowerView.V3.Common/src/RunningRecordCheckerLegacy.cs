/*
 * Legacy variant of the checker: a record runs only when its name is exactly "REC", and a session
 * never counts as running.
 */
namespace Elsalix.PowerView.V3.Common
{
    public class RunningRecordCheckerLegacy : IRunningRecordChecker
    {
        public bool IsRecordRunning(string name, string session)
        {
            return name == "REC";
        }

        public bool IsSessionRunning(string session)
        {
            return false;
        }
    }
}
