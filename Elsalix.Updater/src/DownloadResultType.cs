/*
 * Names the four ways a download attempt can end.
 */
namespace Elsalix.Updater
{
    public enum DownloadResultType
    {
        Success,
        NoReleasesFound,
        FailedException,
        UserInterrupt
    }
}
