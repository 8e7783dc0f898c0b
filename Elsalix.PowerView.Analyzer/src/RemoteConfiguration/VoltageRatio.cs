/*
 * Provides two editors for the instrument's voltage ratio: one for a single stored number, and one
 * for a primary and secondary pair. Both write straight into the ProjectUIF_PARAMS they are bound
 * to and signal each change through VoltageRatioChanged. SetDataSource binds new parameters and
 * must be called before any edit is written back; until then, value changes only move the inputs.
 * VoltageRatioInput gives both editors the same 1 to 1000000 whole-number input and the same text
 * parsing and formatting.
 */
using System;
using System.Globalization;
using System.Reactive.Subjects;
using System.Windows.Forms;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    /// <summary>
    /// The voltage ratio of instruments that store one number (VOLTAGE_RATIO).
    /// </summary>
    public class VoltageRatioSingle : FlowLayoutPanel, IChangeVoltageRatio
    {
        private readonly Subject<object> _changed = new Subject<object>();
        private readonly NumericUpDown _ratio = VoltageRatioInput.Create();
        private ProjectUIF_PARAMS _parameters;

        public VoltageRatioSingle()
        {
            Dock = DockStyle.Fill;
            Controls.Add(new Label { Text = "Voltage ratio", AutoSize = true, Anchor = AnchorStyles.Left });
            Controls.Add(_ratio);
            _ratio.ValueChanged += (s, e) =>
            {
                // Skips writing while no parameters are bound, which includes the moment
                // SetDataSource loads a value.
                if (_parameters == null) return;
                _parameters.VOLTAGE_RATIO = VoltageRatioInput.Format(_ratio.Value);
                _changed.OnNext(null);
            };
        }

        public IObservable<object> VoltageRatioChanged => _changed;

        public void SetDataSource(ProjectUIF_PARAMS parameters)
        {
            // Unbinding first means the Value assignment below, which can raise ValueChanged,
            // leaves the parameters untouched. After binding, one change is signalled even if the
            // value did not change.
            _parameters = null;
            _ratio.Value = VoltageRatioInput.Parse(parameters.GetVoltageRatio().Item1, _ratio);
            _parameters = parameters;
            _changed.OnNext(null);
        }

        public decimal GetRatio() => _ratio.Value;
    }

    /// <summary>
    /// The voltage ratio of instruments that store the transformer's primary and secondary
    /// voltages (VOLTAGE_RATIO_PRIM, VOLTAGE_RATIO_SEC); the ratio is primary / secondary.
    /// </summary>
    public class VoltageRatioPrimarySecondary : FlowLayoutPanel, IChangeVoltageRatio
    {
        private readonly Subject<object> _changed = new Subject<object>();
        private readonly NumericUpDown _primary = VoltageRatioInput.Create();
        private readonly NumericUpDown _secondary = VoltageRatioInput.Create();
        private ProjectUIF_PARAMS _parameters;

        public VoltageRatioPrimarySecondary()
        {
            Dock = DockStyle.Fill;
            Controls.Add(new Label { Text = "Voltage ratio, primary", AutoSize = true, Anchor = AnchorStyles.Left });
            Controls.Add(_primary);
            Controls.Add(new Label { Text = "secondary", AutoSize = true, Anchor = AnchorStyles.Left });
            Controls.Add(_secondary);
            EventHandler changed = (s, e) =>
            {
                if (_parameters == null) return;
                _parameters.VOLTAGE_RATIO_PRIM = VoltageRatioInput.Format(_primary.Value);
                _parameters.VOLTAGE_RATIO_SEC = VoltageRatioInput.Format(_secondary.Value);
                _changed.OnNext(null);
            };
            _primary.ValueChanged += changed;
            _secondary.ValueChanged += changed;
        }

        public IObservable<object> VoltageRatioChanged => _changed;

        public void SetDataSource(ProjectUIF_PARAMS parameters)
        {
            // Without this, loading the new primary would write it, together with the old
            // secondary, into the previously bound parameters.
            _parameters = null;
            var ratio = parameters.GetVoltageRatio();
            _primary.Value = VoltageRatioInput.Parse(ratio.Item1, _primary);
            _secondary.Value = VoltageRatioInput.Parse(ratio.Item2, _secondary);
            _parameters = parameters;
            _changed.OnNext(null);
        }

        /// <summary>
        /// The secondary is at least 1, so the division never fails; for example, primary 20000 and
        /// secondary 100 give 200.
        /// </summary>
        public decimal GetRatio() => _primary.Value / _secondary.Value;
    }

    internal static class VoltageRatioInput
    {
        public static NumericUpDown Create() => new NumericUpDown { Minimum = 1, Maximum = 1000000, Width = 80 };

        /// <summary>
        /// A missing or unreadable value shows as 1 (no transformer).
        /// </summary>
        public static decimal Parse(string text, NumericUpDown input)
        {
            decimal value;
            // Text is read with the invariant culture, so 1.5 reads the same on every locale. The
            // result is then clamped: for example, 0 gives 1 and 2000000 gives 1000000.
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out value)) value = 1;
            return Math.Min(input.Maximum, Math.Max(input.Minimum, value));
        }

        /// <summary>
        /// decimal.ToInt32 drops any fraction, so the stored text is always a whole number; for
        /// example, 200.7 is stored as 200.
        /// </summary>
        public static string Format(decimal value) => decimal.ToInt32(value).ToString(CultureInfo.InvariantCulture);
    }
}
