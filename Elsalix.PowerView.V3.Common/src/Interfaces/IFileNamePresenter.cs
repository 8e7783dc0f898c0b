/*
 * Five read-only string views of a file's name, folder and paths.
 */
namespace Elsalix.PowerView.V3.Common.Interfaces
{
    public interface IFileNamePresenter
    {
        string FileName { get; }
        string FilePath { get; }
        string VirtualPath { get; }
        string FullFileName { get; }
        string FolderName { get; }
    }
}
