using System;
using System.Globalization;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Runtime.InteropServices;
namespace DravoTec.WinForms.Internal
{
#if ! CFX_FOR_UNITY 
  [ComVisible(false)]
  public sealed class MinMaxConverter : DoubleConverter
  {
    #region Methods
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string)
        && ((context != null && ((Axis)context.Instance).AutoScale) || (double)value == double.MaxValue || (double)value == double.MinValue))
        return "Auto";
      else
        return base.ConvertTo(context, culture, value, destinationType);
    }
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      if (sourceType == typeof(string))
        return true;
      return base.CanConvertFrom(context, sourceType);
    }
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      string stringValue = value as string;
      if (stringValue != null)
      {
        if (stringValue.Length == 0) return double.MaxValue;
        if (stringValue == "Auto") return double.MaxValue;
      }
      return base.ConvertFrom(context, culture, value);
    }
    #endregion
  }
#endif
}
