/*
 * Abstract base for package descriptions: subclasses supply an ID and both version parsers, and
 * may override the default login credentials, while Remove helps those parsers reduce names to a
 * bare version string.
 */
using System;

namespace Elsalix.Updater
{
  public abstract class BasePackageInfo : IPackageInfo
  {
    public abstract int ID
    {
      get;
    }

    public abstract IVersionInfo ParseReleaseVersion(string releaseName);
    public abstract IVersionInfo ParseFileVersion(string fileName);
    public virtual string UserName
    {
      get
      {
        return "powerview";
      }
    }

    public virtual string Pwd
    {
      get
      {
        return "<password>";
      }
    }

    #region Helper Methods
    /// <summary>
    /// Lowercases, deletes each given string, keeps only what follows a "_v" found past the first
    /// character, then drops ".zip", "version" and leading dots or v's; e.g. "App_v1.2.zip" becomes
    /// "1.2".
    /// </summary>
    protected string Remove(string source, params string[] stringsToRemove)
    {
      source = source.ToLowerInvariant();

      foreach (string s in stringsToRemove)
      {
        source = source.Replace(s.ToLowerInvariant(), "");
      }

      int vversionStarts = source.IndexOf("_v");
      if (vversionStarts > 0)
        source = source.Substring(vversionStarts + 2);
      
      source = source.Replace(".zip", "");

      source = source.Replace("version", "");


      while (source.StartsWith(".") || source.StartsWith("v"))
        source = source.Substring(1);

      return source;
    }
    #endregion
  }
}
