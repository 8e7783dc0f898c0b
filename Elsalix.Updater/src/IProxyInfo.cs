namespace Elsalix.Updater
{
    /// <summary>
    /// The proxy a download goes through (DownloadInfo.ProxyInfo).
    /// </summary>
    public interface IProxyInfo
    {
    }
}
