/*
 * Device command that starts the given recorder by sending "~RECORDER;START;<key>\n\r". A
 * "SER0\n\r" reply ends it successfully, and "SER1\n\r" ends it with an error.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class RecorderStartCmd : CommandBase<RecorderAnswer, RecorderAnswer>
    {
        private readonly RecorderType _recorder;

        public RecorderStartCmd(RecorderType recorder)
        {
            _recorder = recorder;
        }

        protected override bool IsFinishedSuccessful()
        {
            return MatchInternalDataToRegex("SER0\\n\\r").Success;
        }

        protected override bool IsFinishedWithError()
        {
            return MatchInternalDataToRegex("SER1\\n\\r").Success;
        }

        public override string GetCommandString()
        {
            return string.Format("~RECORDER;START;{0}\n\r", _recorder.Key);
        }

        /// <summary>
        /// Both result arguments are fixed values that match their reply pattern, and nothing is
        /// parsed from the received data.
        /// </summary>
        public override RecorderAnswer GetSuccessArgument()
        {
            return RecorderAnswer.SER0;
        }

        public override RecorderAnswer GetErrorArgument()
        {
            return RecorderAnswer.SER1;
        }
    }
}
