using System;
using System.Xml.Serialization;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.RemoteConfiguration.Data.Settings
{
    /// <summary>
    /// The "II" reply: versions, build, the functionality bit mask and the instrument's clock as
    /// Unix time; plus the instrument time the form keeps running from it.
    /// </summary>
    public class InstrumentInfo : NotifyPropertyChangedBase
    {
        private int _hwVersion, _fwVersion, _buildNo, _functionality;
        private uint _lastInstTimeUnix;
        private DateTime _currentPredictedInstTime;

        public int HwVersion { get { return _hwVersion; } set { if (value != _hwVersion) { _hwVersion = value; OnPropertyChanged(); } } }
        public int FwVersion { get { return _fwVersion; } set { if (value != _fwVersion) { _fwVersion = value; OnPropertyChanged(); } } }
        public int BuildNo { get { return _buildNo; } set { if (value != _buildNo) { _buildNo = value; OnPropertyChanged(); } } }
        public int Functionality { get { return _functionality; } set { if (value != _functionality) { _functionality = value; OnPropertyChanged(); } } }
        public uint LastInstTimeUnix { get { return _lastInstTimeUnix; } set { if (value != _lastInstTimeUnix) { _lastInstTimeUnix = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public DateTime CurrentPredictedInstTime { get { return _currentPredictedInstTime; } set { if (value != _currentPredictedInstTime) { _currentPredictedInstTime = value; OnPropertyChanged(); } } }

        /// <summary>
        /// Each recorder has one bit of Functionality, at the position of its RecorderType value.
        /// </summary>
        public bool IsRecorderEnabled(RecorderType recorderType)
        {
            return (Functionality & (1 << (int)recorderType)) != 0;
        }
    }
}
