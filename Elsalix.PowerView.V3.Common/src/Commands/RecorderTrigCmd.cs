/*
 * Device command that manually triggers a recorder with "~RECORDER;TRIG;<key>\n\r". A "SER0\n\r"
 * reply means success and "SER2\n\r" means an error, and each is reported as the matching
 * RecorderAnswer value.
 */
using System.ComponentModel;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class RecorderTrigCmd : CommandBase<RecorderAnswer, RecorderAnswer>
    {
        private readonly RecorderType _recorder;

        public RecorderTrigCmd(RecorderType recorder)
        {
            // Only the waveform and transients recorders can be triggered, and the check compares
            // keys. Any other recorder type throws InvalidEnumArgumentException, so no command
            // object is created.
            if (recorder.Key != RecorderType.WaveForm.Key && recorder.Key != RecorderType.Transients.Key)
                throw new InvalidEnumArgumentException("Must be wave or transient.");
            _recorder = recorder;
        }

        protected override bool IsFinishedSuccessful()
        {
            return MatchInternalDataToRegex("SER0\\n\\r").Success;
        }

        protected override bool IsFinishedWithError()
        {
            return MatchInternalDataToRegex("SER2\\n\\r").Success;
        }

        public override string GetCommandString()
        {
            return string.Format("~RECORDER;TRIG;{0}\n\r", _recorder.Key);
        }

        public override RecorderAnswer GetSuccessArgument()
        {
            return RecorderAnswer.SER0;
        }

        public override RecorderAnswer GetErrorArgument()
        {
            return RecorderAnswer.SER2;
        }
    }
}
