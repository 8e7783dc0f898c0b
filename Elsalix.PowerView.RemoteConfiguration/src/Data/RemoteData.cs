using System.ComponentModel;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.RemoteConfiguration.Data
{
    /// <summary>
    /// Everything the remote configuration reads from and writes to a PQ110: the settings and the
    /// recorders. Changes inside either are passed on as "Settings.X" or "Recorders.X".
    /// </summary>
    public class RemoteData : NotifyPropertyChangedBase
    {
        private SettingsData _settings;
        private RecordersData _recorders;

        public RemoteData()
        {
            Settings = new SettingsData();
            Recorders = new RecordersData();
        }

        public SettingsData Settings
        {
            get { return _settings; }
            set
            {
                if (value != _settings)
                {
                    if (_settings != null)
                        _settings.PropertyChanged -= _settings_PropertyChanged;
                    _settings = value;
                    if (_settings != null)
                        _settings.PropertyChanged += _settings_PropertyChanged;
                    OnPropertyChanged();
                }
            }
        }
        private void _settings_PropertyChanged(object sender, PropertyChangedEventArgs e) { OnPropertyChanged("Settings", e.PropertyName); }

        public RecordersData Recorders
        {
            get { return _recorders; }
            set
            {
                if (value != _recorders)
                {
                    if (_recorders != null)
                        _recorders.PropertyChanged -= _recorders_PropertyChanged;
                    _recorders = value;
                    if (_recorders != null)
                        _recorders.PropertyChanged += _recorders_PropertyChanged;
                    OnPropertyChanged();
                }
            }
        }
        private void _recorders_PropertyChanged(object sender, PropertyChangedEventArgs e) { OnPropertyChanged("Recorders", e.PropertyName); }
    }
}
