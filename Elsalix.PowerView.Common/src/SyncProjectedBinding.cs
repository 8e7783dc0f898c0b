using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// A ProjectedBinding for a data source that may raise PropertyChanged on another thread: the
    /// control is updated on its own thread, when the bound data member (or every member) changed.
    /// </summary>
    public class SyncProjectedBinding<TDataProp, TControlProp> : ProjectedBinding<TDataProp, TControlProp>
    {
        private readonly string _dataMember;

        public SyncProjectedBinding(
            string propertyName,
            IBindableComponent component,
            INotifyPropertyChanged dataSource,
            string dataMember,
            Func<TDataProp, TControlProp> dataToControl,
            Func<TControlProp, TDataProp> controlToData,
            DataSourceUpdateMode updateMode)
            : base(propertyName, component, dataSource, dataMember, dataToControl, controlToData, updateMode)
        {
            _dataMember = dataMember;
            ControlUpdateMode = ControlUpdateMode.Never;
            dataSource.PropertyChanged += DataSource_PropertyChanged;
        }

        private void DataSource_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.PropertyName) && e.PropertyName != _dataMember)
                return;
            var control = Control;
            if (control == null || control.IsDisposed)
                return;
            if (control.InvokeRequired)
                control.BeginInvoke(new MethodInvoker(ReadValue));
            else
                ReadValue();
        }
    }
}
