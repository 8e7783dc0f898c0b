/*
 * Maps the transient recorder reply (prefix "TR") onto Recorders.Transient: trigger source and
 * mode, a fixed-point trigger value, and three buffer lengths in hexadecimal. The trigger value's
 * resolution is picked from the connection's voltage range each time the rule is built.
 */
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.RemoteConfiguration.Data.Recorders;
using Elsalix.PowerView.RemoteConfiguration.Parser;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    public class TransientRecorderQueryProtocol : RemoteProtocol<TransientRecorder>
    {
        public TransientRecorderQueryProtocol(RemoteData data)
            : base(data) { }

        protected override ParserRule<TransientRecorder> CreateRule()
        {
            // As in EventSetupQueryProtocol, a VoltageRange of 2 gives resolution 2 and any other
            // value gives 1.
            var resulation = RemoteData.Settings.Connection.VoltageRange == 2 ? 2 : 1;

            return new ParserRule<TransientRecorder>(Name,
                                                     "TR{1},{1},{5},{4},{4},{4}",
                                                     Map.Field("TriggerSource"),
                                                     Map.Field("TriggerMode"),
                                                     Map.Field("TriggerValueDV").FixedPoint(resulation),
                                                     Map.Field("StoreBufferLen").Hex(),
                                                     Map.Field("PretriggerLen").Hex(),
                                                     Map.Field("MaxBufferLength").Hex()
            );
        }

        /// <summary>
        /// Not cached, because the rule depends on VoltageRange when it is built.
        /// </summary>
        protected override bool ShouldCacheRule
        {
            get { return false; }
        }

        protected override TransientRecorder Instance
        {
            get { return RemoteData.Recorders.Transient; }
        }
    }
}
