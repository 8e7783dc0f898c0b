using DravoTec.WinForms;
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;

namespace DravoTec.WinForms.Internal
{
  /// <summary>
  /// Stores a Font that can be taken from ambient. If font is not explicitly set, it is inherited from the ambient font.
  /// </summary>
  public struct AmbientFont : IDisposable
  {
    Font m_font;

    /// <summary>
    /// Gets the font from ambient provided that it is not explicitly set.
    /// </summary>
    public Font Get(IAmbientDisplay ambient)
    {
      // An explicitly set font wins; then the ambient font; with no ambient, the stock font is
      // used.
      if (this.m_font != null)
        return this.m_font;
      if (ambient == null)
        return PersistenceHelper.GetStockFont();
      return ambient.AmbientFont;
    }

    /// <summary>
    /// Returns True if font is inherited from ambient.
    /// </summary>
    public bool IsFromAmbient
    {
      get
      {
        return this.m_font == null;
      }
    }

    /// <summary>
    /// Sets the font. A Font can be set to null so as to re-establishing inheriting it from ambient.
    /// </summary>
    public void Set(Font font)
    {
      // Setting the same instance again is ignored, so it is not disposed while still held.
      if (this.m_font != font)
      {
        // The previously held font is disposed when replaced, so a font passed to Set should not
        // be shared elsewhere.
        PersistenceHelper.Dispose(ref this.m_font, false);
        this.m_font = font;
      }
    }

    /// <summary>
    /// Serializes the font referenced in the structure.
    /// </summary>
    public void Serialize(string tagName, IPersistBase pers)
    {
      // Serialized by reference so loading can replace the stored font.
      pers.Serialize(tagName, ref m_font);
    }

    /// <summary>
    /// Disposes the font.
    /// </summary>
    public void Dispose()
    {
      PersistenceHelper.Dispose(ref m_font, false);
    }
  }

  /// <summary>
  /// Stores a Culture that can be taken from ambient. If culture is not explicitly set, it is inherited from the ambient culture.
  /// </summary>
  public struct AmbientCulture
  {
    CultureInfo m_culture;

    /// <summary>
    /// Returns True if culture is inherited from ambient.
    /// </summary>
    public bool IsFromAmbient
    {
      get
      {
        return this.m_culture == null;
      }
    }

    /// <summary>
    /// Gets the culture from ambient provided that it is not explicitly set.
    /// </summary>
    public CultureInfo Get(IAmbient ambient)
    {
      // Explicit culture wins; without an ambient, the thread's current culture is used.
      if (this.m_culture != null)
        return this.m_culture;
      if (ambient == null)
        return CultureInfo.CurrentCulture;
      return ambient.Culture;
    }

    /// <summary>
    /// Sets the culture. A CultureInfo can be set to null so as to re-establishing inheriting it from ambient.
    /// </summary>
    public void Set(CultureInfo culture)
    {
      this.m_culture = culture;
    }

    /// <summary>
    /// Serializes the culture referenced in the structure.
    /// </summary>
    public void Serialize(string tagName, bool saving, IPersistBase pers)
    {
      // Only the culture name is persisted; a null name means inherit from the ambient.
      string name = m_culture == null ? null : m_culture.Name;

      pers.Serialize(tagName, ref name);
      // On load, the culture is rebuilt from its name, and a missing name restores inheritance.
      if (!saving)
      {
        if (name == null)
          m_culture = null;
        else
          this.m_culture = new CultureInfo(name);
      }
    }
  }

  ///<summary>
  ///Operations related to ambient state.
  ///</summary>
  public sealed class AmbientUtils
  {
    /// <summary>
    /// Private constructor; the class holds only static helpers.
    /// </summary>
    AmbientUtils() {}

    /// <summary>
    /// Sets the ambient context of obj when it requires one.
    /// </summary>
    public static void SetAmbient(object obj, IAmbient ambient)
    {
      if (obj != null)
      {
        // Objects that do not need an ambient context are left untouched, as is a null object.
        IRequiresAmbient ra = obj as IRequiresAmbient;
        if (ra != null)
          ra.SetAmbient(ambient);
      }
    }

    /// <summary>
    /// Sets the frame ambient context of obj when it requires one.
    /// </summary>
    public static void SetFrameAmbient(object obj, IFrameAmbient ambient)
    {
      if (obj != null)
      {
        IRequiresFrameAmbient ra = obj as IRequiresFrameAmbient;
        if (ra != null)
          ra.SetAmbient(ambient);
      }
    }
  }
}
