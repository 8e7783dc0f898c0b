/*
 * Paints an area chart one point at a time: each Paint call compares the current marker with the
 * previous point cached in an AreaPointState and fills the segment between them. Stacked or
 * multi-stacked charts keep one cache slot per series, and other charts keep a single slot. The
 * cache is rebuilt whenever that slot count changes. The static Paint helper orders the endpoints
 * left to right and may split a segment at the zero pixel. It sends the pieces to the 3D engine as
 * trapezoids and then draws the outline through Line.PaintPoint.
 */
using System.Drawing;
using DravoTec.WinForms.Internal;
namespace DravoTec.WinForms.Galleries
{
	public sealed class Area: DravoTec.WinForms.Internal.IGalleryType
	{
		#region IGalleryType implementation
		void DravoTec.WinForms.Internal.IGalleryType.Reset()
		{
		}
		int DravoTec.WinForms.Internal.IGalleryType.GetNumSeries(int galleryIndex)
		{
			return 1;
		}

		DravoTec.WinForms.Internal.GalleryProp DravoTec.WinForms.Internal.IGalleryType.GetProperties(int galleryIndex)
		{
			return DravoTec.WinForms.Internal.GalleryProp.Connected |
				DravoTec.WinForms.Internal.GalleryProp.MustCluster |
				DravoTec.WinForms.Internal.GalleryProp.Stacked |
				DravoTec.WinForms.Internal.GalleryProp.XY |
				DravoTec.WinForms.Internal.GalleryProp.Centered |
					DravoTec.WinForms.Internal.GalleryProp.Axis |
				DravoTec.WinForms.Internal.GalleryProp.UseIniValues;
		}

		object DravoTec.WinForms.Internal.IGalleryType.GetAttr(int galleryIndex, 
			DravoTec.WinForms.Internal.GalleryAttribute attr, 
			object value,
			DravoTec.WinForms.Internal.PaintMarkBase paintMark)
		{
			switch (attr)
			{
				case DravoTec.WinForms.Internal.GalleryAttribute.Highlight:
                    // Highlight is delegated to Chart.GetPointAttributes with Gallery.Lines; every
                    // other attribute yields null.
                    return Chart.GetPointAttributes(Gallery.Lines, value);
				default:
					break;
			}
			return null;
		}

		/// <summary>
		/// Replaces the whole cache, so all previous-point history for every series is discarded.
		/// </summary>
		private void Init(int arrayLength)
		{
			//default values
			m_cache = new AreaPointState[arrayLength];
			for (int i=0; i < arrayLength; i++)
				m_cache[i]= new AreaPointState();
		}

