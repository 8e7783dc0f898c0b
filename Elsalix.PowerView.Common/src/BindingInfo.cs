/*
 * Describes one binding recipe (data member, control property, conversions in both directions and
 * update mode) and turns it into a controller for a given target. For a component, GetController
 * builds a SyncProjectedBinding when the source implements INotifyPropertyChanged and a
 * ProjectedBinding otherwise, and wraps the result in BindingComponentController. For an
 * IBindingTarget, it builds a BindingTargetController and rejects any other kind of source. The
 * subclasses fix the control property name for common WinForms controls (SelectedIndex, Text,
 * Checked, Value) and pass everything else through.
 */
using System;
using System.Linq.Expressions;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;

namespace Elsalix.PowerView.Common {
    /// <summary>
    /// Encapsulates the notion of a binding between a data source and a user interface control
    /// </summary>
    /// <typeparam name="TDataProp">The datasource property type</typeparam>
    /// <typeparam name="TControlProp">The user control property type</typeparam>
    public class BindingInfo<TDataProp, TControlProp> : IBindingInfo {
        private readonly string _propertName;
        private readonly string _dataMember;
        private readonly Func<TDataProp, TControlProp> _dataToControl;
        private readonly Func<TControlProp, TDataProp> _controlToData;
        private readonly DataSourceUpdateMode _updateMode;

        public string PropertyName { get { return _propertName; } }
        public string DataMember { get { return _dataMember; } }
        public Func<TDataProp, TControlProp> DataToControlProjection { get { return this._dataToControl; } }
        public Func<TControlProp, TDataProp> ControlToDataProjection { get { return this._controlToData; } }
        public DataSourceUpdateMode UpdateMode { get { return _updateMode; } }

        public BindingInfo(
            string dataMember,
            string propertyName,
            Func<TDataProp, TControlProp> dataToControl,
            Func<TControlProp, TDataProp> controlToData,
            DataSourceUpdateMode updateMode) {

            this._updateMode = updateMode;
            this._propertName = propertyName;
            this._dataMember = dataMember;
            // A missing forward conversion falls back to ProjectedBinding's default, so the
            // data-to-control function is never null after construction.
            this._dataToControl = dataToControl != null
                ? dataToControl
                : ProjectedBinding<TDataProp, TControlProp>.DefaultDataToControlConversion;

            // The reverse conversion gets its default only when both functions are null; new
            // BindingInfo("Age", "Text") gets both defaults, while new BindingInfo("Age", "Text",
            // a => a.ToString()) keeps controlToData null and passes that null on to the binding.
            this._controlToData = controlToData;
            if (dataToControl == null && controlToData == null) {
                this._controlToData = ProjectedBinding<TDataProp, TControlProp>.DefaultControlToDataConversion;
            }
        }

        /// <summary>
        /// Passes DataSourceUpdateMode.OnPropertyChanged as the update mode; only the five-argument
        /// constructor lets a caller pick another mode.
        /// </summary>
        public BindingInfo(
            string dataMember,
            string propertyName,
            Func<TDataProp, TControlProp> dataToControl,
            Func<TControlProp, TDataProp> controlToData)
            : this(dataMember, propertyName, dataToControl, controlToData, DataSourceUpdateMode.OnPropertyChanged) { }

        /// <summary>
        /// map must be non-null because both of its members are read here; its functions then go
        /// through the same defaulting as when they are passed directly.
        /// </summary>
        public BindingInfo(
            string dataMember,
            string propertyName,
            IBindingProjection<TDataProp, TControlProp> map)
            : this(dataMember, propertyName, map.DataToControl, map.ControlToData, DataSourceUpdateMode.OnPropertyChanged) { }

        public BindingInfo(
            string dataMember,
            string propertyName,
            Func<TDataProp, TControlProp> dataToControl)
            : this(dataMember, propertyName, dataToControl, controlToData: null, updateMode: DataSourceUpdateMode.OnPropertyChanged) { }


        /// <summary>
        /// Both conversions are null here, so both ProjectedBinding defaults are used.
        /// </summary>
        public BindingInfo(
            string dataMember,
            string propertyName)
            : this(dataMember, propertyName, controlToData: null, dataToControl: null, updateMode: DataSourceUpdateMode.OnPropertyChanged) { }


        public IBindingController GetController(
            IBindableComponent comp,
            object dataSource) {

            Binding binding;

            // The binding type is chosen by the source: a source that implements
            // INotifyPropertyChanged gets SyncProjectedBinding, and any other object gets
            // ProjectedBinding. Both receive the same projections and update mode.
            if (dataSource is INotifyPropertyChanged) {
                binding = new SyncProjectedBinding<TDataProp, TControlProp>(
                   PropertyName, comp,
                   (INotifyPropertyChanged)dataSource, DataMember,
                   DataToControlProjection, ControlToDataProjection, UpdateMode);
            } else {
                binding = new ProjectedBinding<TDataProp, TControlProp>(
                    PropertyName, comp, dataSource, DataMember,
                    DataToControlProjection, ControlToDataProjection, UpdateMode);
            }

            return new BindingComponentController(comp, binding);
        }

