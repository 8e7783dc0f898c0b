using System.ComponentModel;
using System.Windows.Forms;
using Elsalix.PowerView.RemoteConfiguration.Data;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    /// <summary>
    /// The settings of one recorder of a legacy remote configuration as an editable property
    /// sheet; the form shows the view whose RecorderType is selected.
    /// </summary>
    public abstract class RemoteRecorderView : UserControl
    {
        private readonly PropertyGrid _recorder = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private RemoteData _remoteData;

        protected RemoteRecorderView()
        {
            Controls.Add(_recorder);
        }

        public abstract RecorderType RecorderType { get; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RemoteData RemoteData
        {
            get { return _remoteData; }
            set
            {
                _remoteData = value;
                var recorder = value == null ? null : GetRecorder(value.Recorders);
                if (recorder != null) RemoteSetupView.ExpandNestedSettings(recorder);
                _recorder.SelectedObject = recorder;
            }
        }

        /// <summary>
        /// The recorder of this view's type.
        /// </summary>
        protected abstract object GetRecorder(RecordersData recorders);
    }
}
