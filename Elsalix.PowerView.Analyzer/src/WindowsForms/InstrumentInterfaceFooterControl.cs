using System;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    /// <summary>
    /// The footer of the record lists of the binary and memory-card downloads: which record types
    /// to show, how many records a page holds and the page navigator over bsPages, whose items are
    /// the pages of the list.
    /// </summary>
    public class InstrumentInterfaceFooterControl : UserControl
    {
        public readonly CheckBox chbShowGeneral = CreateFilter("General");
        public readonly CheckBox chbShowTransient = CreateFilter("Transient");
        public readonly CheckBox chbShowWaweform = CreateFilter("Waveform");
        public readonly CheckBox chbShowSnapshot = CreateFilter("Snapshot");
        public readonly BindingSource bsPages = new BindingSource();
        public readonly BindingNavigator bindingNavigator1;
        public readonly GroupBox gbFilters = new GroupBox { Text = "Show", Dock = DockStyle.Left, Width = 440, Visible = false };
        public readonly GroupBox gbRecPerPage = new GroupBox { Text = "Records per page", Dock = DockStyle.Left, Width = 160, Visible = false };
        private readonly NumericUpDown _recordsPerPage = new NumericUpDown { Minimum = 1, Maximum = 10000, Value = 30, Dock = DockStyle.Fill };

        public InstrumentInterfaceFooterControl()
        {
            bindingNavigator1 = new BindingNavigator(true) { BindingSource = bsPages, Dock = DockStyle.Fill, Visible = false };
            bindingNavigator1.Items.Remove(bindingNavigator1.AddNewItem);
            bindingNavigator1.Items.Remove(bindingNavigator1.DeleteItem);

            var filters = new FlowLayoutPanel { Dock = DockStyle.Fill };
            filters.Controls.AddRange(new Control[] { chbShowGeneral, chbShowTransient, chbShowWaweform, chbShowSnapshot });
            gbFilters.Controls.Add(filters);
            gbRecPerPage.Controls.Add(_recordsPerPage);

            Controls.Add(bindingNavigator1);
            Controls.Add(gbRecPerPage);
            Controls.Add(gbFilters);
            Height = 50;
        }

        public int RecordsPerPage => (int)_recordsPerPage.Value;

        /// <summary>
        /// The owner's list rebuild runs when a filter or the page size changes.
        /// </summary>
        public void AttachHandlers(EventHandler filterChanged)
        {
            foreach (var filter in new[] { chbShowGeneral, chbShowTransient, chbShowWaweform, chbShowSnapshot })
            {
                filter.CheckedChanged += filterChanged;
            }
            _recordsPerPage.ValueChanged += filterChanged;
        }

        private static CheckBox CreateFilter(string text)
        {
            return new CheckBox { Text = text, Checked = true, AutoSize = true };
        }
    }
}
