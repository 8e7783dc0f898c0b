/*
 * Narrows base compatibility to versions that also share major and minor numbers; a null other or
 * unparsable version yields false, e.g. 2.3.1 matches 2.3.9 but not 2.4.0.
 */
namespace Elsalix.Updater
{
  public class MajorMinorVersionInfo : VersionInfo
  {
    public MajorMinorVersionInfo(string version) : base(version) { }

    public override bool IsCompatibleWith(IVersionInfo other)
    {
      try
      {
        var thisVersion = new System.Version(this.Version);
        var otherVersion = new System.Version(other.Version);
        return base.IsCompatibleWith(other) && thisVersion.Major == otherVersion.Major && thisVersion.Minor == otherVersion.Minor;
      }
      catch { return false; }
    }
  }
}
