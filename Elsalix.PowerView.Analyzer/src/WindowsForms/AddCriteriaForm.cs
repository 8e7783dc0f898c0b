using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.ClassLocalization;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Adds a time window to the time-specified criteria: the user picks one of the listed
    /// quantity and tariff criteria and the start time of the new window; the new criterion is a
    /// copy of the picked one starting then (the caller sets the end times).
    /// </summary>
    public class AddCriteriaForm : WindowsForms.SimpleSettingsForm
    {
        private readonly ComboBox _criteria;
        private readonly DateTimePicker _start;

        public AddCriteriaForm(BindingList<LocalizedVoltageQualityTimeSpecifiedCriteria> criteria)
            : base(Properties.Resources.AddCriteriaTitle)
        {
            _criteria = AddRow(Properties.Resources.AddCriteriaQuantity, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 240 });
            foreach (var item in criteria.GroupBy(x => x.QuantityType + " " + x.Tariff).Select(g => g.First()))
            {
                _criteria.Items.Add(new ComboboxItem(item.QuantityType + " " + item.Tariff, item));
            }
            if (_criteria.Items.Count > 0)
            {
                _criteria.SelectedIndex = 0;
            }
            _start = AddRow(Properties.Resources.AddCriteriaStart, new DateTimePicker
            {
                Format = DateTimePickerFormat.Custom,
                CustomFormat = "HH:mm",
                ShowUpDown = true,
                Value = DateTime.Today
            });
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && _criteria.SelectedItem == null)
            {
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// The new criterion: a unique copy of the picked one with the chosen start time.
        /// </summary>
        public PQCriteria GetCriteria()
        {
            var picked = (LocalizedVoltageQualityTimeSpecifiedCriteria)((ComboboxItem)_criteria.SelectedItem).Value;
            var criteria = picked.Criteria.GetUniqueDeepCopy();
            criteria.StartTime = _start.Value.TimeOfDay;
            return criteria;
        }
    }
}
