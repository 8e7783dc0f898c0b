/*
 * Describes how a connection setup record is read. The rule pairs a pattern of the literal "CO"
 * and five one-character fields with field mappings. The base RemoteProtocol takes that rule from
 * CreateRule and the target object from Instance.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.RemoteConfiguration.Data.Settings;
using Elsalix.PowerView.RemoteConfiguration.Parser;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    /// <summary>
    /// Typed on ConnectionSetup, so each mapped field name refers to a member of that settings
    /// object.
    /// </summary>
    internal class ConnectionSetupQueryProtocol : RemoteProtocol<ConnectionSetup>
    {
        public ConnectionSetupQueryProtocol(RemoteData setup)
            : base(setup) { }

        /// <summary>
        /// Two of the five fields turn digit codes into enum values through Distinct(...).To(...).
        /// The other three are mapped by field name, with no conversion given here.
        /// </summary>
        protected override ParserRule<ConnectionSetup> CreateRule()
        {
            // Five single digits: sync channel, phase wiring, current percent range, voltage range
            // and system frequency, in this order.
            return new ParserRule<ConnectionSetup>(Name,
                                                   "CO{1}{1}{1}{1}{1}",
                                                   Map.Field("SyncChannel").Distinct("0", "1").To(
                                                         QuantityType.Demodulated,
                                                         QuantityType.Modulated),
                                                   Map.Field("PhaseWiring").Distinct("0", "1", "2", "3").To(
                                                         PhaseWiring.FourWire,
                                                         PhaseWiring.OneWire,
                                                         PhaseWiring.TwoWire,
                                                         PhaseWiring.Unknown),
                                                   Map.Field("CurrentPercentRange"),
                                                   Map.Field("VoltageRange"),
                                                   Map.Field("SystemFrequency")
                );
        }


        protected override ConnectionSetup Instance
        {
            // The debugger skips this getter when stepping. The value comes from the RemoteData
            // passed to the constructor.
            [System.Diagnostics.DebuggerStepThrough]
            get { return RemoteData.Settings.Connection; }
        }
    }
}
