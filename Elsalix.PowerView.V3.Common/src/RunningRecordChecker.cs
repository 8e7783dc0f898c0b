/*
 * Decides whether a recording is currently running. A session counts as running when the whole
 * string is two underscores, six ASCII letters or digits and two more underscores, as in
 * "__ab12CD__". A record also needs its name to be one of the codes accepted by
 * RunningRecordSpecification.
 */
using System.Text.RegularExpressions;

namespace Elsalix.PowerView.V3.Common
{
    public class RunningRecordChecker : IRunningRecordChecker
    {
        private const string RunningSession = @"\A_{2}[a-zA-Z0-9]{6}_{2}\Z";

        private readonly RunningRecordSpecification _runningRecordSpecification = new RunningRecordSpecification();

        public bool IsRecordRunning(string name, string session)
        {
            // The session test runs first, and && short-circuits, so the name is checked only for
            // a matching session.
            return Regex.Match(session, RunningSession).Success && _runningRecordSpecification.IsSatisfiedBy(name);
        }

        public bool IsSessionRunning(string session)
        {
            return Regex.Match(session, RunningSession).Success;
        }
    }
}
