/*
 * Produces RECORDER;TRIG commands for a recorder type fixed at construction, reporting SER0 as
 * success and SER2 as error through RecorderAnswer values.
 */
using System.ComponentModel;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class RecorderTriggerCommandFactory : IRecorderTriggerCommandFactory
    {
        private readonly RecorderType _type;

        public RecorderTriggerCommandFactory(RecorderType type)
        {
            _type = type;
        }

        public CommandBase<RecorderAnswer, RecorderAnswer> GetCommand()
        {
            // The factory itself accepts any type, so an unsupported type fails only here, when
            // the command is built.
            return new RecorderTrigCmd(_type);
        }

        public class RecorderTrigCmd : CommandBase<RecorderAnswer, RecorderAnswer>
        {
            private readonly RecorderType _recorder;

            public RecorderTrigCmd(RecorderType recorder)
            {
                // Types are compared by key; anything other than the waveform or transient
                // recorder throws InvalidEnumArgumentException.
                if (recorder.Key != RecorderType.WaveForm.Key && recorder.Key != RecorderType.Transients.Key)
                {
                    throw new InvalidEnumArgumentException("Must be wave or transient.");
                }

                _recorder = recorder;
            }

            protected override bool IsFinishedSuccessful()
            {
                return MatchInternalDataToRegex("SER0\\n\\r").Success;
            }

            protected override bool IsFinishedWithError()
            {
                // A "SER2" line ends the command with an error.
                return MatchInternalDataToRegex("SER2\\n\\r").Success;
            }

            public override string GetCommandString()
            {
                return $"~RECORDER;TRIG;{_recorder.Key}\n\r";
            }

            /// <summary>
            /// Returns fixed answers, because the reply text has already decided success or error
            /// and nothing is parsed.
            /// </summary>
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
}
