/*
 * Draws a thin scroll bar inside the host's painted area and turns mouse input that the host
 * forwards into a scroll position, which it reports through
 * IScrollBarContainer.UpdateScrollPosition. Initialize sets the range, the thumb length and the
 * page step. Paint stores the bar rectangle and works out the thumb rectangle, and hit-testing
 * relies on both, so a bar must be painted before it reacts to clicks. A press on the thumb starts
 * a drag that maps pixel movement to a position. A press on an arrow, or on the track beside the
 * thumb, steps the position at once and then repeats on a timer until release.
 */
using System;
using DravoTec.WinForms.Adornments;
using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.Internal
{
    public sealed class EmbeddedScrollBar : IDisposable
    {
        [Flags]
        public enum Flags
        {
            None = 0,
            /// <summary>
            /// Lays the bar out horizontally; without this flag it is vertical.
            /// </summary>
            Horz = 1,
            DrawBox = 2,
            /// <summary>
            /// For a vertical bar, puts position 0 at the top instead of the bottom, and reverses
            /// the drag and arrow directions to match.
            /// </summary>
            Top2Bottom = 4,
            Hidden = 8,
            /// <summary>
            /// Holds back owner notification during a thumb drag until EndTrack.
            /// </summary>
            DelayMove = 16,
        }

        public const int SizeInPixels = 8;

        private Rectangle m_rBox;
        private Rectangle m_rThumb;
        /// <summary>
        /// Thumb length in pixels along the bar; Draw raises it to at least 8.
        /// </summary>
        private int m_iNail;
        /// <summary>
        /// Largest position; positions run from 0 to this value.
        /// </summary>
        private int m_iSize;
        /// <summary>
        /// Position step for a click on the track beside the thumb; 0 when the whole content fits.
        /// </summary>
        private int m_iDelta;
        private int m_iScrollPosition;
        private Flags m_flags;
        private double m_dViewPct;
        private IScrollBarContainer m_owner;
        private bool m_isTracking;
        /// <summary>
        /// Position and point at the start of the current press; drags are measured from them and
        /// CancelTrack restores the position.
        /// </summary>
        private int m_iScrollBefore;
        private Point m_oScrollPt;
        /// <summary>
        /// Arrow or track zone under the last hit; null when the thumb was hit.
        /// </summary>
        private ArrowButton m_pressed;
        /// <summary>
        /// Repeat timer, which exists only while an arrow or track press is held.
        /// </summary>
        private Timer m_timer;

        public EmbeddedScrollBar(IScrollBarContainer owner)
        {
            m_owner = owner;
        }

        public void Dispose()
        {
            // The timer exists only during a held press, so this covers a bar disposed in the
            // middle of a press.
            if (m_timer != null)
                m_timer.Dispose();
        }

        /// <summary>
        /// Uses the rectangles from the last Paint. The thumb is checked first, so it wins wherever
        /// it overlaps a track zone. A thumb hit returns true with m_pressed null, and later
        /// methods treat that as a drag.
        /// </summary>
        public bool IsHit(int x, int y)
        {
            m_pressed = null;

            if (m_rThumb.Contains(x, y))
                return true;

            // Buttons builds fresh instances, so the stored m_pressed keeps the deadzone state set
            // by its own Contains call.
            foreach (ArrowButton b in Buttons)
            {
                if (b.Contains(x, y))
                {
                    m_pressed = b;
                    return true;
                }
            }

            return false;
        }

        public bool OnMouseDown(int x, int y)
        {
            // A hidden bar ignores clicks even where its last painted rectangles would match.
            if (Visible && IsHit(x, y))
            {
                BeginTrack(x, y);
                return true;
            }

            return false;
        }

        public bool OnMouseMove(int x, int y)
        {
            if (m_isTracking == false)
                return false;

            Track(x, y);
            return true;
        }

        public bool OnMouseUp()
        {
            if (m_isTracking == false)
                return false;

            EndTrack();
            m_isTracking = false;

            return true;
        }

        private void m_timer_Tick(object sender, EventArgs e)
        {
            if (m_pressed != null)
            {
                // During a track press, stepping stops once the thumb as last painted covers the
                // pressed point, so page steps don't carry the thumb past the cursor.
                if (m_pressed.InDeadzone && m_rThumb.Contains(m_oScrollPt))
                    return;

                DoJump();
                // The first repeat comes after 500 ms; later repeats come every 100 ms.
                m_timer.Interval = 100;
            }
        }

        /// <summary>
        /// For arrow or track presses, steps once at once, starts the repeat timer and returns
        /// None. For a thumb press, returns the axis the drag runs along.
        /// </summary>
        public UITrackDirection BeginTrack(int x, int y)
        {
            m_iScrollBefore = m_iScrollPosition;
            m_isTracking = true;
            m_oScrollPt = new Point(x, y);

            if (m_pressed != null)
            {
                m_timer = new Timer();
                m_timer.Interval = 500;
                m_timer.Tick += new EventHandler(m_timer_Tick);
                DoJump();
                m_timer.Start();

                return UITrackDirection.None;
            }

            if (Horizontal)
                return UITrackDirection.Horizontal;

            return UITrackDirection.Vertical;
        }

        public void Track(int x, int y)
        {
            if (m_pressed != null)
                return;

            bool fVert = ((m_flags & Flags.Horz) == 0);
            int iPos, iDlt;
            int iBoxSize = fVert ? m_rBox.Height : m_rBox.Width;
            if (fVert)
            {
                iDlt = m_oScrollPt.Y - y;
                if ((m_flags & Flags.Top2Bottom) != 0)
                    iDlt = -iDlt;
                // Scales the pixel offset by the range over the thumb's free travel. Example: box
                // height 100 and m_iNail 20 give a divisor of 77; with m_iSize 154, dragging 10 px
                // upward gives 10*154/77 = 20 positions above the start. Upward raises the
                // position because position 0 sits at the bottom unless Top2Bottom is set.
                iPos = m_iScrollBefore + iDlt * m_iSize / (iBoxSize - 3 - m_iNail);
            }
            else
                iPos = m_iScrollBefore + (x - m_oScrollPt.X) * m_iSize / (iBoxSize - 3 - m_iNail);

            // Clamps the result to the range 0..m_iSize.
            iPos = Math.Min(iPos, m_iSize);
            iPos = Math.Max(iPos, 0);

            bool fChange = (iPos != m_iScrollPosition);
            m_iScrollPosition = iPos;
            // Without DelayMove the owner hears every change; with it, EndTrack reports once.
            if (fChange && (m_flags & Flags.DelayMove) == 0)
                m_owner.UpdateScrollPosition(this);
        }

        public void EndTrack()
        {
            // Under DelayMove the single report is made only when the drag ended away from where
            // it began.
            if ((m_flags & Flags.DelayMove) != 0)
                if (m_iScrollPosition != m_iScrollBefore)
                    m_owner.UpdateScrollPosition(this);
            m_isTracking = false;

            // Tearing down the timer here stops arrow and track repeats on release.
            if (m_timer != null)
            {
                m_timer.Stop();
                m_timer.Dispose();
                m_timer = null;
            }
        }

        /// <summary>
        /// Restores the position before EndTrack, so a DelayMove drag ends without a report.
        /// Returns whether the position had moved, so the caller can decide whether to refresh.
        /// </summary>
        public bool CancelTrack()
        {
            bool retVal = m_iScrollPosition != m_iScrollBefore;
            m_iScrollPosition = m_iScrollBefore;

            EndTrack();

            return retVal;
        }

        public bool IsTracking()
        {
            return m_isTracking;
        }

        private void DoJump()
        {
            if (m_pressed == null)
                return;
            
            // Unit step direction for this button; see GetJumpDir.
            int iJump = m_pressed.GetJumpDir(((m_flags & Flags.Top2Bottom) != 0));
            // Presses on the track zone step by the page size m_iDelta instead of 1.
            if (m_pressed.InDeadzone)
                iJump *= m_iDelta;
            m_iScrollPosition += iJump;
                
            // Clamps the position to the range 0..m_iSize.
            m_iScrollPosition = Math.Max(m_iScrollPosition, 0);
            m_iScrollPosition = Math.Min(m_iScrollPosition, m_iSize);

            if (m_owner == null)
                return;
            // Reported even under DelayMove, which governs only drags.
            m_owner.UpdateScrollPosition(this);
        }

        public int Position
        {
            get { return m_iScrollPosition; }
            // The setter doesn't clamp; callers keep the value within 0..Size.
            set { m_iScrollPosition = value; }
        }

        public int Size
        {
            get { return m_iSize; }
        }

        public double ViewPercentage
        {
            get { return m_dViewPct; }
        }

        public Rectangle Box
        {
            get { return m_rBox; }
        }

        public bool Horizontal
        {
            get { return ((m_flags & Flags.Horz) != 0); }
        }

        public bool Visible
        {
            get { return ((m_flags & Flags.Hidden) == 0); }
            set 
            {
                if (value == true)
                    m_flags &= ~Flags.Hidden;
                else
                    m_flags |= Flags.Hidden;
            }
        }

        public bool IsActive
        {
            // Draw returns early unless the bar is active, which also keeps m_iSize from being
            // used as a zero divisor.
            get { return (m_iSize > 0 && Visible); }
        }

        public Flags ScrollFlags
        {
            get { return m_flags; }
            set { m_flags = value; }
        }

        /// <summary>
        /// Also recomputes m_rThumb, which the hit tests and the Buttons layout depend on.
        /// </summary>
        private void Draw(IGraphicsEx gx, Color colorBox, Color colorThumb)
        {
            const int c_iBorder = 1;
            const int c_iBBox1 = 2 * ArrowButton.BBOX_SIZE;
            
            if (IsActive == false)
                return;

            bool fVert = ((m_flags & Flags.Horz) == 0);
            bool fBot = ((m_flags & Flags.Top2Bottom) != 0);

            // Minimum thumb length; Track uses the raised value in its scaling.
            if (m_iNail < 8)
                m_iNail = 8;

            // Offset of the thumb's travel from the start of the bar.
            int iSubSize = 10;

            if (fVert == false)
            {
                int iBoxWidth = m_rBox.Width - c_iBBox1 - 2 * c_iBorder;
                // Example: width 120, m_iNail 20, m_iSize 100, position 50. Then iBoxWidth =
                // 120-18-2 = 100 and iCurX = 10 + 80*50/100 = 50, so the thumb starts 50 px in.
                int iCurX = iSubSize + (iBoxWidth - m_iNail) * m_iScrollPosition / m_iSize;
                int iThisX = m_rBox.X + iCurX;
                m_rThumb = new Rectangle(iThisX, m_rBox.Y + 2, m_iNail, 5);
            }
            else
            {
                int iBoxHeight = m_rBox.Height - c_iBBox1 - 2 * c_iBorder;
                int iY = iSubSize + (iBoxHeight - m_iNail) * m_iScrollPosition / m_iSize;
                int iThisY;
                // With Top2Bottom the offset is measured from the top; otherwise from the bottom,
                // so position 0 puts the thumb at the lower end.
                if (fBot)
                    iThisY = m_rBox.Top + iY;
                else
                    iThisY = m_rBox.Bottom - m_iNail - iY;
                m_rThumb = new Rectangle(m_rBox.X + 2, iThisY, 5, m_iNail);
            }

            // Smoothing is off for a crisp box and thumb, and it is restored before the arrows so
            // their triangles use the caller's setting.
            SmoothFlags smfRestore = gx.Smooth;
            gx.Smooth = SmoothFlags.None;

            if ((m_flags & Flags.DrawBox) != 0)
            {
                using (SolidBrush brush = new SolidBrush(colorBox))
                    gx.FillRectangle(brush, m_rBox.X, m_rBox.Y, m_rBox.Width, m_rBox.Height);

                using (Pen pen = CreateSharpPen(colorThumb, 1f))
                    gx.DrawRectangle(pen, m_rBox.X, m_rBox.Y, m_rBox.Width, m_rBox.Height);
            }

            using (SolidBrush brushThumb = new SolidBrush(colorThumb))
            {
                gx.FillRectangle(brushThumb, m_rThumb.X, m_rThumb.Y, m_rThumb.Width, m_rThumb.Height);
                gx.Smooth = smfRestore;

                foreach (ArrowButton b in Buttons)
                    b.Draw(gx, brushThumb);
            }
        }

        public void Paint(IGraphicsEx gx, Color colorBox, Color colorThumb, ref Rectangle rBox)
        {
            m_rBox = rBox;
            Draw(gx, colorBox, colorThumb);
        }

        /// <summary>
        /// windowSize is the visible extent in pixels, and viewPercentage is the fraction of the
        /// content that is visible.
        /// </summary>
        public void Initialize(int windowSize, double viewPercentage, int scrollSize, Flags flags)
        {
            m_iSize = scrollSize;
            // Keeps the current position in range when the range shrinks.
            m_iScrollPosition = Math.Min(m_iSize, m_iScrollPosition);

            m_dViewPct = viewPercentage;
            m_flags = flags;

            // Total content extent in pixels.
            int iWinSizeTotal = (int)(windowSize / m_dViewPct);
            const int c_iSquare = 16;

            windowSize -= c_iSquare;

            if (iWinSizeTotal <= windowSize)
                m_iDelta = 0;
            else
                m_iDelta = (windowSize * m_iSize / (iWinSizeTotal - windowSize));

            // Thumb length is proportional to the visible fraction (100 px in the example above),
            // capped at the reduced window.
            m_iNail = (int)(m_dViewPct * windowSize);
            if (m_iNail <= windowSize)
                return;

            m_iNail = windowSize;
        }

        /// <summary>
        /// Builds new buttons on each access from the current box and thumb, so their rectangles
        /// follow the last paint: left and right for a horizontal bar, up and down for a vertical
        /// one.
        /// </summary>
        private ArrowButton[] Buttons
        {
            get 
            {
                if ((m_flags & Flags.Horz) != 0)
                {
                    return new ArrowButton[] {
                        new ArrowButton(m_rBox, m_rThumb, ArrowDirection.Left),
                        new ArrowButton(m_rBox, m_rThumb, ArrowDirection.Right)
                    };
                }

                return new ArrowButton[] {
                    new ArrowButton(m_rBox, m_rThumb, ArrowDirection.Up),
                    new ArrowButton(m_rBox, m_rThumb, ArrowDirection.Down)
                };
            }
        }

        private static Pen CreateSharpPen(Color color, float width)
        {
            return new Pen(color, width);
        }

        /// <summary>
        /// One arrow's clickable square plus its deadzone, which is the stretch of track between
        /// the arrow's end and the thumb; clicks in the deadzone page.
        /// </summary>
        private class ArrowButton
        {
            public const int BBOX_SIZE = 9;
            Rectangle m_rButton;
            Rectangle m_rDeadzone;
            ArrowDirection m_orient;
            bool m_fInDeadzone = false;

            public ArrowButton(Rectangle rBox, Rectangle rThumb, ArrowDirection orient)
            {
                m_orient = orient;
                switch (m_orient)
                {
                    case ArrowDirection.Down:
                        m_rButton = new Rectangle(rBox.X + 1, rBox.Bottom - (BBOX_SIZE - 1) + 1, BBOX_SIZE - 3, BBOX_SIZE - 3);
                        // Spans from just below the thumb to just above the arrow square. The
                        // height goes negative when the thumb reaches the arrow, and
                        // Rectangle.Contains then never matches.
                        m_rDeadzone = new Rectangle(rThumb.X, rThumb.Bottom + 1, rThumb.Width, rBox.Bottom - BBOX_SIZE - rThumb.Bottom - 2);
                        break;
                    case ArrowDirection.Up:
                        m_rButton = new Rectangle(rBox.X + 1, rBox.Y + 1, BBOX_SIZE - 3, BBOX_SIZE - 3);
                        m_rDeadzone = new Rectangle(rThumb.X, rBox.Y + BBOX_SIZE + 1, rThumb.Width, rThumb.Y - (rBox.Y + BBOX_SIZE) - 2);
                        break;
                    case ArrowDirection.Left:
                        m_rButton = new Rectangle(rBox.X + 1, rBox.Y + 1, BBOX_SIZE - 4, BBOX_SIZE - 3);
                        m_rDeadzone = new Rectangle(rBox.X + BBOX_SIZE + 1, rThumb.Y, rThumb.X - (rBox.X + BBOX_SIZE) - 2, rThumb.Height);
                        break;
                    case ArrowDirection.Right:
                        m_rButton = new Rectangle(rBox.Right - (BBOX_SIZE - 1) + 2, rBox.Y + 1, BBOX_SIZE - 3, BBOX_SIZE - 3);
                        m_rDeadzone = new Rectangle(rThumb.Right + 1, rThumb.Y, rBox.Right - BBOX_SIZE - rThumb.Right - 2, rThumb.Height);
                        break;
                }
            }

            public ArrowDirection Direction
            {
                get { return m_orient; }
            }

            /// <summary>
            /// Up and Right give +1, Down and Left give -1. With fSwapOrient, Up becomes -1 and
            /// Down +1, matching the flipped thumb layout.
            /// </summary>
            public int GetJumpDir(bool fSwapOrient)
            {
                int retVal = 1;
                if (fSwapOrient && (m_orient == ArrowDirection.Up || m_orient == ArrowDirection.Down))
                    retVal = -1;

                switch(m_orient)
                {
                    case ArrowDirection.Down:
                    case ArrowDirection.Left:
                        retVal = -retVal;
                        break;
                }

                return retVal;
            }

            public void Draw(IGraphicsEx gx, Brush brush)
            {
                Point[] pts = null;
                Rectangle rtLine = Rectangle.Empty;
                switch (m_orient)
                {
                    case ArrowDirection.Down:
                        pts = new Point[] {
                        new Point((m_rButton.X + m_rButton.Right)/2, m_rButton.Bottom),
                        new Point(m_rButton.Right, m_rButton.Y),
                        new Point(m_rButton.X, m_rButton.Y)
                    };
                        rtLine = new Rectangle(m_rButton.X, m_rButton.Y - 2, BBOX_SIZE - 1, 1);
                        break;
                    case ArrowDirection.Left:
                        pts = new Point[] {
                        new Point(m_rButton.X, (m_rButton.Y + m_rButton.Bottom)/2),
                        new Point(m_rButton.Right, m_rButton.Y),
                        new Point(m_rButton.Right, m_rButton.Bottom)
                    };
                        rtLine = new Rectangle(m_rButton.Right + 1, m_rButton.Y, 1, BBOX_SIZE - 1);
                        break;
                    case ArrowDirection.Up:
                        pts = new Point[] {
                        new Point((m_rButton.X + m_rButton.Right)/2, m_rButton.Y),
                        new Point(m_rButton.Right, m_rButton.Bottom),
                        new Point(m_rButton.X, m_rButton.Bottom)
                    };
                        rtLine = new Rectangle(m_rButton.X, m_rButton.Bottom + 1, BBOX_SIZE - 1, 1);
                            break;
                    case ArrowDirection.Right:
                        pts = new Point[] {
                        new Point(m_rButton.Right, (m_rButton.Y + m_rButton.Bottom)/2),
                        new Point(m_rButton.X, m_rButton.Y),
                        new Point(m_rButton.X, m_rButton.Bottom)
                    };
                        rtLine = new Rectangle(m_rButton.X - 2, m_rButton.Y, 1, BBOX_SIZE - 1);
                        break;
                }

                // The separator is drawn unsmoothed; the triangle uses the caller's smoothing.
                SmoothFlags smfRestore = gx.Smooth;
                gx.Smooth = SmoothFlags.None;
                gx.FillRectangle(brush, rtLine);
                gx.Smooth = smfRestore;
                gx.FillPolygon(brush, pts);
            }

            public bool Contains(int x, int y)
            {
                // Clears the deadzone flag on every call; a hit on the button square wins over the
                // deadzone.
                m_fInDeadzone = false;
                if (m_rButton.Contains(x, y))
                    return true;

                m_fInDeadzone = m_rDeadzone.Contains(x, y);
                return m_fInDeadzone;
            }

            public Rectangle ButtonRect
            {
                get { return m_rButton; }
            }

            public Rectangle DeadZoneRect
            {
                get { return m_rDeadzone; }
            }

            public bool InDeadzone
            {
                get { return m_fInDeadzone; }
            }
        }

        private enum ArrowDirection
        {
            Up,
            Down,
            Left,
            Right,
        };
    }
}
