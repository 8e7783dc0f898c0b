/*
 * Wraps a DevExpress range track bar that selects a span of fixed-length time intervals, numbered
 * from 1, within a recorded period. InitValues stores the period bounds and the interval length,
 * sizes the bar to the number of whole intervals and selects all of them. Every change to the
 * bar's value raises RangeChanged, and FirstRecord and LastRecord expose the selected interval
 * numbers. Before the value tooltip appears, those numbers are turned back into start and stop
 * times and formatted by RangeText.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace Elsalix.PowerView.Controls
{
    public class UCRange: UserControl
    {
        #region Members
        private System.ComponentModel.IContainer components;
        private RangeTrackBarControl rtbControl;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;

        /// <summary>
        /// Event signature for range change events
        /// </summary>
        public event EventHandler RangeChanged;

        /// <summary>
        /// Start of whole time range
        /// </summary>
        private DateTime _start;
        /// <summary>
        /// Durations of software interval - used for calculating date/time
        /// </summary>
        private int _intervalDurationSeconds;
        /// <summary>
        /// End of whole time range
        /// </summary>
        private DateTime _stop;

        /// <summary>
        /// Formats the tooltip text from the computed start and stop times.
        /// </summary>
        public readonly RangeControlRangeText RangeText;
        #endregion

        #region Properties
        public int FirstRecord => rtbControl.Value.Minimum;
        public int LastRecord => rtbControl.Value.Maximum;
        /// <summary>
        /// False only while the selection covers both ends of the track, meaning the whole period
        /// is selected.
        /// </summary>
        public bool IsRangeSet
        {
            get
            {
                if (rtbControl.Properties.Maximum == rtbControl.Value.Maximum &&
                    rtbControl.Properties.Minimum == rtbControl.Value.Minimum)
                {
                    return false;
                }
                return true;
            }
        }
        #endregion

        #region Construcor
        /// <summary>
        /// Creates an instance of UCRange
        /// </summary>
        public UCRange()
        {
            InitializeComponent();

            // The tooltip handler needs the values stored by InitValues; until then it leaves the
            // tooltip unchanged.
            rtbControl.Properties.BeforeShowValueToolTip += Properties_BeforeShowValueToolTip;
            rtbControl.Properties.TickStyle = TickStyle.None;
            rtbControl.Properties.ShowValueToolTip = true;
            // Forwards every track bar value change to RangeChanged subscribers.
            rtbControl.ValueChanged += RtbControlOnValueChanged;

            RangeText = new RangeControlRangeText();
        }
        #endregion

        private void RtbControlOnValueChanged(object sender, EventArgs eventArgs)
        {
            OnRangeChanged();
        }

        /// <summary>
        /// Initializes control
        /// </summary>
        /// <param name="start">Lower limit</param>
        /// <param name="intervalDurationSeconds">Time interval</param>
        /// <param name="stop">Upper limit</param>
        public void InitValues(DateTime start, int intervalDurationSeconds, DateTime stop)
        {
            _start = start;
            _intervalDurationSeconds = intervalDurationSeconds;
            _stop = stop;

            // Positions start at 1, so position n stands for the n-th interval.
            rtbControl.Properties.Minimum = 1;

            // Rounds the span to whole seconds before the integer division below.
            int diffInSeconds = (int)Math.Round(stop.Subtract(start).TotalSeconds, 0);

            try
            {
                // Integer division keeps only whole intervals: 3900 s with 600 s intervals gives a
                // Maximum of 6, and the extra 300 s are dropped.
                rtbControl.Properties.Maximum = diffInSeconds / intervalDurationSeconds;
            }
            catch (DivideByZeroException)
            {
                // A zero interval length makes the division throw, and this value is used in its
                // place.
                rtbControl.Properties.Maximum = int.MinValue;
            }

            // Resets the selection to cover every interval.
            rtbControl.Value = new TrackBarRange(1, rtbControl.Properties.Maximum);
        }

        /// <summary>
        /// Event handler which set content of tooltip just before it is shown.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Properties_BeforeShowValueToolTip(object sender, TrackBarValueToolTipEventArgs e)
        {
            // _start is still at its default when InitValues has not been called, so there are no
            // times to show.
            if (_start == DateTime.MinValue)
            {
                return;
            }

            DateTime start;
            // The end positions show the exact recorded bounds; inner positions are computed, e.g.
            // 600 s intervals with Minimum 3 give _start + 1200 s.
            if (rtbControl.Value.Minimum == 1)
            {
                start = _start;
            }
            else
            {
                start = _start.AddSeconds(_intervalDurationSeconds * (rtbControl.Value.Minimum - 1));
            }

            DateTime stop;
            // The last position shows the recorded stop, which can lie past the last whole
            // interval. Inner positions show the end of that interval: 600 s intervals with
            // Maximum 4 give _start + 2400 s.
            if (rtbControl.Value.Maximum == rtbControl.Properties.Maximum)
            {
                stop = _stop;
            }
            else
            {
                stop = _start.AddSeconds(_intervalDurationSeconds * rtbControl.Value.Maximum);
            }

            e.ShowArgs.ToolTip = RangeText.GetText(start, stop);
        }

        /// <summary>
        /// Sends event that range is changed
        /// </summary>
        protected virtual void OnRangeChanged()
        {
            RangeChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-created components are released only on an explicit dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.rtbControl = new DevExpress.XtraEditors.RangeTrackBarControl();
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel();
            ((System.ComponentModel.ISupportInitialize)(this.rtbControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtbControl.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // rtbControl
            // 
            this.rtbControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbControl.EditValue = new DevExpress.XtraEditors.Repository.TrackBarRange(0, 0);
            this.rtbControl.Location = new System.Drawing.Point(0, 0);
            this.rtbControl.Name = "rtbControl";
            this.rtbControl.Properties.Appearance.Options.UseImage = true;
            this.rtbControl.Properties.LabelAppearance.Options.UseTextOptions = true;
            this.rtbControl.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.rtbControl.Size = new System.Drawing.Size(292, 39);
            this.rtbControl.TabIndex = 0;
            // 
            // defaultLookAndFeel1
            // 
            this.defaultLookAndFeel1.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.defaultLookAndFeel1.LookAndFeel.UseWindowsXPTheme = true;
            // 
            // UCRange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rtbControl);
            this.Name = "UCRange";
            this.Size = new System.Drawing.Size(292, 39);
            ((System.ComponentModel.ISupportInitialize)(this.rtbControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtbControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
