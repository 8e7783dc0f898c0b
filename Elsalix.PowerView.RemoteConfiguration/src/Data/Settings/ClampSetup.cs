/*
 * Holds one clamp settings group as change-notifying values plus a list of supported range names.
 * Scalar setters raise PropertyChanged only on a real change. The list reference is fixed;
 * AddSupportedRanges appends to it and then raises one change for the whole list.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.RemoteConfiguration.Data.Settings
{
    /// <summary>
    /// The "CT" (phase clamps) or "CN" (neutral clamp) settings: the clamps present, the clamp's
    /// name and flex ranges, and the range selected.
    /// </summary>
    public class ClampSetup : NotifyPropertyChangedBase
    {
        private int _clampPresenceFlags, _selectedFlexRange, _nativeIClamp, _ct;
        private bool _clampSupports10PercentRange;
        /// <summary>
        /// Starts empty rather than null, so Name can be read without a null check until null is
        /// assigned.
        /// </summary>
        private string _name = "";

        public int ClampPresenceFlags { get { return _clampPresenceFlags; } set { if (value != _clampPresenceFlags) { _clampPresenceFlags = value; OnPropertyChanged(); } } }
        public int SelectedFlexRange { get { return _selectedFlexRange; } set { if (value != _selectedFlexRange) { _selectedFlexRange = value; OnPropertyChanged(); } } }
        public int NativeIClamp { get { return _nativeIClamp; } set { if (value != _nativeIClamp) { _nativeIClamp = value; OnPropertyChanged(); } } }
        public int CT { get { return _ct; } set { if (value != _ct) { _ct = value; OnPropertyChanged(); } } }
        public bool ClampSupports10PercentRange { get { return _clampSupports10PercentRange; } set { if (value != _clampSupports10PercentRange) { _clampSupports10PercentRange = value; OnPropertyChanged(); } } }
        public string Name { get { return _name; } set { if (value != _name) { _name = value; OnPropertyChanged(); } } }

        public List<string> SupportedRanges { get; } = new List<string>();

        public void AddSupportedRanges(IEnumerable<string> ranges)
        {
            // Appends without clearing or removing duplicates, so calling twice with the same two
            // names leaves four entries. A null sequence makes AddRange throw
            // ArgumentNullException. Adding to SupportedRanges directly raises no change.
            SupportedRanges.AddRange(ranges);
            OnPropertyChanged("SupportedRanges");
        }
    }
}
