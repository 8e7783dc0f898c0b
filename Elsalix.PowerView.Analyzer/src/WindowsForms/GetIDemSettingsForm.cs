using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Asks for the demand current the TDD is computed against: the record's average current or a
    /// value the user gives.
    /// </summary>
    public class GetIDemSettingsForm : WindowsForms.SimpleSettingsForm
    {
        /// <summary>
        /// Whether the user's current is used, and that current.
        /// </summary>
        public class IDemSettings
        {
            public IDemSettings(bool useCustomCurrentValue, double customCurrent)
            {
                UseCustomCurrentValue = useCustomCurrentValue;
                CustomCurrent = customCurrent;
            }

            public bool UseCustomCurrentValue { get; }

            public double CustomCurrent { get; }
        }

        private readonly CheckBox _useCustom;
        private readonly NumericUpDown _current;

        public GetIDemSettingsForm(IDemSettings settings)
            : base(Properties.Resources.DemandCurrentTitle)
        {
            _useCustom = AddRow(Properties.Resources.DemandCurrentUseCustom, new CheckBox { Checked = settings.UseCustomCurrentValue });
            _current = AddRow(Properties.Resources.DemandCurrentValue, new NumericUpDown
            {
                DecimalPlaces = 2,
                Maximum = decimal.MaxValue,
                Value = (decimal)settings.CustomCurrent,
                Enabled = settings.UseCustomCurrentValue
            });
            _useCustom.CheckedChanged += (s, e) => _current.Enabled = _useCustom.Checked;
        }

        public IDemSettings Settings => new IDemSettings(_useCustom.Checked, (double)_current.Value);
    }
}
