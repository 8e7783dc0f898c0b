/*
 * Pairs a result type with an optional untyped payload; UserInterrupt is one shared instance with
 * no payload, so callers can compare it by reference.
 */
namespace Elsalix.Updater
{
  public class DownloadResult
  {
    private readonly DownloadResultType _type;
    private readonly object _info;
    public static DownloadResult UserInterrupt { get { return _interrupt; } }

    private static readonly DownloadResult _interrupt = new DownloadResult(DownloadResultType.UserInterrupt);

    public DownloadResultType Type { get { return _type; } }

    public object Info { get { return _info; } }

    public DownloadResult(DownloadResultType type, object info)
    {
      _info = info;
      _type = type;
    }

    public DownloadResult(DownloadResultType type) : this(type, null) { }
  }
}
