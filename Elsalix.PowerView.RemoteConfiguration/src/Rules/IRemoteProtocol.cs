/*
 * A named exchange that produces a command, parses a reply into a result, and accepts responses.
 */
using Elsalix.PowerView.RemoteConfiguration.Parser;

namespace Elsalix.PowerView.RemoteConfiguration.Rules
{
    public interface IRemoteProtocol
    {
        string Name { get; }
        string GetCommand();

        IParserResult GetParserResult(string response);

        void SetResponse(string response);
    }
}
