/*
 * A dialog that edits an export filter on a working copy. The constructor copies the given filter,
 * or starts a new one, then builds a three-column layout and fills both lists. Picking quantities
 * on the left and pressing >> turns each into a FilterElement that carries the current option
 * values. << removes the selected elements, and after either change the right list is rebuilt from
 * Filter, while typing in the search box queries the quantity provider again. Name and date-time
 * split are checked and written into Filter only when the dialog closes with OK;
 * CustomFilterValidationRule rejects empty names and names already taken, ignoring case.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Export;

namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    /// <summary>
    /// Edits a user export filter: its name (checked by the given rule) and its elements, each a
    /// quantity with interval, phase, phase number, harmonic number and unit. An existing filter
    /// is edited as a copy that keeps its Guid, so it replaces the original when saved.
    /// </summary>
    public class FilterEditor : Form
    {
        /// <summary>
        /// Source of the selectable quantities; it is queried again with the search text on every
        /// change.
        /// </summary>
        private readonly IProvideExportQuantities _quantities;
        private readonly ValidationRule _nameRule;
        private readonly TextBox _name = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox _search = new TextBox { Dock = DockStyle.Fill };
        /// <summary>
        /// Items are bound through FillAvailable and shown by their Value; AddElement reads them
        /// back as KeyValuePair&lt;QuantityType, string&gt;.
        /// </summary>
        private readonly ListBox _available = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Value" };
        /// <summary>
        /// Mirrors Filter.ListOfFilterElements; with no DisplayMember set, each element is shown by
        /// its ToString.
        /// </summary>
        private readonly ListBox _elements = new ListBox { Dock = DockStyle.Fill };
        /// <summary>
        /// Each combo lists every value of its enum and starts on the first, so SelectedItem is
        /// never null when AddElement casts it.
        /// </summary>
        private readonly ComboBox _interval = NewCombo(typeof(BasicIntervalType));
        private readonly ComboBox _phase = NewCombo(typeof(PhaseType));
        private readonly ComboBox _unit = NewCombo(typeof(Unit));
        /// <summary>
        /// Range -1 to 16 (the harmonic number below allows -1 to 512); the decimal value is cast
        /// to int for each new element.
        /// </summary>
        private readonly NumericUpDown _phaseNo = new NumericUpDown { Minimum = -1, Maximum = 16 };
        private readonly NumericUpDown _harmNo = new NumericUpDown { Minimum = -1, Maximum = 512 };
        private readonly CheckBox _dateTimeSplit = new CheckBox { AutoSize = true };

        public FilterEditor(IProvideExportQuantities quantities, ValidationRule nameRule, ExportFilter filter)
        {
            _quantities = quantities;
            _nameRule = nameRule;
            // The copy keeps name, Guid and version, and its elements are deep copies, so edits
            // made here never reach the caller's filter object; the caller reads the result from
            // Filter.
            Filter = filter == null
                ? new ExportFilter()
                : new ExportFilter(filter.Name, filter.Guid)
                {
                    Version = filter.Version,
                    IsDateTimeSplit = filter.IsDateTimeSplit,
                    ListOfFilterElements = filter.ListOfFilterElements.Select(x => x.CreateDeepCopy()).ToList()
                };

            Text = Properties.Resources.FilterEditorTitle;
            Width = 760;
            Height = 520;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var add = new Button { Text = ">>", AutoSize = true };
            var remove = new Button { Text = "<<", AutoSize = true };
            // Enter presses OK and Escape presses Cancel; both buttons close the dialog through
            // their DialogResult, which OnFormClosing then inspects.
            AcceptButton = ok;
            CancelButton = cancel;

            var options = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            AddRow(options, Properties.Resources.FilterEditorInterval, _interval);
            AddRow(options, Properties.Resources.FilterEditorPhase, _phase);
            AddRow(options, Properties.Resources.FilterEditorPhaseNo, _phaseNo);
            AddRow(options, Properties.Resources.FilterEditorHarmonic, _harmNo);
            AddRow(options, Properties.Resources.FilterEditorUnit, _unit);
            // The two buttons come after the option rows and fill the next cells of the two-column
            // table.
            options.Controls.Add(add);
            options.Controls.Add(remove);

            var left = new TableLayoutPanel { Dock = DockStyle.Fill, RowCount = 2 };
            left.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            left.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            left.Controls.Add(_search);
            left.Controls.Add(_available);

            // Three columns: the search box and available quantities (40 %), the options at their
            // natural width, and the filter's elements (60 %).
            var body = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3 };
            body.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
            body.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            body.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));
            body.Controls.Add(left);
            body.Controls.Add(options);
            body.Controls.Add(_elements);

            var top = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true };
            AddRow(top, Properties.Resources.FilterEditorName, _name);
            AddRow(top, Properties.Resources.FilterEditorDateTimeSplit, _dateTimeSplit);

            // Right-to-left flow puts Cancel, which is added first, at the right edge and OK to
            // its left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            // The Fill panel must be added before the Top and Bottom panels: controls added later
            // are docked first, so body is docked last and takes only the space they leave.
            Controls.Add(body);
            Controls.Add(top);
            Controls.Add(buttons);

            // Only name and date-time split are loaded into controls here; they go back into
            // Filter only in OnFormClosing on OK.
            _name.Text = Filter.Name;
            _dateTimeSplit.Checked = Filter.IsDateTimeSplit;
            _search.TextChanged += (s, e) => FillAvailable();
            add.Click += (s, e) => AddElement();
            remove.Click += (s, e) => RemoveElement();
            // Both lists are filled once before the form is shown; after that only the events
            // refill them.
            FillAvailable();
            FillElements();
        }

        /// <summary>
        /// The edited filter; valid after OK.
        /// </summary>
        public ExportFilter Filter { get; }

        /// <summary>
        /// Throws if the enum has no values, because index 0 then does not exist.
        /// </summary>
        private static ComboBox NewCombo(Type enumType)
        {
            var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (var value in Enum.GetValues(enumType))
            {
                combo.Items.Add(value);
            }
            combo.SelectedIndex = 0;
            return combo;
        }

        private static void AddRow(TableLayoutPanel table, string label, Control editor)
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(editor);
        }

        private void FillAvailable()
        {
            // Rebinding replaces the whole list, so any selection in it is lost on every
            // keystroke; the result is sorted by display text.
            _available.DataSource = _quantities.Get(_search.Text).OrderBy(x => x.Value).ToList();
        }

        private void FillElements()
        {
            // Rebuilt from scratch so the list shows exactly what Filter holds after each add or
            // remove.
            _elements.Items.Clear();
            foreach (var element in Filter.ListOfFilterElements)
            {
                _elements.Items.Add(element);
            }
        }

        private void AddElement()
        {
            // Every selected quantity becomes one element, and all of them share the option values
            // current at the click; with nothing selected, nothing is added.
            foreach (var item in _available.SelectedItems.Cast<System.Collections.Generic.KeyValuePair<QuantityType, string>>())
            {
                Filter.AddFilterElement(new FilterElement
                {
                    QuantityType = item.Key,
                    IntervalType = (BasicIntervalType)_interval.SelectedItem,
                    PhaseType = (PhaseType)_phase.SelectedItem,
                    PhaseNo = (int)_phaseNo.Value,
                    HarmNo = (int)_harmNo.Value,
                    Unit = (Unit)_unit.SelectedItem
                });
            }
            FillElements();
        }

        private void RemoveElement()
        {
            // The selection is copied before anything is removed, so the loop runs over a fixed
            // set of elements.
            foreach (var element in _elements.SelectedItems.Cast<FilterElement>().ToList())
            {
                Filter.RemoveFilterElement(element);
            }
            FillElements();
        }

        /// <summary>
        /// OK is taken only with a valid name and at least one element.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only an OK close is checked; Cancel or the title-bar close button pass straight
            // through and leave Filter's name and split as they were copied.
            if (DialogResult == DialogResult.OK)
            {
                // Both the name rule and a non-empty element list must pass; for example, a valid
                // name with zero elements still blocks closing.
                if (!_nameRule.Validate(_name, _name.Text) || Filter.ListOfFilterElements.Count == 0)
                {
                    MessageBox.Show(this, _nameRule.ErrorText ?? Properties.Resources.FilterEditorInvalid, Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Cancelling the close keeps the dialog open with everything entered so far.
                    e.Cancel = true;
                }
                else
                {
                    // The name is stored trimmed, which is the same trimmed form that
                    // CustomFilterValidationRule checks.
                    Filter.Name = _name.Text.Trim();
                    Filter.IsDateTimeSplit = _dateTimeSplit.Checked;
                }
            }
            base.OnFormClosing(e);
        }
    }

    /// <summary>
    /// A user filter's name must not be empty nor the name of another filter.
    /// </summary>
    public class CustomFilterValidationRule : ValidationRule
    {
        /// <summary>
        /// Names the edited filter may not take; they are compared with the trimmed input, ignoring
        /// case in the current culture.
        /// </summary>
        private readonly System.Collections.Generic.IList<string> _takenNames;

        public CustomFilterValidationRule(System.Collections.Generic.IList<string> takenNames)
        {
            _takenNames = takenNames;
            ErrorText = Properties.Resources.FilterEditorInvalid;
        }

        public override bool Validate(Control control, object value)
        {
            // Null or non-string values count as empty. Example: with "Voltage" taken, "  voltage
            // " trims to "voltage", matches ignoring case and is rejected; "   " trims to empty
            // and is rejected too.
            var name = (value as string ?? string.Empty).Trim();
            return name.Length > 0 && !_takenNames.Contains(name, StringComparer.CurrentCultureIgnoreCase);
        }
    }
}
