/*
 * Holds the alarm status as one int that raises PropertyChanged only when set to a different
 * value.
 */
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.RemoteConfiguration.Data.Settings
{
    /// <summary>
    /// The "AL" setting.
    /// </summary>
    public class AlarmSetup : NotifyPropertyChangedBase
    {
        private int _status;

        public int Status { get { return _status; } set { if (value != _status) { _status = value; OnPropertyChanged(); } } }
    }
}
