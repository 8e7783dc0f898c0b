/*
 * Supplies the command that asks the instrument for its recorder states. Both nested commands send
 * the same request and differ only in how many single-digit fields they expect after the
 * RECORDERS_STATUS prefix: three (general, waveform, transients) or four (adding emeter).
 * GetCommand picks the four-field variant from the instrument and firmware identifiers in the file
 * version.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class RecorderStatusCommandProvider : IRecorderStatusCommandProvider
    {
        private class RecorderStatusWithEmeterCmd : CommandBase<RecorderStatusInfo>
        {
            protected override bool IsFinishedSuccessful()
            {
                // Completes only when exactly four single-digit fields follow the prefix; a field
                // with two digits never matches.
                return MatchInternalDataToRegex("RECORDERS_STATUS;(\\d;){3}\\d\\n\\r").Success;
            }

            public override string GetCommandString()
            {
                return "~RECORDERS_STATUS\n\r";
            }

            public override RecorderStatusInfo GetSuccessArgument()
            {
                // Each field is pulled out by its own lookbehind and lookahead pair, which fixes
                // its position. For example, RECORDERS_STATUS;1;0;2;3 yields general 1, waveform
                // 0, transients 2 and emeter 3.
                var intAsString = MatchInternalDataToRegex(
                    "(?<=RECORDERS_STATUS;)(\\d)(?=;\\d;\\d;\\d\\n\\r)").ToString();
                var generalStatus = int.Parse(intAsString);

                intAsString =
                    MatchInternalDataToRegex("(?<=RECORDERS_STATUS;\\d;)(\\d)(?=;\\d;\\d\\n\\r)")
                        .ToString();
                var waveformStatus = (RecorderStatusEnum)int.Parse(intAsString);

                intAsString =
                    MatchInternalDataToRegex("(?<=RECORDERS_STATUS;(\\d;){2})(\\d)(?=;\\d\\n\\r)")
                        .ToString();
                var transientsStatus = (RecorderStatusEnum)int.Parse(intAsString);

                intAsString =
                   MatchInternalDataToRegex("(?<=RECORDERS_STATUS;(\\d;){3})(\\d)(?=\\n\\r)")
                       .ToString();
                var emeterStatus = (RecorderStatusEnum)int.Parse(intAsString);

                return new RecorderStatusInfo((RecorderStatusEnum)generalStatus, waveformStatus, transientsStatus,emeterStatus);
            }
        }

        private class RecorderStatusCmd : CommandBase<RecorderStatusInfo>
        {
            protected override bool IsFinishedSuccessful()
            {
                // Expects exactly three fields, so a four-field reply does not complete this
                // variant.
                return MatchInternalDataToRegex("RECORDERS_STATUS;(\\d;){2}\\d\\n\\r").Success;
            }


            public override string GetCommandString()
            {
                return "~RECORDERS_STATUS\n\r";
            }

            public override RecorderStatusInfo GetSuccessArgument()
            {
                var intAsString = MatchInternalDataToRegex("(?<=RECORDERS_STATUS;)(\\d)(?=;\\d;\\d\\n\\r)").ToString();
                var generalStatus = int.Parse(intAsString);

                intAsString = MatchInternalDataToRegex("(?<=RECORDERS_STATUS;\\d;)(\\d)(?=;\\d\\n\\r)").ToString();
                var waveformStatus = (RecorderStatusEnum)int.Parse(intAsString);

                intAsString = MatchInternalDataToRegex("(?<=RECORDERS_STATUS;(\\d;){2})(\\d)(?=\\n\\r)").ToString();
                var transientsStatus = (RecorderStatusEnum)int.Parse(intAsString);

                // EmeterStatus is left at the enum's default value in this variant.
                return new RecorderStatusInfo((RecorderStatusEnum)generalStatus, waveformStatus, transientsStatus);
            }
        }

        private readonly FileVersion _fileVersion;

        public RecorderStatusCommandProvider(FileVersion fileVersion)
        {
            _fileVersion = fileVersion;
        }

        public CommandBase<RecorderStatusInfo> GetCommand()
        {
            // Only instrument id 5 with firmware id 1 or higher gets the four-field command.
            // Instrument 5 with firmware 0, or instrument 4 with any firmware, gets the
            // three-field one.
            bool isFirmware510 = _fileVersion.InstrumentId == 5 && _fileVersion.FirmwareId >= 1;
            return isFirmware510 ? new RecorderStatusWithEmeterCmd() : new RecorderStatusCmd();
        }
    }
}