		void DravoTec.WinForms.Internal.IGalleryType.Paint(int galleryIndex, DravoTec.WinForms.Internal.PaintMarkBase pm, out int nNextSerie, out int nNextPoint)
		{
			AreaPointState csi;
			int x, y, z;
			DravoTec.WinForms.Internal.Face flags, reverseFlags, stackedOnlyFlags;
			bool bApiInterpolateHidden;

			Stacked nStackedFlags = pm.m_attributesThis.stacked;

			// In this mode the outputs below step by series rather than by point, so each series
			// needs its own previous-point slot, indexed by m_currentSeries.
			if (nStackedFlags != Stacked.No || pm.m_scaleInfo.m_multiStacked)
			{
				// If this is a PCL, create a cache item
				if (m_cache==null) Init(pm.m_scaleInfo.m_seriesCount);
				if (m_cache.Length!=pm.m_scaleInfo.m_seriesCount)
					Init(pm.m_scaleInfo.m_seriesCount);
				csi = m_cache[pm.m_currentSeries];
			}
			else
			{
				if (m_cache==null) Init(1);
				if (m_cache.Length!=1)
					Init(1);
				csi = m_cache[0];
			}

			/*	declare and initialize locals for speed	*/
			x=pm.m_p3DMarker.x;
			y=pm.m_p3DMarker.y;
			z=pm.m_xyZero;

			// The reverse flags close the side where a run starts and the stackedOnly flags close
			// the side where it ends; with a positive sign the run starts on the left.
			if (pm.m_pointSign > 0)
			{
				reverseFlags = DravoTec.WinForms.Internal.Face.Left | DravoTec.WinForms.Internal.Face.LeftBorder;
				stackedOnlyFlags = DravoTec.WinForms.Internal.Face.Right | DravoTec.WinForms.Internal.Face.RightBorder;
			}
			else
			{
				reverseFlags = DravoTec.WinForms.Internal.Face.Right | DravoTec.WinForms.Internal.Face.RightBorder;
				stackedOnlyFlags = DravoTec.WinForms.Internal.Face.Left | DravoTec.WinForms.Internal.Face.LeftBorder;
			}

			// A new pass starts with no previous point, so no segment can connect to data from an
			// earlier pass.
			if (pm.m_currentPoint == pm.m_firstPoint)
			{
				pm.m_bPaint = false;
				csi.IsValid = csi.IsSkipped = false;
				csi.IsHidden = csi.WasHidden = false;
			}

			bApiInterpolateHidden = pm.m_scaleInfo.m_data.InterpolateHidden;
			// After a hidden point, painting is suppressed unless interpolation bridges the gap.
			if (csi.IsHidden && !bApiInterpolateHidden)
				pm.m_bPaint = false;

			// Closes a run that ended before a hidden point. It draws a zero-width piece at the
			// last visible point with the end-side faces.
			if (csi.IsValid && (csi.IsSkipped || (pm.m_hidden && pm.m_currentPoint == pm.m_lastPoint)))
			{
				if ((!pm.m_hidden && !bApiInterpolateHidden) || pm.m_currentPoint == pm.m_lastPoint)
				{
					Paint(pm, csi.X, csi.Y, csi.X, csi.Y, csi.Z, csi.Z,
						stackedOnlyFlags | (DravoTec.WinForms.Internal.Face)(pm.m_attributesThis.borderEffect));
				}
			}

			if (csi.IsValid && pm.m_bPaint && (x != csi.X || y != csi.Y || pm.IsFlag(DravoTec.WinForms.Internal.AttributesFlags.Show3D)))
			{
				if (pm.m_currentPoint == pm.m_firstPoint)
				{
					// A series with only one point gets a one-pixel-wide block, from x to x + 1,
					// with every face.
					if (pm.m_firstPoint == pm.m_lastPoint)
						Paint(pm, x, y, x + 1, y, z, z, DravoTec.WinForms.Internal.Face.All);
				}
				else
				{
					flags = DravoTec.WinForms.Internal.Face.AllTop | 
						(DravoTec.WinForms.Internal.Face)(pm.m_attributesThis.borderEffect);

					// Side borders are dropped unless internal borders are on; a double.MaxValue
					// value on either end changes which borders are kept.
					if (!pm.IsFlag(DravoTec.WinForms.Internal.AttributesFlags.InternalBorder))
						flags |= DravoTec.WinForms.Internal.Face.NoSideBorders;
					else if (pm.m_dValue == double.MaxValue)
						flags |= DravoTec.WinForms.Internal.Face.NoSideBorders | DravoTec.WinForms.Internal.Face.LeftBorder;
					else if (csi.Value == double.MaxValue)
					{
						flags |= DravoTec.WinForms.Internal.Face.NoSideBorders;
						reverseFlags &= ~(Face.LeftBorder | Face.RightBorder);
					}

					// The start face is added on the first segment, or after a non-interpolated
					// gap. Example: with first point 0 and sign +1, this applies at point 1.
					if (pm.m_currentPoint == pm.m_firstPoint + pm.m_pointSign || (csi.WasHidden && !bApiInterpolateHidden))
						flags |= reverseFlags;

					if (pm.m_currentPoint == pm.m_lastPoint)
						flags |= stackedOnlyFlags;

					// Unstacked segments get both top and bottom faces. In stacked charts only the
					// first series gets both, and other series get just the outer face, chosen by
					// the sign of PixelsPerUnit * value.
					if (nStackedFlags == Stacked.No)
						flags |= DravoTec.WinForms.Internal.Face.Top | DravoTec.WinForms.Internal.Face.Bottom;
					else if (!pm.m_bDetecting || pm.m_currentSeries == pm.m_lastSeries)
					{	/* For CHART_STACKED modifiers  */
						if (pm.m_currentSeries == pm.m_firstSeries)
							flags |= DravoTec.WinForms.Internal.Face.Top | DravoTec.WinForms.Internal.Face.Bottom;
						else if (pm.m_axisY.PixelsPerUnit * pm.m_dValue < 0)
							flags |= (DravoTec.WinForms.Internal.Face)DravoTec.WinForms.Internal.Outside.ToBottom;
						else
							flags |= (DravoTec.WinForms.Internal.Face)DravoTec.WinForms.Internal.Outside.ToTop;
					}

					// The segment runs from the cached previous point to the current marker.
					Paint(pm, csi.X, csi.Y, x, y, csi.Z, z, flags);
				}
			}

			/* Store all important info that is geometry independent... */
			if (pm.m_hidden)
			{
				// Keeps the last visible coordinates so that a later point can close or bridge the
				// run.
				csi.IsSkipped = true;
			}
			else
			{
				csi.X = x;
				csi.Y = y;
				csi.Z = z;
				csi.Value = pm.m_dValue;
				csi.IsValid = true;
				csi.IsSkipped = false;
			}

			// Moves the hidden flag back one step, so WasHidden describes the point before the
			// current one.
			csi.WasHidden = csi.IsHidden;
			csi.IsHidden = pm.m_hidden;

			if (nStackedFlags == Stacked.No && !pm.m_scaleInfo.m_multiStacked)
			{
				nNextSerie = 0;
				nNextPoint = 1;
			}
			else
			{
				pm.m_clippedFlags = DravoTec.WinForms.Internal.Outside.None;
				nNextSerie = 1;
				nNextPoint = 0;
			}
		}

