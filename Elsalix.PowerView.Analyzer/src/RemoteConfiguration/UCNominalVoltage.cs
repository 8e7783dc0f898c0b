/*
 * Provides a WinForms control for editing a nominal voltage and a delta/star factor, both bound
 * through bsSettings to a ProjectUIF_PARAMS object. The binding's Format and Parse handlers
 * convert between the data source's invariant-culture exponent string and the text the user edits.
 * UpdateDataSource must run before anything that reads the ratio, because the ratio control is
 * only assigned there. When that control raises VoltageRatioChanged, the combo is adjusted and the
 * voltage is clamped to limits scaled by ratio and factor. Validation rejects text that does not
 * parse or falls outside the facade's normalized boundary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Elsalix.PowerView.V3.Common;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.NominalVoltageLogic;
using Elsalix.PowerView.V3.Common.NominalVoltageLogic.Base;
using Elsalix.PowerView.V3.Common.NominalVoltageLogic.Helpers;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.PQ;
using System.Reactive.Disposables;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public partial class UCNominalVoltage : UserControl
    {
        /// <summary>
        /// Supplies range definitions, normalization and the allowed boundary used for display
        /// formatting and validation.
        /// </summary>
        private readonly INominalVoltageFacade _nominalVoltage;
        /// <summary>
        /// Holds the ratio-change subscription so Dispose can end it.
        /// </summary>
        private readonly CompositeDisposable disposables = new CompositeDisposable();

        /// <summary>
        /// Null until UpdateDataSource runs, so ratio-dependent methods must not be reached before
        /// that call.
        /// </summary>
        private IChangeVoltageRatio _voltageRatioControl;

        public UCNominalVoltage()
        {
            InitializeComponent();

            gbPotentialTransformer.Text = Localization.GetString("InfoItemMeasSettingsPTransformer");
            lblUnitV.Text = Localization.GetUnit(Unit.Volts, UnitPrefix.None);

            _nominalVoltage = new DefaultNominalVoltageFacade();

            cbDeltaStar.DataSource = GetDeltaStarItems();

            // Must come after InitializeComponent, because the "Text" binding these handlers
            // attach to is created there.
            txtNominalVoltage.DataBindings["Text"].Format += NominalFormat;
            txtNominalVoltage.DataBindings["Text"].Parse += NominalParse;
        }

        /// <summary>
        /// Converts what the user typed back into the stored form, e.g. 230 becomes
        /// "2.300000E+002".
        /// </summary>
        private static void NominalParse(object sender, ConvertEventArgs e)
        {
            float temp;
            e.Value.ToString().TryParseFloatCurrentUICulture(out temp);
            e.Value = FormatForDataSource(temp);
        }

        private static string FormatForDataSource(float value)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:E6}", value);
        }

        /// <summary>
        /// Checks the value against the facade's boundary, inclusive at both ends; the ratio is
        /// truncated to int, so 2.5 is passed as 2.
        /// </summary>
        private bool CheckBoundary(float value)
        {
            var boundary = _nominalVoltage.GetNormalizedBoundary((int)_voltageRatioControl.GetRatio(), GetDeltaStar());

            if (boundary.Start <= value && value <= boundary.End)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses the stored string, normalizes it, and calls Rescale(1000) when the value's range
        /// uses the kilo prefix; the result is shown with current-culture ToString.
        /// </summary>
        private void NominalFormat(object sender, ConvertEventArgs e)
        {
            float temp;
            e.Value.ToString().TryParseFloat(out temp);
            var rangeValues = _nominalVoltage.GetRangeDefinitionForValue(temp, UnitPrefix.None);
            var normalizedValue = _nominalVoltage.GetNormalizedValue(temp, UnitPrefix.None);
            if (rangeValues.Prefix == UnitPrefix.Kilo)
                normalizedValue.Rescale(1000);
            e.Value = normalizedValue.Value.ToString();
        }

        /// <summary>
        /// Item values "0", "1" and "2" are what binds to TRIKOT_STAR_FACTOR_ID, and they match the
        /// list indexes that DeltaValue relies on.
        /// </summary>
        private static IList<ComboboxItem> GetDeltaStarItems()
        {
            return new List<ComboboxItem>
            {
                new ComboboxItem("1", "0"),
                new ComboboxItem("\u221a(3)", "1"),
                new ComboboxItem("1/\u221a(3)", "2"),
            };
        }

        private double DeltaValue()
        {
            var value = cbDeltaStar.SelectedIndex;
            return new DeltaStar().GetValueById(value);
        }

        /// <summary>
        /// With a ratio of exactly 1 the limit is fixed at 50; otherwise it scales, e.g. ratio 100
        /// with factor d gives 5000·d.
        /// </summary>
        private double UnomMin()
        {
            if (_voltageRatioControl.GetRatio() == decimal.One)
                return 50;
            return 50 * (double)_voltageRatioControl.GetRatio() * DeltaValue();
        }

        /// <summary>
        /// The same scaling as UnomMin with base 1000, e.g. ratio 100 with factor d gives 100000·d.
        /// </summary>
        private double UnomMax()
        {
            double maxMultiplier = 1;
            if (_voltageRatioControl.GetRatio() == decimal.One)
                return 1000 * maxMultiplier;
            return 1000 * maxMultiplier * (double)_voltageRatioControl.GetRatio() * DeltaValue();
        }

        private void updRatio_ValueChanged(object e)
        {
            // The combo is reset before clamping so the clamp reads the final selection.
            AdjustDeltaStar();
            AdjustNominalVoltage();
        }

        private void AdjustNominalVoltage()
        {
            double temp;
            // Unparsable text leaves temp at 0, which the clamp then raises to UnomMin.
            double.TryParse(txtNominalVoltage.Text, out temp);
            if (temp > UnomMax())
                temp = UnomMax();
            else
            {
                if (temp < UnomMin())
                    temp = UnomMin();
            }

            txtNominalVoltage.Text = ((decimal)temp).ToString();
        }

        private void AdjustDeltaStar()
        {
            // A ratio of exactly 1 disables the combo and forces index 0.
            cbDeltaStar.Enabled = _voltageRatioControl.GetRatio() != decimal.One;

            if (_voltageRatioControl.GetRatio() == decimal.One)
            {
                cbDeltaStar.SelectedIndex = 0;
            }
        }

        public void UpdateDataSource(ProjectUIF_PARAMS projectUifParams, IChangeVoltageRatio voltageRatio)
        {
            bsSettings.DataSource = projectUifParams;
            _voltageRatioControl = voltageRatio;
            // The ratio control must be a Control, because it is placed into panel1.
            panel1.Controls.Add((Control)_voltageRatioControl);
            disposables.Add(_voltageRatioControl.VoltageRatioChanged.Subscribe(updRatio_ValueChanged));
            _voltageRatioControl.SetDataSource(projectUifParams);

            AdjustDeltaStar();
        }

        private float GetDeltaStar()
        {
            int value;
            // Parses the selected item's Value rather than using SelectedIndex; both give the same
            // id for the three items built here.
            int.TryParse((cbDeltaStar.SelectedItem as ComboboxItem).Value.ToString(), out value);
            return (float)new DeltaStar().GetValueById(value);
        }

        private void txtNominalVoltage_Validating(object sender, CancelEventArgs e)
        {
            float temp;
            if (!txtNominalVoltage.Text.TryParseFloatCurrentUICulture(out temp))
            {
                // Cancelling keeps focus in the text box until the value is valid.
                e.Cancel = true;
                errorProvider1.SetError(txtNominalVoltage, GetErrorMessage());
                return;
            }

            if (!CheckBoundary(temp))
            {
                e.Cancel = true;
                errorProvider1.SetError(txtNominalVoltage, GetErrorMessage());
            }
        }

        private string GetErrorMessage()
        {
            var boundary = _nominalVoltage.GetNormalizedBoundary((int)_voltageRatioControl.GetRatio(), GetDeltaStar());

            // Argument {3} is the localized prefix, followed by start, unit, end and unit.
            return string.Format("{3} {0} {2} - {1} {2}", boundary.Start, boundary.End,
                Localization.GetUnit(Unit.Volts, UnitPrefix.None), Localization.GetString("ValidValueIsBetween"));
        }

        /// <summary>
        /// Runs only after validation passes, so it clears any earlier error.
        /// </summary>
        private void txtNominalVoltage_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(txtNominalVoltage, "");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Ends the ratio subscription together with the designer components.
                disposables.Dispose();
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
