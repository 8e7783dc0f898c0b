/*
 * Writes the event setup by serializing Instance through the inherited rule, and turns a device
 * error code into localized messages.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.RemoteConfiguration.Parser;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    internal class EventSetupUpdateProtocol : EventSetupQueryProtocol
    {
        public EventSetupUpdateProtocol(RemoteData setup)
            : base(setup) { }

        public override string GetCommand()
        {
            return Rule.Serialize(Instance);
        }

        /// <summary>
        /// Reads the error code as bit flags, one per field in rule order; a code of 6 sets bits 2
        /// and 4, selecting the swell and dip messages.
        /// </summary>
        protected override string GetErrorMessage(ErrorInfo info)
        {
            return FlagsToMessageMapper.Map(info.ErrorCode,
                                            Fmap.Get(1, Localization.GetString("RemConfErrorNominalVolt")),
                                            Fmap.Get(2, Localization.GetString("RemConfErrorSwell")),
                                            Fmap.Get(4, Localization.GetString("RemConfErrorDip")),
                                            Fmap.Get(8, Localization.GetString("RemConfErrorInterrupt")),
                                            Fmap.Get(16, Localization.GetString("RemConfErrorEventEnable"))
            );
        }
    }
}
