/*
 * Converts a single entry string into a FileEntry in one Parse call.
 */
namespace Elsalix.PowerView.V3.Common.Structures
{
    public interface IFileEntryParser
    {
        FileEntry Parse(string entry);
    }
}
