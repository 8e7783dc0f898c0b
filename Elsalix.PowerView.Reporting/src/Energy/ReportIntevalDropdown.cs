/*
 * Wraps a DevExpress checked combo box that lists the report intervals. FillIntervals must run
 * first to load the Interval values as items; SetDefaultInterval then checks one of them, and
 * GetTimeSpan converts an interval to its length.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Elsalix.PowerView.Reporting.Energy
{
    public class ReportIntevalDropdown
    {
        public ReportIntevalDropdown(CheckedComboBoxEdit dropdown)
        {
            ComboBoxEdit = dropdown;
        }

        public CheckedComboBoxEdit ComboBoxEdit { get; }

        public void FillIntervals()
        {
            // BeginUpdate batches the clear and refill, and EndUpdate in the finally block resumes
            // the editor even if SetFlags throws.
            ComboBoxEdit.Properties.Items.BeginUpdate();
            try
            {
                ComboBoxEdit.Properties.Items.Clear();
                ComboBoxEdit.Properties.SetFlags(typeof(EnergyReportMain.Interval));
            }
            finally
            {
                ComboBoxEdit.Properties.Items.EndUpdate();
            }
        }

        public static TimeSpan GetTimeSpan(EnergyReportMain.Interval interval)
        {
            switch (interval)
            {
                case EnergyReportMain.Interval.Hour:
                    return TimeSpan.FromHours(1);
                case EnergyReportMain.Interval.Day:
                    return TimeSpan.FromDays(1);
                case EnergyReportMain.Interval.Week:
                    return TimeSpan.FromDays(7);
                default:
                    // None and any other value give a zero-length span.
                    return new TimeSpan();
            }
        }

        public void SetDefaultInterval(TimeSpan actualDuration)
        {
            // Only the whole-day part counts: 13 days 23 hours gives Days 13 and picks Day, and 1
            // day 20 hours picks Hour. Items already checked are left as they are.
            if (actualDuration.Days >= 14)
            {
                ComboBoxEdit.Properties.Items[EnergyReportMain.Interval.Week].CheckState = CheckState.Checked;
            }
            else if (actualDuration.Days >= 2)
            {
                ComboBoxEdit.Properties.Items[EnergyReportMain.Interval.Day].CheckState = CheckState.Checked;
            }
            else
            {
                ComboBoxEdit.Properties.Items[EnergyReportMain.Interval.Hour].CheckState = CheckState.Checked;
            }
        }
    }
}
