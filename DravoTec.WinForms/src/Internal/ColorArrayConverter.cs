using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Runtime.InteropServices;
namespace DravoTec.WinForms.Internal
{
#if ! CFX_FOR_UNITY 
  [ComVisible(false)]
  public class ColorArrayConverter : ReferenceConverter
  {
    #region Methods
    public ColorArrayConverter(Type type)
      : base(type)
    {
    }
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
    {
      if (destType == typeof(string))
        return true;
      else if (destType == typeof(InstanceDescriptor))
        return true;
      return base.CanConvertTo(context, destType);
    }
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
    {
      if (destType == typeof(string))
      {
        Color[] colors = value as Color[];
        StringBuilder text = new StringBuilder();
        if (colors != null)
          foreach (Color color in colors)
            text.AppendFormat("#{0:X2}{1:X2}{2:X2},", color.R, color.G, color.B);
        if (text.Length > 0)
          text.Length = text.Length - 1;
        return text.ToString();
      }
      else if (destType == typeof(InstanceDescriptor))
      {
        Type type = value.GetType();
        ConstructorInfo ci = type.GetConstructor(new Type[] { typeof(Color[]) });
        if (ci != null)
        {
          InstanceDescriptor instance = new InstanceDescriptor(ci, new object[] { value });
          return instance;
        }
      }
      return base.ConvertTo(context, culture, value, destType);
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
        string[] colorStrings = stringValue.Split(',');
        Color[] colors = new Color[colorStrings.Length];
        int i = 0;
        foreach (string str in colorStrings)
          colors[i++] = PersistenceHelper.ParseColor(str);
        return colors;
      }
      return base.ConvertFrom(context, culture, value);
    }
    #endregion
  }
#endif
}
