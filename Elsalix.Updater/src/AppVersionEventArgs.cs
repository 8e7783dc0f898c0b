/*
 * Carries a fixed record of a version change to event handlers: the new and previous version, an
 * impact level and two free-text fields, all set at construction.
 */
using System;

namespace Elsalix.Updater
{
  public class AppVersionEventArgs : EventArgs
  {
    public enum ChangeImpact
    {
      Undefined,
      Minor,
      Major
    }

    readonly IVersionInfo _version;
    readonly IVersionInfo _previousVersion;
    readonly private ChangeImpact _impact;
    readonly private string _description;
    readonly private string _changes;

    public IVersionInfo Version { get { return _version; } }

    public IVersionInfo PreviousVersion { get { return _previousVersion; } }

    public ChangeImpact Impact { get { return _impact; } }

    public string Description { get { return _description; } }

    public string Changes { get { return _changes; } }

    /// <summary>
    /// Short form for when only the versions are known; impact stays Undefined and both texts are
    /// empty strings rather than null.
    /// </summary>
    public AppVersionEventArgs(IVersionInfo version, IVersionInfo oldVersion) : this(version, oldVersion, ChangeImpact.Undefined, "", "") { }

    public AppVersionEventArgs(IVersionInfo version, IVersionInfo oldVersion, ChangeImpact impact, string desciption, string changes)
    {
      _version = version;
      _previousVersion = oldVersion;
      _description = desciption;
      _changes = changes;
      _impact = impact;
    }
  }
}
