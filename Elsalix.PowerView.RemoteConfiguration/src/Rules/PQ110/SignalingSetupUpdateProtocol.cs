/*
 * Writes the signaling frequencies by serializing Instance through the inherited "SI" rule, and
 * maps device error codes to localized messages.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.RemoteConfiguration.Parser;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    internal class SignalingSetupUpdateProtocol : SignalingSetupQueryProtocol
    {
        public SignalingSetupUpdateProtocol(RemoteData setup) : base(setup) { }

        public override string GetCommand()
        {
            return Rule.Serialize(Instance);
        }

        /// <summary>
        /// Bit 1 flags the first frequency and bit 2 the second; a code of 3 selects both messages.
        /// </summary>
        protected override string GetErrorMessage(ErrorInfo info)
        {
            return FlagsToMessageMapper.Map(info.ErrorCode,
                                            Fmap.Get(1, Localization.GetString("RemConfErrorSigFreq1")),
                                            Fmap.Get(2, Localization.GetString("RemConfErrorSigFreq2"))
            );
        }
    }
}