		/// <summary>
		/// Fills one segment whose endpoints are given in either order; the Z pair is swapped along
		/// with its endpoint.
		/// </summary>
		private static void Paint(DravoTec.WinForms.Internal.PaintMarkBase pm,
			int greaterBottomX,
			int greaterBottomY,
			int lesserTopX,
			int lesserTopY,
			int smallerZ,
			int largerZ,
			DravoTec.WinForms.Internal.Face flags)
		{
			{
				int nSwap;
				// Endpoints are put in left-to-right order, moving Y and Z with X. For example,
				// 50→30 becomes 30→50.
				if (greaterBottomX > lesserTopX)
				{
					nSwap = greaterBottomX;
					greaterBottomX = lesserTopX;
					lesserTopX = nSwap;

					nSwap = greaterBottomY;
					greaterBottomY = lesserTopY;
					lesserTopY = nSwap;

					nSwap = smallerZ;
					smallerZ = largerZ;
					largerZ = nSwap;
				}
			}

			Point3D p3dLower = new Point3D(), p3dUpper = new Point3D(); 

			p3dLower.z = pm.m_p3DMarker.z;
			p3dUpper.z = pm.m_p3DMarker.z + pm.m_zWidth;

			// The clipped brush is passed only while clip flags are set; otherwise null is passed.
			Brush brush = pm.m_clippedFlags != DravoTec.WinForms.Internal.Outside.None ? pm.m_brushClipped : null;

			int xyZero = pm.m_axisY.ValueToPixel(pm.m_scaleInfo, pm.m_fZero);

			bool bSplit = false;

			if ((pm.m_axisY.Style & AxisStyles.BreakZero) != 0)
			{
				// A split needs four conditions: the Y range spans zero, the width is nonzero,
				// YFrom has no data and the two Y ends lie on opposite sides of the zero pixel.
				if(pm.m_minY<=0 && pm.m_maxY>=0 && greaterBottomX != lesserTopX && !pm.m_scaleInfo.m_data.YFrom.HasData &&
					((greaterBottomY > xyZero && lesserTopY < xyZero) || (greaterBottomY < xyZero && lesserTopY > xyZero)))
				{
					bSplit = true;

					double slope, offset;
					// The crossing line comes from the Z pair when that pair straddles zero, and
					// from the Y pair otherwise. Example: from (0,100) to (40,20) with zero at 60,
					// the slope is -2, the offset 100 and xCross 20.
					if ((smallerZ > xyZero && largerZ < xyZero) || (smallerZ < xyZero && largerZ > xyZero))
					{
						slope = (double)(largerZ - smallerZ) / (lesserTopX - greaterBottomX);
						offset = smallerZ - slope * greaterBottomX;
					}
					else
					{
						slope = (double)(lesserTopY - greaterBottomY) / (lesserTopX - greaterBottomX);
						offset = greaterBottomY - slope * greaterBottomX;
					}

					int xCross = (int)((xyZero - offset) / slope);

					// The first trapezoid covers the span from the start to the crossing, and the
					// second covers the span from the crossing to the end.
					p3dLower.x = greaterBottomX;
					p3dLower.y = greaterBottomY;
					p3dUpper.x = xCross;
					p3dUpper.y = xyZero;

					if (greaterBottomY >= xyZero)
						pm.m_engine3D.Trapezoid(pm.m_gx, p3dLower, p3dUpper, pm.m_brushFill, pm.m_penBorder, brush, flags, DravoTec.WinForms.Internal.Flag3D.None, 
							smallerZ>xyZero?smallerZ-xyZero:0, xyZero-greaterBottomY);
					else
						pm.m_engine3D.Trapezoid(pm.m_gx, p3dLower, p3dUpper, pm.m_brushFill, pm.m_penBorder, brush, flags, DravoTec.WinForms.Internal.Flag3D.None,
							smallerZ-xyZero, xyZero-greaterBottomY);

					p3dLower.x = xCross;
					p3dLower.y = xyZero;
					p3dUpper.x = lesserTopX;
					p3dUpper.y = lesserTopY;

					if (lesserTopY <= xyZero)
						pm.m_engine3D.Trapezoid(pm.m_gx, p3dLower, p3dUpper, pm.m_brushFill, pm.m_penBorder, brush, flags, DravoTec.WinForms.Internal.Flag3D.None, 
							xyZero-lesserTopY,
							largerZ-xyZero);
					else
						pm.m_engine3D.Trapezoid(pm.m_gx, p3dLower, p3dUpper, 
							pm.m_brushFill, pm.m_penBorder, brush, flags, DravoTec.WinForms.Internal.Flag3D.None, 
							xyZero-lesserTopY,
							largerZ>xyZero?largerZ-xyZero:0);
				} 
			}

			// An unsplit segment is drawn as one trapezoid, using CubeExactBorder.
			if (!bSplit)
			{
				p3dLower.x = greaterBottomX;
				p3dLower.y = greaterBottomY;
				p3dUpper.x = lesserTopX;
				p3dUpper.y = largerZ;

				pm.m_engine3D.Trapezoid(pm.m_gx, p3dLower, p3dUpper, 
					pm.m_brushFill, pm.m_penBorder, brush, flags, DravoTec.WinForms.Internal.Flag3D.CubeExactBorder, 
					smallerZ-largerZ,
					lesserTopY-greaterBottomY);
			}

			// The line is drawn after the fill so that it stays on top.
			Line.PaintPoint(pm, 
				greaterBottomX, greaterBottomY, 
				lesserTopX, lesserTopY,
				false);
			
		}

		public override string ToString()
		{
			return "Area";
		}
		#endregion

		/// <summary>
		/// Holds one series' previous point: its pixel position, its value, and flags for validity
		/// and for hidden or skipped points.
		/// </summary>
		class AreaPointState
		{
			public int X;
			public int Y;
			public int Z;
			public bool IsHidden;
			public bool WasHidden;
			public double Value;
			public bool IsValid;
			public bool IsSkipped;

			public AreaPointState()
			{
			}
		}
		#region IGalleryType variables
		private AreaPointState[] m_cache;
		#endregion
	}

}
