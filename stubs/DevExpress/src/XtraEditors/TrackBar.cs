// Stand-in for DevExpress (not served by any registry): the range track bar, a control drawn with two thumbs that pick a range.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A track with two thumbs; dragging the nearer thumb changes <see cref="Value"/>.</summary>
    public class RangeTrackBarControl : Control, ISupportInitialize
    {
        private const int ThumbWidth = 10;
        private TrackBarRange _value;
        private int _dragging = -1;
        private readonly ToolTip _toolTip = new ToolTip();

        public RangeTrackBarControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Size = new Size(200, 45);
        }

        public RepositoryItemRangeTrackBar Properties { get; } = new RepositoryItemRangeTrackBar();

        public TrackBarRange Value
        {
            get { return _value; }
            set
            {
                int min = Math.Max(Properties.Minimum, Math.Min(value.Minimum, Properties.Maximum));
                int max = Math.Max(min, Math.Min(value.Maximum, Properties.Maximum));
                if (Properties.Maximum < Properties.Minimum) { min = value.Minimum; max = value.Maximum; }
                TrackBarRange range = new TrackBarRange(min, max);
                if (range.Minimum == _value.Minimum && range.Maximum == _value.Maximum) return;
                _value = range;
                Invalidate();
                ValueChanged?.Invoke(this, EventArgs.Empty);
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public object EditValue
        {
            get { return _value; }
            set { if (value is TrackBarRange range) Value = range; }
        }

        public event EventHandler ValueChanged;

        public event EventHandler EditValueChanged;

        private Rectangle Track { get { return new Rectangle(ThumbWidth / 2 + 2, Height / 2 - 2, Math.Max(1, Width - ThumbWidth - 4), 4); } }

        private int XOf(int position)
        {
            int span = Math.Max(1, Properties.Maximum - Properties.Minimum);
            return Track.Left + (int)((long)(position - Properties.Minimum) * Track.Width / span);
        }

        private int PositionAt(int x)
        {
            int span = Properties.Maximum - Properties.Minimum;
            if (span <= 0) return Properties.Minimum;
            double fraction = Math.Max(0, Math.Min(1, (x - Track.Left) / (double)Track.Width));
            return Properties.Minimum + (int)Math.Round(fraction * span);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle track = Track;
            e.Graphics.FillRectangle(SystemBrushes.ControlDark, track);
            int left = XOf(_value.Minimum), right = XOf(_value.Maximum);
            e.Graphics.FillRectangle(SystemBrushes.Highlight, Rectangle.FromLTRB(left, track.Top, right, track.Bottom));
            foreach (int x in new[] { left, right })
            {
                Rectangle thumb = new Rectangle(x - ThumbWidth / 2, Height / 2 - 9, ThumbWidth, 18);
                e.Graphics.FillRectangle(Enabled ? SystemBrushes.ControlLightLight : SystemBrushes.Control, thumb);
                e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, thumb);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            _dragging = Math.Abs(e.X - XOf(_value.Minimum)) <= Math.Abs(e.X - XOf(_value.Maximum)) ? 0 : 1;
            MoveThumb(e.X);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragging >= 0) MoveThumb(e.X);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragging = -1;
            _toolTip.Hide(this);
        }

        private void MoveThumb(int x)
        {
            int position = PositionAt(x);
            Value = _dragging == 0 ? new TrackBarRange(Math.Min(position, _value.Maximum), _value.Maximum)
                : new TrackBarRange(_value.Minimum, Math.Max(position, _value.Minimum));
            if (Properties.ShowValueToolTip)
            {
                string text = Properties.ToolTipText(Properties, _value.ToString());
                if (!string.IsNullOrEmpty(text)) _toolTip.Show(text, this, x, 0);
            }
        }

        /// <summary>
        /// BeginInit does nothing in this stub and EndInit only repaints, so a Value set in between
        /// still clamps, repaints and raises both events at once; DevExpress instead counts the
        /// editor as initializing until EndInit.
        /// </summary>
        public void BeginInit() { }

        public void EndInit() { Invalidate(); }
    }
}
