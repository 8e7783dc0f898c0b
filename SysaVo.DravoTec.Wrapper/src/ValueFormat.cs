using System;
using DravoTec.WinForms;
using SysaVo.DravoTec.Wrapper.Internal;
using System.Globalization;
using WinValueFormat = DravoTec.WinForms.ValueFormat;
using WinAxisFormat = DravoTec.WinForms.AxisFormat;


namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// Configures format, precision and locality for the values in the visualization axes.
  /// </summary>
  public class ValueFormat : WrapperObject<WinValueFormat>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ValueFormat"/> class.
    /// </summary>
    /// <param name="format">The format.</param>
    public ValueFormat(WinValueFormat format)
      : base(format)
    {
    }
    /// <summary>
    /// Gets or sets the culture associated with the format.
    /// </summary>
    public CultureInfo Culture
    {
      get
      {
        // The value format is read and written directly on the underlying format object.
        return m_object.Culture;
      }
      set
      {
        m_object.Culture = value;
      }
    }
    /// <summary>
    /// Gets or sets the custom format for the axis labels.
    /// </summary>
    /// <remarks>
    /// Read/Write property <b>CustomFormat</b> supplies the custom format for the axis labels.
    /// The Custom Format should be a valid .NET format string. Please refer to the .NET SDK
    /// for available custom format elements. Any format parameters specified will override the <see cref="Decimals"/> value assigned to this axis.
    /// </remarks>
    /// <example>For example, "$#,##" formats the axis labels as USD dollars.</example>
    public string CustomFormat
    {
      get
      {
        return m_object.CustomFormat;
      }
      set
      {
        m_object.CustomFormat = value;
      }
    }
    /// <summary>
    /// Gets or sets the number of decimals shown when formatting the axis labels.
    /// </summary>
    public int Decimals
    {
      get
      {
        return m_object.Decimals;
      }
      set
      {
        m_object.Decimals = value;
      }
    }
    /// <summary>
    /// Gets or sets the format to apply to values shown in the axis and visualized labels.
    /// </summary>
    public AxisFormat Format
    {
      get
      {
        // AxisFormat members are mapped through EnumConverter to the library's AxisFormat.
        return EnumConverter<AxisFormat, WinAxisFormat>.ConvertToWrapper(m_object.Format);
      }
      set
      {
        m_object.Format = EnumConverter<AxisFormat, WinAxisFormat>.ConvertFromWrapper(value);
      }
    }
    /// <summary>
    /// Performs a DateTime formatting task using the current format specification.
    /// </summary>
    public string FormatDateTime(DateTime dt, CultureInfo culture)
    {
      // The culture passed here is used for this call only; it does not change the Culture
      // property.
      return m_object.FormatDateTime(dt, culture);
    }
    /// <summary>
    /// Performs a number formatting task using the current format specification.
    /// </summary>
    /// <param name="d"></param>
    /// <returns></returns>
    public string FormatNumber(double d)
    {
      // The number is formatted with whatever Format, Decimals and CustomFormat are set at the
      // time of the call.
      return m_object.FormatNumber(d);
    }
  }
}