        /// <summary>
        /// IBindingTarget bindings work only with an INotifyPropertyChanged source; any other
        /// source throws InvalidOperationException, which Using passes on partway through its loop.
        /// </summary>
        public IBindingController GetController(IBindingTarget target, object dataSource) {
            if (dataSource is INotifyPropertyChanged) {
                var src = (INotifyPropertyChanged)dataSource;
                return new BindingTargetController<TDataProp, TControlProp>(target, this, src);
            }
            throw new InvalidOperationException("Data source must implement INotifyPropertyChanged in order to be used with a simple IBindingTarget");
        }

        /// <summary>
        /// Because of the Conditional attribute, every call to this method is removed from builds
        /// that do not define DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        private void VerifyProperty(object obj, string propertyName) {
            Type t = obj.GetType();
            if (t.GetProperty(propertyName) == null) {
                String.Format("{0} is not a public property of {1}.", propertyName, t.FullName);
            }
        }
    }

    /// <summary>
    /// Binds the data value to SelectedIndex; with only a data member given, both default
    /// conversions between TDataProp and int are used.
    /// </summary>
    public class ComboBindingInfo<TDataProp> : BindingInfo<TDataProp, int> {
        public ComboBindingInfo(string dataMember) : base(dataMember, "SelectedIndex") { }
        public ComboBindingInfo(string dataMember, IBindingProjection<TDataProp, int> map) : base(dataMember, "SelectedIndex", map) { }
        public ComboBindingInfo(string dataMember, Func<TDataProp, int> dataToControl, Func<int, TDataProp> controlToData)
            : base(dataMember, "SelectedIndex", dataToControl, controlToData) { }
        public ComboBindingInfo(string dataMember, Func<TDataProp, int> dataToControl)
            : base(dataMember, "SelectedIndex", dataToControl, null) { }
    }

    public class TextBoxBindingInfo<TDataProp> : BindingInfo<TDataProp, string> {
        public TextBoxBindingInfo(string dataMember) : base(dataMember, "Text") { }
        public TextBoxBindingInfo(string dataMember, IBindingProjection<TDataProp, string> map) : base(dataMember, "Text", map) { }
        public TextBoxBindingInfo(string dataMember, Func<TDataProp, string> dataToControl, Func<string, TDataProp> controlToData)
            : base(dataMember, "Text", dataToControl, controlToData) { }
        /// <summary>
        /// The only TextBox variant that accepts an update mode, so a caller can pick something
        /// other than OnPropertyChanged.
        /// </summary>
        public TextBoxBindingInfo(string dataMember, Func<TDataProp, string> dataToControl, Func<string, TDataProp> controlToData, DataSourceUpdateMode updateMode)
            : base(dataMember, "Text", dataToControl, controlToData, updateMode) { }
        public TextBoxBindingInfo(string dataMember, Func<TDataProp, string> dataToControl)
            : base(dataMember, "Text", dataToControl, null) { }
    }

    /// <summary>
    /// Both sides are bool, so the default conversions map Checked directly onto the data member.
    /// </summary>
    public class CheckBoxBindingInfo : BindingInfo<bool, bool> {
        public CheckBoxBindingInfo(string dataMember) : base(dataMember, "Checked") { }
        public CheckBoxBindingInfo(string dataMember, IBindingProjection<bool, bool> map) : base(dataMember, "Checked", map) { }
        public CheckBoxBindingInfo(string dataMember, Func<bool, bool> dataToControl, Func<bool, bool> controlToData)
            : base(dataMember, "Checked", dataToControl, controlToData) { }
        public CheckBoxBindingInfo(string dataMember, Func<bool, bool> dataToControl)
            : base(dataMember, "Checked", dataToControl, null) { }
    }

    /// <summary>
    /// NumericUpDown.Value is decimal, so the conversions map between TDataProp and decimal.
    /// </summary>
    public class NumericUpDownBindingInfo<TDataProp> : BindingInfo<TDataProp, decimal> {
        public NumericUpDownBindingInfo(string dataMember) : base(dataMember, "Value") { }
        public NumericUpDownBindingInfo(string dataMember, IBindingProjection<TDataProp, decimal> map) : base(dataMember, "Value", map) { }
        public NumericUpDownBindingInfo(string dataMember, Func<TDataProp, decimal> dataToControl, Func<decimal, TDataProp> controlToData)
            : base(dataMember, "Value", dataToControl, controlToData) { }
        public NumericUpDownBindingInfo(string dataMember, Func<TDataProp, decimal> dataToControl)
            : base(dataMember, "Value", dataToControl, null) { }
    }

    public class RadioButtonBindingInfo<TDataProp> : BindingInfo<TDataProp, bool> {

        /// <summary>
        /// For RadioButtonBindingInfo&lt;Mode&gt;("Mode", Mode.A, Mode.B), data equal to Mode.B
        /// checks the button and any other value unchecks it; checking writes Mode.B and unchecking
        /// writes Mode.A. The data value must be non-null because Equals is called on it.
        /// </summary>
        public RadioButtonBindingInfo(string dataMember, TDataProp valueWhenFalse, TDataProp valueWhenTrue)
            : base(
            dataMember,
            "Checked",
            controlToData: isChecked => isChecked ? valueWhenTrue : valueWhenFalse,
            dataToControl: d => d.Equals(valueWhenTrue)
            ) {
        }
    }
}
