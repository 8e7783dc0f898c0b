using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Runtime.InteropServices;
namespace DravoTec.WinForms.Internal
{
#if ! CFX_FOR_UNITY 
  [ComVisible(false)]
  public class AxisSelectionConverter : ReferenceConverter
  {
    #region Methods
    public AxisSelectionConverter(Type type)
      : base(type)
    {
    }
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      if (destinationType == typeof(string))
        return true;
      else if (destinationType == typeof(InstanceDescriptor))
        return true;
      return base.CanConvertTo(context, destinationType);
    }
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string))
        return value.ToString();
      else if (destinationType == typeof(InstanceDescriptor))
      {
        Type type = value.GetType();
        ConstructorInfo ci = type.GetConstructor(new Type[] { typeof(int) });
        InstanceDescriptor instance = new InstanceDescriptor(ci, new object[] { ((Axis)value).Index });
        return instance;
      }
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
      string stringVal = value as string;
      if (stringVal != null)
      {
        if (context != null)
        {
          SeriesAttributes aChart = (SeriesAttributes)context.Instance;
          Chart chart = (Chart)aChart.Ambient;
          if (stringVal.StartsWith("Main"))
            return aChart.Pane.AxisY;
          return chart.AxisY2;
        }
        AxisY axis = new AxisY();
        ((IRequiresIndex)axis).SetIndex(stringVal.StartsWith("Main") ? 0 : 1);
        return axis;
      }
      return base.ConvertFrom(context, culture, value);
    }
    public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      SeriesAttributes aChart = (SeriesAttributes)context.Instance;
      Chart chart = (Chart)aChart.Ambient;
      ICollection axes;
      if (aChart.Pane.Index == 0)
        axes = new AxisY[] { chart.AxisY, chart.AxisY2 };
      else
        axes = new AxisY[] { aChart.Pane.AxisY };
      return new StandardValuesCollection(axes);
    }
    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return true;
    }
    #endregion
  }
#endif
}
