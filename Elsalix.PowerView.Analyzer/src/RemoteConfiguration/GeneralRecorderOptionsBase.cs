using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    /// <summary>
    /// The general recorder's choice of what else it records (events, alarms, ...): one check box
    /// per "General_Include..." setting, which holds "1" for included and "0" for left out. The
    /// derived options name the settings an instrument offers.
    /// </summary>
    public abstract class GeneralRecorderOptionsBase : UserControl
    {
        private readonly BindingSource _settings = new BindingSource();

        /// <summary>
        /// Builds the check boxes; the factory calls it once, with the connected instrument's
        /// firmware, before the general recorder page shows the options.
        /// </summary>
        public void Init(PQ.FileVersion fileVersion)
        {
            Controls.Clear();
            var options = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoSize = true };
            foreach (var option in Options)
            {
                var box = new CheckBox { Text = option.Value, AutoSize = true };
                var binding = new Binding("Checked", _settings, option.Key, true, DataSourceUpdateMode.OnPropertyChanged);
                binding.Format += (s, e) => e.Value = e.Value?.ToString() == "1";
                binding.Parse += (s, e) => e.Value = (bool)e.Value ? "1" : "0";
                box.DataBindings.Add(binding);
                options.Controls.Add(box);
            }
            var group = new GroupBox { Text = "Include", Dock = DockStyle.Fill };
            group.Controls.Add(options);
            Controls.Add(group);
            Size = new System.Drawing.Size(260, 40 + 24 * Options.Count());
        }

        /// <summary>
        /// The setting (a property of ProjectUIF_PARAMS) and the text of each check box.
        /// </summary>
        protected abstract IEnumerable<KeyValuePair<string, string>> Options { get; }

        public void UpdateDataSource(ProjectUIF_PARAMS projectUifParams)
        {
            _settings.DataSource = projectUifParams;
        }
    }
}
