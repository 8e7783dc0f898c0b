/*
 * Produces the settings list as a non-generic collection.
 */
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public interface ISettingsListGenerator
    {
        System.Collections.ICollection GenerateList();
    }
}
