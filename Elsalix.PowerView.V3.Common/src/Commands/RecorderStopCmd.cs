/*
 * Device command that stops the given recorder with "~RECORDER;STOP;<key>\n\r" and treats a
 * "SER0\n\r" reply as success. Unlike the start and trigger commands, it defines no error reply
 * pattern of its own.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class RecorderStopCmd : CommandBase
    {
        private readonly RecorderType _recorder;

        public RecorderStopCmd(RecorderType recorder)
        {
            _recorder = recorder;
        }

        protected override bool IsFinishedSuccessful()
        {
            return MatchInternalDataToRegex("SER0\\n\\r").Success;
        }

        public override string GetCommandString()
        {
            return string.Format("~RECORDER;STOP;{0}\n\r", _recorder.Key);
        }
    }
}
