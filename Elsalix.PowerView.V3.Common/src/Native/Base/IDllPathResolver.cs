/*
 * Resolves a DLL path string from a file version string.
 */
namespace Elsalix.PowerView.V3.Common.Native.Base
{
    public interface IDllPathResolver
    {
        string Get(
            string fileVersion);
    }
}
