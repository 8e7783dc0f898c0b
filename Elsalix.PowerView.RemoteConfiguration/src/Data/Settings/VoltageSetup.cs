using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.RemoteConfiguration.Data.Settings
{
    /// <summary>
    /// The "VT" setting: the voltage transformer ratio.
    /// </summary>
    public class VoltageSetup : NotifyPropertyChangedBase
    {
        private int _vt;

        public int VT { get { return _vt; } set { if (value != _vt) { _vt = value; OnPropertyChanged(); } } }
    }
}
