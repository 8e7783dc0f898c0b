/*
 * Builds a readable dump of every update protocol in a package, one 'Name: command' line each.
 * Update commands serialize their current Instance, so the text shows the values that would be
 * written.
 */
using System.Text;
using Elsalix.PowerView.RemoteConfiguration.Data.Settings;
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.RemoteConfiguration.Parser;

namespace Elsalix.PowerView.RemoteConfiguration.Rules
{
    public class RemoteStateHelper
    {
        public static string GetDebugState(IProtocolPackage state)
        {
            var builder = new StringBuilder();
            foreach (var p in state.GetUpdateProtocols())
            {
                builder.Append(p.Name);
                builder.Append(": ");
                builder.AppendLine(p.GetCommand());
            }

            return builder.ToString();
        }
    }
}
