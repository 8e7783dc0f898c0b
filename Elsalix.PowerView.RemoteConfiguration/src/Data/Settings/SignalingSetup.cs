using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.RemoteConfiguration.Data.Settings
{
    /// <summary>
    /// The "SI" settings: the two signalling frequencies in Hz, one decimal.
    /// </summary>
    public class SignalingSetup : NotifyPropertyChangedBase
    {
        private float _freq1, _freq2;

        public float Freq1 { get { return _freq1; } set { if (value != _freq1) { _freq1 = value; OnPropertyChanged(); } } }
        public float Freq2 { get { return _freq2; } set { if (value != _freq2) { _freq2 = value; OnPropertyChanged(); } } }
    }
}
