/*
 * Pairs three capability flags with three request flags for the alarm, event and record lists. All
 * are plain change-notifying booleans that start false and raise PropertyChanged only on a real
 * change.
 */
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.RemoteConfiguration.Data.Settings
{
    /// <summary>
    /// Which lists the instrument can clear ("CL" query) and which of them to clear ("CL" update).
    /// </summary>
    public class GeneralSetup : NotifyPropertyChangedBase
    {
        private bool _canClearAlarmList, _canClearEventList, _canClearRecordList;
        /// <summary>
        /// Each Do flag is independent of its Can flag; nothing here stops a Do flag being true
        /// while the matching Can flag is false.
        /// </summary>
        private bool _doClearAlarmList, _doClearEventList, _doClearRecordList;

        public bool CanClearAlarmList { get { return _canClearAlarmList; } set { if (value != _canClearAlarmList) { _canClearAlarmList = value; OnPropertyChanged(); } } }
        public bool CanClearEventList { get { return _canClearEventList; } set { if (value != _canClearEventList) { _canClearEventList = value; OnPropertyChanged(); } } }
        public bool CanClearRecordList { get { return _canClearRecordList; } set { if (value != _canClearRecordList) { _canClearRecordList = value; OnPropertyChanged(); } } }
        public bool DoClearAlarmList { get { return _doClearAlarmList; } set { if (value != _doClearAlarmList) { _doClearAlarmList = value; OnPropertyChanged(); } } }
        public bool DoClearEventList { get { return _doClearEventList; } set { if (value != _doClearEventList) { _doClearEventList = value; OnPropertyChanged(); } } }
        public bool DoClearRecordList { get { return _doClearRecordList; } set { if (value != _doClearRecordList) { _doClearRecordList = value; OnPropertyChanged(); } } }
    }
}
