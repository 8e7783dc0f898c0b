/*
 * Device command that queries the recorder states with "~RECORDERS_STATUS\n\r". It finishes once a
 * reply with three single-digit fields arrives.
 */
using System;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class RecorderStatusCmd : CommandBase<RecorderStatusInfo>
    {
        protected override bool IsFinishedSuccessful()
        {
            return MatchInternalDataToRegex("RECORDERS_STATUS;\\d;\\d;\\d\\n\\r").Success;
        }

        public override string GetCommandString()
        {
            return "~RECORDERS_STATUS\n\r";
        }

        public override RecorderStatusInfo GetSuccessArgument()
        {
            // Each field is pulled out by lookarounds tied to its position. For
            // "RECORDERS_STATUS;1;0;2\n\r" the three values are 1, 0 and 2, and all three end up
            // cast to RecorderStatusEnum.
            int wave = Int32.Parse(MatchInternalDataToRegex("(?<=RECORDERS_STATUS;)(\\d)(?=;\\d;\\d\\n\\r)").ToString());
            RecorderStatusEnum wf = (RecorderStatusEnum)Int32.Parse(MatchInternalDataToRegex("(?<=RECORDERS_STATUS;\\d;)(\\d)(?=;\\d\\n\\r)").ToString());
            RecorderStatusEnum tr = (RecorderStatusEnum)Int32.Parse(MatchInternalDataToRegex("(?<=RECORDERS_STATUS;\\d;\\d;)(\\d)(?=\\n\\r)").ToString());
            return new RecorderStatusInfo((RecorderStatusEnum)wave, wf, tr);
        }
    }
}
