/*
 * Internal contract that answers whether a file with a given name exists.
 */
namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    interface IFileProperties
    {
        bool FileExists(string fileName);
    }
}
