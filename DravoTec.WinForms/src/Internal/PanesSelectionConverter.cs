using System;
using System.Globalization;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Runtime.InteropServices;
namespace DravoTec.WinForms.Internal
{
#if ! CFX_FOR_UNITY 
  [ComVisible(false)]
  public class PanesSelectionConverter : ReferenceConverter
  {
    #region Methods
    public PanesSelectionConverter(Type type)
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
        return value.ToString();
      else if (destType == typeof(InstanceDescriptor))
      {
        Type type = value.GetType();
        ConstructorInfo ci = type.GetConstructor(new Type[] { typeof(int) });
        InstanceDescriptor instance = new InstanceDescriptor(ci, new object[] { ((Pane)value).Index });
        return instance;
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
      string stringVal = value as string;
      if (stringVal != null)
      {
        Pane pane;
        int index = stringVal.IndexOf('#');
        int paneIndex = int.Parse(stringVal.Substring(index + 1), CultureInfo.CurrentCulture);
        if (context != null)
        {
          SeriesAttributes aChart = (SeriesAttributes)context.Instance;
          Chart chart = (Chart)aChart.Ambient;
          pane = chart.Panes[paneIndex - 1];
        }
        else
        {
          pane = new Pane();
          ((IRequiresIndex)pane).SetIndex(paneIndex - 1);
        }
        return pane;
      }
      return base.ConvertFrom(context, culture, value);
    }
    public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      SeriesAttributes aChart = (SeriesAttributes)context.Instance;
      Chart chart = (Chart)aChart.Ambient;
      return new StandardValuesCollection(chart.Panes);
    }
    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return true;
    }
    #endregion
  }
#endif
}
