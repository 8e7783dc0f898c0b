/*
 * Describes the clear-memory reply as three one-character flags after "CL0", read into
 * CanClearAlarmList, CanClearEventList and CanClearRecordList of the general settings. The update
 * subclass reuses the same pattern but binds it to different fields.
 */
namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    using Data;
    using Data.Settings;
    using Parser;

    internal class ClearMemoryQueryProtocol : RemoteProtocol<GeneralSetup>
    {
        public ClearMemoryQueryProtocol(RemoteData setup) : base(setup) { }

        protected override Elsalix.PowerView.RemoteConfiguration.Parser.ParserRule<Data.Settings.GeneralSetup>
            CreateRule()
        {
            // Bool is given "1" for true and "0" for false explicitly here, so each flag's text
            // does not depend on Bool's default wording.
            return new Elsalix.PowerView.RemoteConfiguration.Parser.ParserRule<Data.Settings.GeneralSetup>(Name,
                                                                                      "CL0{1}{1}{1}",
                                                                                      Map.Field("CanClearAlarmList").
                                                                                          Bool("1", "0"),
                                                                                      Map.Field("CanClearEventList").
                                                                                          Bool("1", "0"),
                                                                                      Map.Field("CanClearRecordList").
                                                                                          Bool("1", "0")
            );
        }

        protected override GeneralSetup Instance
        {
            [System.Diagnostics.DebuggerStepThrough] get { return RemoteData.Settings.General; }
        }
    }
}
