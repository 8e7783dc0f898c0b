/*
 * A thin control that draws one straight line, horizontal or vertical, in its ForeColor with a
 * chosen dash style. One cached Pen is shared by painting and by the property setters. CreatePen
 * replaces that pen only when its color, dash style or width no longer match, and disposes the old
 * pen first. The pen width follows the control's thickness: Height for a horizontal line and Width
 * for a vertical one, so resizing changes the stroke as well as the length.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace Elsalix.PowerView.Controls
{
    public class Line : Control
    {
        private DashStyle _dashStyle;
        private Orientation _orientation;
        private Pen _linePen;

        public Line()
            : base()
        {
            // ResizeRedraw repaints the control when its size changes, which matters because both
            // the line length and the pen width follow the size; the double-buffering flags avoid
            // flicker.
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.FixedHeight |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer,
                true);
            // Orientation keeps its default of Horizontal, because Horizontal is that enum's zero
            // value.
            _dashStyle = DashStyle.Solid;
        }

        #region Properties

        [DefaultValue(DashStyle.Solid)]
        public DashStyle DashStyle
        {
            get { return _dashStyle; }
            set
            {
                _dashStyle = value;
                // Rebuilding the pen here keeps its dash style in step with the property before
                // the next paint.
                CreatePen();
            }
        }

        #endregion

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            if (_linePen != null)
            {
                _linePen.Dispose();
            }
            base.Dispose(disposing);
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // An empty proposal yields a default size of 150 by 10; any other proposal is accepted
            // unchanged.
            if (proposedSize == Size.Empty)
            {
                return new Size(150, 10);
            }
            return proposedSize;
        }

        protected override void OnResize(EventArgs e)
        {
            // The pen width tracks Height or Width, so a resize may need a new pen; e.g. a
            // horizontal line whose height grows from 10 to 20 pixels gets a pen 20 wide.
            CreatePen();
            base.OnResize(e);
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                CreatePen();
                Invalidate();
            }
        }

        [DefaultValue(Orientation.Horizontal)]
        public Orientation Orientation
        {
            get { return _orientation; }
            set
            {
                _orientation = value;
                CreatePen();
                Invalidate();
            }
        }

        #endregion
        #region Accessors

        protected Pen LinePen
        {
            get
            {
                // The pen is created on first use because the constructor does not create one, so
                // painting never receives null.
                if (_linePen == null)
                    CreatePen();
                return _linePen;
            }
        }

        #endregion
        #region Methods

        private void CreatePen()
        {
            if (_linePen != null)
            {
                // The current pen is reused when its color, dash style and width already match,
                // which avoids a dispose and a new allocation on every resize or property set.
                if ((_linePen.Color == ForeColor) &&
                    (_linePen.DashStyle == DashStyle) &&
                    (_linePen.Width == GetPenWidth()))
                    return;

                _linePen.Dispose();
            }

            _linePen = new Pen(ForeColor, GetPenWidth());
            _linePen.DashStyle = _dashStyle;
        }

        private float GetPenWidth()
        {
            return (_orientation == Orientation.Horizontal ? Height : Width);
        }

        #endregion
        #region Overrides

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_orientation == Orientation.Horizontal)
                e.Graphics.DrawLine(LinePen, 0, 0, Width, 0);

            else
                e.Graphics.DrawLine(LinePen, 0, 0, 0, Height);
        }

        #endregion

    }
}
