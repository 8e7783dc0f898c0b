/*
 * Maps a file version and a raw file type number to a FileTypeEquivalent.
 */
namespace Elsalix.PowerView.V3.Common.PQBuilding.FileType
{
    public interface IFileTypeProvider
    {
        FileTypeEquivalent GetFileType(int fileVersion, int originalFileType);
    }
}
