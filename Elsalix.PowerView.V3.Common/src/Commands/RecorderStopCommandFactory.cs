/*
 * Produces stop commands for the recorder type fixed at construction; each GetCommand call returns
 * a new command that sends RECORDER;STOP with that type's key.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class RecorderStopCommandFactory : IRecorderStopCommandFactory
    {
        private readonly RecorderType _type;

        public RecorderStopCommandFactory(RecorderType type)
        {
            _type = type;
        }

        public CommandBase GetCommand()
        {
            return new RecorderStopCmd(_type);
        }

        private class RecorderStopCmd : CommandBase
        {
            private readonly RecorderType _recorder;

            public RecorderStopCmd(RecorderType recorder)
            {
                _recorder = recorder;
            }

            protected override bool IsFinishedSuccessful()
            {
                // Only a "SER0" line counts as success; this class defines no error reply.
                return MatchInternalDataToRegex("SER0\\n\\r").Success;
            }

            public override string GetCommandString()
            {
                return $"~RECORDER;STOP;{_recorder.Key}\n\r";
            }
        }
    }
}
