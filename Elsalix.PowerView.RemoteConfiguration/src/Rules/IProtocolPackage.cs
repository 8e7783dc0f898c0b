/*
 * Groups the remote data with the protocols for each instrument operation (query, update, start,
 * stop, trigger, clear memory, recorder status) and the supported recorder kinds.
 */
using System.Collections.Generic;
using Elsalix.PowerView.RemoteConfiguration.Data;

namespace Elsalix.PowerView.RemoteConfiguration.Rules
{
    public interface IProtocolPackage
    {
        RemoteData RemoteData { get; }

        /// <summary>
        /// Each operation getter returns a sequence of protocols rather than a single one.
        /// </summary>
        IEnumerable<IRemoteProtocol> GetQueryProtocols();
        IEnumerable<IRemoteProtocol> GetUpdateProtocols();
        IEnumerable<IRemoteProtocol> GetStartProtocols();
        IEnumerable<IRemoteProtocol> GetStopProtocols();
        IEnumerable<IRemoteProtocol> GetTriggerProtocols();
        IEnumerable<IRemoteProtocol> GetClearMemoryProtocols();
        IEnumerable<IRemoteProtocol> GetRecorderStatusProtocols();
        IEnumerable<RecorderType> GetSupportedRecorders();
    }
}
