/*
 * A settings dialog for the transformer derating factor calculation. The constructor fills a type
 * list with every TdfCalculation value and two numeric editors from the given settings, or from
 * new default settings when none are given. The Settings property builds a new object from the
 * controls on every read, so the settings object passed in is never changed.
 */
using System;
using System.Windows.Forms;
using Elsalix.PQ.Calculator;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    /// <summary>
    /// Edits a copy of the record's transformer derating factor settings: the calculation (US or
    /// EU) and its exponents q and e.
    /// </summary>
    public class TransformerDeratingFactorForm : SimpleSettingsForm
    {
        private readonly ComboBox _type;
        private readonly NumericUpDown _q;
        private readonly NumericUpDown _e;

        public TransformerDeratingFactorForm(TdfCalculationSettings settings)
            : base(Properties.Resources.TransformerDeratingTitle)
        {
            settings = settings ?? new TdfCalculationSettings();
            _type = AddRow(Properties.Resources.TransformerDeratingType, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            foreach (TdfCalculation value in Enum.GetValues(typeof(TdfCalculation)))
            {
                _type.Items.Add(value);
            }
            // Preselects the type stored in the settings.
            _type.SelectedItem = settings.TdfType;
            // NumericUpDown keeps 0 as its Minimum and throws when Value is set outside 0..100, so
            // Q and E must lie in that range; they pass through decimal and back to double.
            _q = AddRow("q", new NumericUpDown { DecimalPlaces = 3, Increment = 0.1m, Maximum = 100, Value = (decimal)settings.Q });
            _e = AddRow("e", new NumericUpDown { DecimalPlaces = 3, Increment = 0.01m, Maximum = 100, Value = (decimal)settings.E });
        }

        public TdfCalculationSettings Settings
        {
            get
            {
                return new TdfCalculationSettings
                {
                    TdfType = (TdfCalculation)_type.SelectedItem,
                    Q = (double)_q.Value,
                    E = (double)_e.Value
                };
            }
        }
    }
}
