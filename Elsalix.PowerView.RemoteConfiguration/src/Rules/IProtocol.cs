using System;
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.RemoteConfiguration.Data.Settings;
using Elsalix.PowerView.RemoteConfiguration.Parser;

namespace Elsalix.PowerView.RemoteConfiguration.Rules
{
    /// <summary>
    ///     Creates the protocol package for the detected instrument version.
    /// </summary>
    public class ProtocolPackageFactory
    {
        public static IProtocolPackage CreateFor(RemoteData setup)
        {
            // FwVersion below 110, including an undetected 0, is rejected before any versioned
            // package is built.
            if (setup.Settings.InstrumentInfo.FwVersion < 110)
                throw new ArgumentException("Instrument version must be detected first!");
            else if (setup.Settings.InstrumentInfo.FwVersion >= 110)
                return new PQ110.ProtocolPackage(setup);

            // Never reached, since the two conditions above cover every value.
            throw new NotImplementedException("Not implemented for this version");
        }

        /// <summary>
        /// The info query works without a package, so the firmware version can be read before
        /// CreateFor is called.
        /// </summary>
        public static IRemoteProtocol GetInstrumentVersionProtocol(RemoteData setup)
        {
            return new InstrumentInfoQueryProtocol(setup);
        }
    }

    public interface IRemoteProtocol
    {
        string Name { get; }

        /// <summary>
        /// Data used for debugging in the communication log.
        /// </summary>
        string GetCommand();

        /// <summary>
        /// This method is to remove the complexity of instantang of the rule and then use it for
        /// parsing. This way, the protocol handles all of the parsing logic.
        /// </summary>
        IParserResult GetParserResult(string response);

        /// <summary>
        /// If the parser manages to deserialize the response, then assign the data to the local
        /// copy. .
        /// </summary>
        void SetResponse(string response);
    }
}
