/*
 * Lets the designer serializer describe wrapper objects as constructor calls, while
 * ExpandableObjectConverter keeps their properties expandable in a property grid.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.ComponentModel.Design.Serialization;
using DravoTec.WinForms;

namespace SysaVo.DravoTec.Wrapper.Internal
{
    public class InstanceDescriptorConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                System.Type type = value.GetType();
                ConstructorInfo constructor;
                // A Chart is rebuilt through its runtime type's constructor that takes the
                // underlying chart and a bool, here false, with the current underlying chart as
                // the argument. Without an isComplete argument, the descriptor counts as complete.
                if (value is Chart)
                {
                    object[] arguments = new object[2];
                    arguments[0] = ((Chart)value).DravoTec7Object;
                    arguments[1] = false;

                    constructor = type.GetConstructor(new Type[2] { typeof(global::DravoTec.WinForms.Chart), typeof(bool) });
                    return new InstanceDescriptor(constructor, arguments);
                }
                else
                {
                    // Any other type needs a public parameterless constructor, and isComplete
                    // false tells the serializer to write the object's properties after
                    // constructing it.
                    constructor = type.GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(constructor, null, false);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
