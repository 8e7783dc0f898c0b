/*
 * Paints a Pareto chart: one bar per point plus a line tracing the running total of the point
 * values as a share of m_dTotalSeries. accum carries the total across calls and is reset at the
 * first point. Each line segment joins the previous bar's edge at the old total to the current
 * bar's edge at the new total. The line and markers come from Line's static helpers.
 */
namespace DravoTec.WinForms.Galleries
{
	using Internal;

	/// <summary>
	/// Pareto gallery type.
	/// </summary>
	public sealed class Pareto : IGalleryType
	{
		#region IGalleryType implementation

		void IGalleryType.Reset()
		{
		}

		int IGalleryType.GetNumSeries(int flags)
		{
			return 1;
		}

		GalleryProp IGalleryType.GetProperties(int nPointIndex)
		{
			return	GalleryProp.NeedPen | GalleryProp.MustCluster | GalleryProp.Marker |
				GalleryProp.Axis | GalleryProp.No3DView | GalleryProp.Percentage | GalleryProp.AcumScale |
				GalleryProp.AcumSeries | GalleryProp.NoCrossTab;
		}
		
		#endregion

		int lastX;
		/// <summary>
		/// Sum of m_dMarkerValue over the points painted so far, including points not drawn.
		/// </summary>
		double accum;

		object IGalleryType.GetAttr( int nPointIndex, GalleryAttribute attr, object val, PaintMarkBase paint )
		{
			return null;
		}

		void IGalleryType.Paint( int pointIndex, PaintMarkBase paintbase, out int  pDynValue, out int  firstTime )
		{
			int val;
			int x;
			int highY;
			int lowY;

			val = paintbase.m_xyValue;
			// Centres the bar in its slot, e.g. slot 40 wide and bar 20 wide gives an offset of
			// 10.
			x = paintbase.m_xyIndex + (paintbase.m_xyDist - paintbase.m_xyWidth)/2;			
			
			if ( paintbase.m_currentPoint == paintbase.m_firstPoint )
			{
				accum = 0;
			}

			if ( paintbase.m_bPaint )
			{
				Bar.PaintBarShape( paintbase, x, val, paintbase.m_xyWidth, paintbase.m_minYPix,
					paintbase.m_p3DMarker.z, paintbase.m_zWidth, Face.All );

				// In 2D the line is anchored at the bar's right edge.
				if ( ! paintbase.IsFlag(AttributesFlags.Show3D) )
				{
					x += paintbase.m_xyWidth;
				}

				//Calculations based on percentage
				if ( ! paintbase.m_bDetecting && ( paintbase.m_currentPoint != paintbase.m_firstPoint ) && paintbase.m_dTotalSeries > 0 )
				{
					#region Paint the line pareto charts
					// Totals map onto the pixel range, e.g. minYPix 400, maxYPix 100, total 50,
					// accum 20, value 10: highY 280, lowY 220.
					highY = paintbase.m_minYPix - (int)(accum * (paintbase.m_minYPix-paintbase.m_maxYPix)/paintbase.m_dTotalSeries);
					lowY = paintbase.m_minYPix - (int)((accum+paintbase.m_dMarkerValue) * (paintbase.m_minYPix-paintbase.m_maxYPix)/paintbase.m_dTotalSeries);
					Line.PaintLine( paintbase, x, lowY, lastX, highY);
					#endregion
					Line.PaintPoint(paintbase, lastX, highY, x, lowY, ! paintbase.IsFlag(AttributesFlags.Show3D));
				}
			}

			// The total grows even when painting is off, so later points keep the right cumulative
			// height.
			accum += paintbase.m_dMarkerValue;
			//Remember these points for next time
			lastX = x;

			paintbase.m_xyIndex = paintbase.m_xyIndex +
				paintbase.m_scaleInfo.m_xSign * paintbase.m_xyDist/2;
			paintbase.GetPointPos();

			//Return the co-eordinates for the next time (INT *)
			pDynValue = 0;
			firstTime = 1;

		}
		public override string ToString()
		{
			return "Pareto";
		}
	}
}
