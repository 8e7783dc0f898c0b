/*
 * Builds commands that start one recorder. The factory stores the recorder type, and each
 * GetCommand call wraps it in a new private command object. That command sends the START line with
 * the recorder's key. It then decides the outcome by matching the SER0 or SER1 reply in the
 * received data, and reports that reply as its success or error argument.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class RecorderStartCommandFactory : IRecorderStartCommandFactory
    {
        private readonly RecorderType _type;
        
        public RecorderStartCommandFactory(RecorderType type)
        {
            _type = type;
        }

        public CommandBase<RecorderAnswer, RecorderAnswer> GetCommand()
        {
            return new RecorderStartCmd(_type);
        }

        private class RecorderStartCmd : CommandBase<RecorderAnswer, RecorderAnswer>
        {
            private readonly RecorderType _recorder;

            public RecorderStartCmd(RecorderType recorder)
            {
                _recorder = recorder;
            }

            protected override bool IsFinishedSuccessful()
            {
                // In the verbatim pattern, \n and \r are regex escapes, so the reply must end with
                // line feed then carriage return. This is the same order the command string sends.
                return MatchInternalDataToRegex(@"SER0\n\r").Success;
            }

            protected override bool IsFinishedWithError()
            {
                return MatchInternalDataToRegex(@"SER1\n\r").Success;
            }

            public override string GetCommandString()
            {
                // Only the recorder's Key goes on the wire, so two recorder types with equal keys
                // send identical commands.
                return $"~RECORDER;START;{_recorder.Key}\n\r";
            }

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
}
