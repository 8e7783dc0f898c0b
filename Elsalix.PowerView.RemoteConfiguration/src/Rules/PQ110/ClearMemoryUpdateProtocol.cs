/*
 * Sends a clear-memory request using the same "CL0" pattern as the query, but bound to the DoClear
 * flags. GetCommand serializes Instance through that rule, so each flag set on the general
 * settings becomes one slot of the command.
 */
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.RemoteConfiguration.Parser;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    internal class ClearMemoryUpdateProtocol : ClearMemoryQueryProtocol
    {
        public ClearMemoryUpdateProtocol(RemoteData setup)
            : base(setup) { }

        protected override Parser.ParserRule<Data.Settings.GeneralSetup> CreateRule()
        {
            // Unlike the query rule, these three flags use Bool() with no explicit "1" and "0"
            // text.
            return new Parser.ParserRule<Data.Settings.GeneralSetup>(Name,
                                                                      "CL0{1}{1}{1}",
                                                                      Map.Field("DoClearAlarmList").Bool(),
                                                                      Map.Field("DoClearEventList").Bool(),
                                                                      Map.Field("DoClearRecordList").Bool()
            );
        }

        public override string GetCommand()
        {
            return Rule.Serialize(Instance);
        }
    }
}
