using System;
using System.Windows.Forms;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Something a data source value can be written to by property name.
    /// </summary>
    public interface IBindingTarget
    {
        void SetValue(string propertyName, object value);
    }

    /// <summary>
    /// The components or targets chosen by BindingDataSource.To, waiting for Using.
    /// </summary>
    public interface IBindingTargets
    {
        BindingDataSource Using(IBindingInfo info);
    }

    /// <summary>
    /// One binding that can be made and undone.
    /// </summary>
    public interface IBindingController
    {
        IBindingController Bind();
        IBindingController RemoveBinding();
    }

    /// <summary>
    /// How a data member is bound to a component's property; creates the controller for each.
    /// </summary>
    public interface IBindingInfo
    {
        IBindingController GetController(IBindableComponent comp, object dataSource);
        IBindingController GetController(IBindingTarget target, object dataSource);
    }

    /// <summary>
    /// A pair of conversions between a data value and a control value.
    /// </summary>
    public interface IBindingProjection<TDataProp, TControlProp>
    {
        Func<TDataProp, TControlProp> DataToControl { get; }
        Func<TControlProp, TDataProp> ControlToData { get; }
    }

    /// <summary>
    /// Conversion event arguments that let a handler stop the default conversion.
    /// </summary>
    public class CancellableConvertEventArgs : EventArgs
    {
        public CancellableConvertEventArgs(ConvertEventArgs convertEventArgs)
        {
            ConvertEventArgs = convertEventArgs;
        }

        public ConvertEventArgs ConvertEventArgs { get; }

        public bool Cancel { get; set; }
    }
}
