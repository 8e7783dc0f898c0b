/*
 * Finds the screen band a chart point occupies, either to report its bounds or to hit-test a
 * position against it, and sets up a one-pixel drawing surface for probing a single position.
 * Detect takes the axis spacing as the band width, places the band across the chart or control
 * area at the point's position, and in 3D projects the band's eight corners to get a screen
 * rectangle. CreateDetectGraphics stores the new bitmap, graphics wrapper and probe position in
 * shared fields. PaneEnumerator walks the panes, yielding each inner rectangle whose proportion is
 * nonzero, or the chart rectangle once when there are no panes.
 */
using System;
using System.Collections;
using System.Drawing;

using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	internal sealed partial class MarkerPainter : PaintMarkBase
	{
		public bool Detect(int x, int y, bool getBounds, out Rectangle bounds, bool useControlRect)
		{
			int distance = m_scaleInfo.m_xyDist;
			if (!m_bAutoAxisX)
				distance = m_axisX.GetDistance(distance, m_currentPoint);

			int size;
			// In a connected gallery the last point in view gets a band only one pixel wide,
			// instead of the spacing plus one used for every other point.
			if ((m_currentPoint == m_scaleInfo.m_nScrollPos + m_scaleInfo.m_nNumMark - 1) && ((m_dwTypeProp & GalleryProp.Connected) != 0))
				size = 1;
			else
				size = distance + 1;

			if ((m_dwTypeProp & GalleryProp.Connected) != 0)
			{
				// With Connected set, the band grows in the opposite direction when the point sign
				// is negative outside detection, or positive during detection.
				if (((m_pointSign < 0) && !m_bDetecting) || ((m_pointSign > 0) && m_bDetecting))
					size = -size;
			}

			RECT rcArea = useControlRect ? m_scaleInfo.m_rcControl : m_scaleInfo.m_rcChart;

			if (getBounds)
			{
				// Only bounds mode recomputes the marker position and resets the depth start and
				// width; a hit test reuses whatever m_xyIndex, m_p3DMarker.z and m_zWidth already
				// hold.
				m_xyIndex = GetMarkerPos(m_currentSeries, m_currentPoint, out m_dXValue);
				m_p3DMarker.z = 0;
				m_zWidth = m_scaleInfo.m_zMax;
			}

			int pos = m_xyIndex;
			// Centered bars that are not connected are shifted back by half the spacing, e.g. pos
			// 100, distance 20, xSign 1 gives 90, so a vertical band spans 90 to 111.
			if (((m_dwTypeProp & GalleryProp.Centered) != 0) && ((m_dwTypeProp & GalleryProp.Connected) == 0))
				pos -= m_scaleInfo.m_xSign * distance / 2;

			RECT rc = new RECT();
			if (IsFlag(AttributesFlags.Show3D))
			{
				Point3D[] points = new Point3D[8];
				// The rectangle starts inverted so that the first projected corner replaces every
				// edge.
				rc.left = 20000;
				rc.top = 20000;
				rc.right = 0;
				rc.bottom = 0;

				if (m_scaleInfo.m_bHorizontal)
				{
					points[0].x = rcArea.left;
					points[0].y = pos;
					points[0].z = m_p3DMarker.z;
					points[1].x = points[0].x;
					points[1].y = points[0].y - size;
					points[1].z = points[0].z;
					points[2].x = points[0].x;
					points[2].y = points[0].y;
					points[2].z = points[0].z + m_zWidth;
					points[3].x = points[1].x;
					points[3].y = points[1].y;
					points[3].z = points[2].z;
					points[4].x = rcArea.right;
					points[4].y = points[0].y;
					points[4].z = points[0].z;
					points[5].x = rcArea.right;
					points[5].y = points[1].y;
					points[5].z = points[1].z;
					points[6].x = rcArea.right;
					points[6].y = points[2].y;
					points[6].z = points[2].z;
					points[7].x = rcArea.right;
					points[7].y = points[3].y;
					points[7].z = points[3].z;
				}
				else
				{
					points[0].x = pos;
					points[0].y = rcArea.top;
					points[0].z = m_p3DMarker.z;
					points[1].x = points[0].x + size;
					points[1].y = points[0].y;
					points[1].z = points[0].z;
					points[2].x = points[0].x;
					points[2].y = points[0].y;
					points[2].z = points[0].z + m_zWidth;
					points[3].x = points[1].x;
					points[3].y = points[1].y;
					points[3].z = points[2].z;
					points[4].x = points[0].x;
					points[4].y = rcArea.bottom;
					points[4].z = points[0].z;
					points[5].x = points[1].x;
					points[5].y = points[4].y;
					points[5].z = points[1].z;
					points[6].x = points[2].x;
					points[6].y = points[4].y;
					points[6].z = points[2].z;
					points[7].x = points[3].x;
					points[7].y = points[4].y;
					points[7].z = points[3].z;
				}

				// The screen rectangle is the bounding box of all eight projected corners of the
				// 3D slab.
				for (int i = 0; i < 8; i++)
				{
					Point pt = m_engine3D.Project(ref points[i]);
					if (pt.X > rc.right)
						rc.right = pt.X;
					if (pt.X < rc.left)
						rc.left = pt.X;
					if (pt.Y > rc.bottom)
						rc.bottom = pt.Y;
					if (pt.Y < rc.top)
						rc.top = pt.Y;
				}
			}
			else if (m_scaleInfo.m_bHorizontal)
			{
				rc.left = rcArea.left;
				rc.right = rcArea.right;
				rc.bottom = pos;
				// A horizontal band has its bottom edge at the point position and extends upward
				// by size, or downward when size is negative.
				rc.top = rc.bottom - size;
			}
			else
			{
				rc.left = pos;
				rc.right = pos + size;
				rc.top = rcArea.top;
				rc.bottom = rcArea.bottom;
			}

			if (getBounds)
			{
				// Bounds mode always returns false; the caller reads the rectangle from bounds
				// instead.
				bounds = (Rectangle)rc;
				return false;
			}

			bounds = Rectangle.Empty;
			return rc.Contains(x, y);
		}

		private IGraphicsEx CreateDetectGraphics(int x, int y)
		{
			m_bitmapDetect = new Bitmap(1, 1);
			m_bitmapDetect.SetPixel(0, 0, Color.White);
			Graphics graphics = Graphics.FromImage(m_bitmapDetect);
			// Shifting by minus the probe position maps drawing at (x, y) onto the bitmap's single
			// pixel at (0, 0).
			graphics.TranslateTransform((float)(-x), (float)(-y));
			m_gx = m_gxUtil = new GraphicsEx(graphics);
			m_gx.Smooth = SmoothFlags.None;
			m_xDetect = x;
			m_yDetect = y;
			return m_gx;
		}

        private class PaneEnumerator : IEnumerator, IEnumerable
        {
            private PaneCollection panes;
            private int count;
            private Rectangle rectangle;
            private ScaleInfoBase scaleInfo;
            private int index;
            private Pane pane;

            public PaneEnumerator(PaneCollection panes, ScaleInfoBase scaleInfo)
            {
                this.panes = panes;
                this.count = ((panes == null) ? 0 : panes.Count);
                this.rectangle = (Rectangle)scaleInfo.m_rcChart;
                this.scaleInfo = scaleInfo;
                this.Reset();
            }
            public IEnumerator GetEnumerator()
            {
                return this;
            }
            object IEnumerator.Current
            {
                get
                {
                    return this.rectangle;
                }
            }
            public bool MoveNext()
            {
                // Panes with zero proportion are skipped. With no panes, index starts at -2, so
                // the loop runs once and yields the chart rectangle set in the constructor.
                while (++this.index < this.count)
                {
                    if (this.count <= 0)
                        return true;

                    this.pane = this.panes[this.index];
                    this.rectangle = this.pane.GetInnerRectangle(this.scaleInfo);
                    if (this.pane.Proportion != 0.0)
                        return true;
                }
                return false;
            }
            public void Reset()
            {
                // Starting at -2 lets an empty collection produce exactly one item before MoveNext
                // returns false.
                this.index = ((this.count == 0) ? -2 : -1);
            }

            public Pane CurrentPane()
            {
                return this.pane;
            }
            public int Position()
            {
                return this.index;
            }
        }
	}
}
