/*
 * Names a compatibility group, where the name "Neutral" (also the fallback for null) is compatible
 * with every non-null group; otherwise two infos match only on equal names.
 */
using System;

namespace Elsalix.Updater
{
  public class CompatibilityInfo : ICompatibilityInfo, IEquatable<ICompatibilityInfo>
  {
    private static string _NeutralName { get { return "Neutral"; } }

    private readonly string _name = _NeutralName;

    public CompatibilityInfo() : this(_NeutralName) { }

    public CompatibilityInfo(string name)
    {
      _name = name ?? _NeutralName;
    }

    public override string ToString()
    {
      return _name;
    }

    public virtual bool IsCompatibleWith(ICompatibilityInfo other)
    {
      if (other == null) return false;

      // The name comparison is ordinal and case-sensitive, and a neutral value on either side is
      // enough.
      return IsNeutral || other.IsNeutral || Name.Equals(other.Name);
    }

    public virtual string Name
    {
      get { return _name; }
    }

    public virtual bool IsNeutral
    {
      get { return Name == _NeutralName; }
    }

    public static CompatibilityInfo Neutral
    {
      get { return new CompatibilityInfo(_NeutralName); }
    }

    #region equation
    /// <summary>
    /// Equality and hashing use only Name, so all neutral infos are equal, and Neutral returns a
    /// new but equal instance on each call.
    /// </summary>
    public bool Equals(ICompatibilityInfo other)
    {
      if (other == null) return false;
      return other.Name == Name;
    }
    public override bool Equals(object obj)
    {
      return Equals(obj as ICompatibilityInfo);
    }
    public override int GetHashCode()
    {
      return Name.GetHashCode();
    }
    #endregion equation
  }
}
