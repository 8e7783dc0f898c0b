using System;
using System.ComponentModel;
using System.Windows.Forms;
using Elsalix.PowerView.RemoteConfiguration.Data;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    /// <summary>
    /// The instrument settings of a legacy remote configuration (RemoteData.Settings) as an
    /// editable property sheet, with the command that clears the instrument's memory.
    /// </summary>
    public class RemoteSetupView : UserControl
    {
        private readonly PropertyGrid _settings = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private RemoteData _remoteData;

        public event EventHandler ClearMemoryRequested;

        public RemoteSetupView()
        {
            var clearMemory = new Button { Text = "Clear memory...", AutoSize = true, Dock = DockStyle.Bottom };
            clearMemory.Click += (s, e) => ClearMemoryRequested?.Invoke(this, EventArgs.Empty);
            Controls.Add(_settings);
            Controls.Add(clearMemory);
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RemoteData RemoteData
        {
            get { return _remoteData; }
            set
            {
                _remoteData = value;
                _settings.SelectedObject = value?.Settings;
            }
        }
    }
}
