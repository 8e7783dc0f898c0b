/*
 * File version and file type, both as settable strings.
 */
namespace Elsalix.PowerView.V3.Common
{
    public interface IProjectFILE_HEADER
    {
        string FILE_VERSION { get; set; }
        string FILE_TYPE { get; set; }
    }
}
