using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Pairs data values with control values by position: From(a, b).To(x, y) shows x for a and
    /// y for b, and writes a back for x. A value not in the lists converts to the default.
    /// </summary>
    public class BindingMap<TDataProp, TControlProp> : IBindingProjection<TDataProp, TControlProp>
    {
        private readonly TDataProp[] _data;
        private TControlProp[] _control = new TControlProp[0];

        private BindingMap(TDataProp[] data)
        {
            _data = data;
            DataToControl = d =>
            {
                int index = Array.FindIndex(_data, x => EqualityComparer<TDataProp>.Default.Equals(x, d));
                return index >= 0 && index < _control.Length ? _control[index] : default(TControlProp);
            };
            ControlToData = c =>
            {
                int index = Array.FindIndex(_control, x => EqualityComparer<TControlProp>.Default.Equals(x, c));
                return index >= 0 && index < _data.Length ? _data[index] : default(TDataProp);
            };
        }

        public static BindingMap<TDataProp, TControlProp> From(params TDataProp[] data)
        {
            return new BindingMap<TDataProp, TControlProp>(data);
        }

        public BindingMap<TDataProp, TControlProp> To(params TControlProp[] control)
        {
            _control = control;
            return this;
        }

        public Func<TDataProp, TControlProp> DataToControl { get; }

        public Func<TControlProp, TDataProp> ControlToData { get; }
    }
}
