using System.ComponentModel;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// One-way binding to a simple target: while bound, every change of the data member is
    /// converted and written to the target's property. Bind writes the current value first.
    /// </summary>
    public class BindingTargetController<TDataProp, TControlProp> : IBindingController
    {
        private readonly IBindingTarget _target;
        private readonly BindingInfo<TDataProp, TControlProp> _info;
        private readonly INotifyPropertyChanged _dataSource;

        public BindingTargetController(IBindingTarget target, BindingInfo<TDataProp, TControlProp> info, INotifyPropertyChanged dataSource)
        {
            _target = target;
            _info = info;
            _dataSource = dataSource;
        }

        public IBindingController Bind()
        {
            _dataSource.PropertyChanged += DataSource_PropertyChanged;
            Push();
            return this;
        }

        public IBindingController RemoveBinding()
        {
            _dataSource.PropertyChanged -= DataSource_PropertyChanged;
            return this;
        }

        private void DataSource_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == _info.DataMember)
                Push();
        }

        private void Push()
        {
            var value = (TDataProp)PropertyAccessorCache.GetValue(_dataSource, _info.DataMember);
            _target.SetValue(_info.PropertyName, _info.DataToControlProjection(value));
        }
    }
}
