/*
 * Lets the user pick a new start time for a record and, when the dialog closes with OK, moves both
 * its start and stop times by the difference, so the duration stays the same. The properties
 * object is changed in place.
 */
using System;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Moves a record in time: the user gives the new start; OK shifts the start and stop times
    /// of the record properties by the same amount.
    /// </summary>
    public class TimeShift : WindowsForms.SimpleSettingsForm
    {
        private readonly PQRecordProperties _properties;
        private readonly DateTimePicker _start;

        public TimeShift(PQRecordProperties properties)
            : base(Properties.Resources.TimeShiftTitle)
        {
            _properties = properties;
            _start = AddRow(Properties.Resources.TimeShiftStart, new DateTimePicker
            {
                Format = DateTimePickerFormat.Custom,
                CustomFormat = "yyyy-MM-dd HH:mm:ss",
                ShowUpDown = true,
                Width = 200
            });
            // DateTimePicker throws when Value is set outside MinDate..MaxDate, so a start time
            // out of that range leaves the picker at its default value.
            if (properties.ActualStartTime >= _start.MinDate && properties.ActualStartTime <= _start.MaxDate)
            {
                _start.Value = properties.ActualStartTime;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // Example: start 10:00, stop 12:00, new start 10:30 gives a shift of 30 minutes,
                // so stop becomes 12:30 and start 10:30; a zero shift leaves both untouched.
                var shift = _start.Value - _properties.ActualStartTime;
                if (shift != TimeSpan.Zero)
                {
                    _properties.ActualStopTime = _properties.ActualStopTime + shift;
                    _properties.ActualStartTime = _start.Value;
                }
            }
            base.OnFormClosing(e);
        }
    }
}
