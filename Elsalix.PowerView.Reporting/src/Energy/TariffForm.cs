/*
 * Shows the tariff's current values in a two-column form and exposes the user's entries as
 * read-only properties; the constructor only reads the tariff. Values the controls cannot hold are
 * first pulled into their ranges, so out-of-range prices or dates do not make the constructor
 * throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Energy.Resources;

namespace Elsalix.PowerView.Reporting.Energy
{
    /// <summary>
    /// Dialog that edits one tariff: profile (one of the existing profiles or a new name), name,
    /// price per energy unit, start and stop time and recurrence. OK keeps the entries for the
    /// caller to copy onto the tariff.
    /// </summary>
    public class TariffForm : Form
    {
        /// <summary>
        /// Only these prefixes are offered; a tariff with any other prefix opens with kilo
        /// selected.
        /// </summary>
        private static readonly UnitPrefix[] Prefixes = { UnitPrefix.None, UnitPrefix.Kilo, UnitPrefix.Mega };

        private readonly ComboBox _profile = new ComboBox { Dock = DockStyle.Fill };
        private readonly TextBox _name = new TextBox { Dock = DockStyle.Fill };
        /// <summary>
        /// Minimum stays at its default of 0, so prices run from 0 to 1,000,000 with four decimals.
        /// </summary>
        private readonly NumericUpDown _value = new NumericUpDown { Dock = DockStyle.Fill, DecimalPlaces = 4, Maximum = 1000000 };
        private readonly ComboBox _prefix = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly DateTimePicker _start = new DateTimePicker { Dock = DockStyle.Fill, Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm" };
        private readonly DateTimePicker _stop = new DateTimePicker { Dock = DockStyle.Fill, Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm" };
        private readonly ComboBox _recurrence = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// The base unit is kept from the tariff and cannot be edited; only its prefix can.
        /// </summary>
        private readonly Unit _unit;

        public TariffForm(List<Tariff> profiles, Tariff tariff)
        {
            Text = EnergyResources.TariffName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Width = 420;
            Height = 330;

            // The profile box keeps the default editable style, so its Text is either a listed
            // profile name or one the user typed.
            _profile.Items.AddRange(profiles.Select(p => (object)p.ProfileName).ToArray());
            _profile.Text = tariff.ProfileName;
            _name.Text = tariff.Name;
            // NumericUpDown.Value throws outside Minimum..Maximum, so the price is clamped first:
            // 2,500,000 opens as 1,000,000 and -5 opens as 0.
            _value.Value = Math.Min(_value.Maximum, Math.Max(_value.Minimum, tariff.Value));
            // A tariff without UnitInfo is treated as watt hours with a kilo prefix.
            _unit = tariff.UnitInfo?.Unit ?? PQ.Unit.WattHours;
            _prefix.Items.AddRange(Prefixes.Select(p => (object)p).ToArray());
            _prefix.SelectedItem = Prefixes.Contains(tariff.UnitInfo?.UnitPrefix ?? UnitPrefix.Kilo) ? (object)(tariff.UnitInfo?.UnitPrefix ?? UnitPrefix.Kilo) : UnitPrefix.Kilo;
            _start.Value = Clamp(tariff.Period.StartBaseDateTime);
            _stop.Value = Clamp(tariff.Period.StopBaseDateTime);
            // Dummy is never offered. The current pattern is matched by Key, and an unmatched one
            // selects the first choice.
            var recurrences = RecurrencePatternElementType.GetEnumerations().Where(r => r != RecurrencePatternElementType.Dummy).ToArray();
            _recurrence.Items.AddRange(recurrences.Cast<object>().ToArray());
            _recurrence.SelectedItem = recurrences.FirstOrDefault(r => r.Key == tariff.Period.RecurrencePatternElementType.Key) ?? recurrences.FirstOrDefault();

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
            // AddRow puts a label and then its control, so each row fills the two columns left to
            // right.
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));
            AddRow(layout, "Profile", _profile);
            AddRow(layout, EnergyResources.TariffName, _name);
            AddRow(layout, EnergyResources.CostCurrency, _value);
            AddRow(layout, "Unit prefix", _prefix);
            AddRow(layout, EnergyResources.StartTime, _start);
            AddRow(layout, EnergyResources.Duration, _stop);
            AddRow(layout, EnergyResources.Pattern, _recurrence);

            // Clicking a button that has a DialogResult closes the dialog with that result.
            // AcceptButton and CancelButton let Enter and Escape press them.
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 32 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            // The filled layout is added before the bottom-docked button panel, so the panel
            // claims its edge first.
            Controls.Add(layout);
            Controls.Add(buttons);
        }

        public string TariffProfile => _profile.Text;

        public string TariffName => _name.Text;

        public decimal Value => _value.Value;

        /// <summary>
        /// SelectedItem is always set in the constructor, and the drop-down list style allows no
        /// free text, so the cast always has a prefix to read.
        /// </summary>
        public UnitInfo Unit => new UnitInfo(_unit, (UnitPrefix)_prefix.SelectedItem);

        public DateTime StartTime => _start.Value;

        public DateTime StopTime
        {
            get { return _stop.Value; }
            // The setter clamps like the constructor does, so a caller can pass a date outside the
            // picker's range.
            set { _stop.Value = Clamp(value); }
        }

        public RecurrencePatternElementType RecurrenceType => (RecurrencePatternElementType)_recurrence.SelectedItem;

        private static void AddRow(TableLayoutPanel layout, string label, Control control)
        {
            layout.Controls.Add(new Label { Text = label, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft });
            layout.Controls.Add(control);
        }

        /// <summary>
        /// The date picker takes dates from 1753 on; the tariffs' base times may be earlier.
        /// </summary>
        private static DateTime Clamp(DateTime value)
        {
            return value < DateTimePicker.MinimumDateTime ? DateTimePicker.MinimumDateTime
                : value > DateTimePicker.MaximumDateTime ? DateTimePicker.MaximumDateTime : value;
        }
    }
}
