using Elsalix.PowerView.Common;

namespace Elsalix.Updater
{
  /// <summary>
  /// Contains information needed to get to a file from the internet.
  /// Access to the data is proxied with the proxy information if available.
  /// </summary>
  public class DownloadInfo
  {
    /// <summary>
    /// All fields are mutable through the properties, so one instance can be retargeted between
    /// downloads.
    /// </summary>
    private string _loginUrl;
    private string _loginParams;
    private string _fileUrl;
    private IProxyInfo _proxyInfo;

    public string LoginUrl
    {
      get { return _loginUrl; }
      set { _loginUrl = value; }
    }

    public string LoginParams
    {
      get { return _loginParams; }
      set { _loginParams = value; }
    }

    public string FileUrl
    {
      get { return _fileUrl; }
      set { _fileUrl = value; }
    }

    public IProxyInfo ProxyInfo
    {
      get { return _proxyInfo; }
      set { _proxyInfo = value; }
    }

    /// <summary>
    /// ProxyInfo is not set here and stays null until assigned.
    /// </summary>
    public DownloadInfo(string loginUrl, string loginParams, string fileUrl)
    {
      _loginParams = loginParams;
      _loginUrl = loginUrl;
      _fileUrl = fileUrl;
    }
  }
}
