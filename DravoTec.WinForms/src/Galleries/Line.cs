/*
 * Draws a series as connected line segments, or as stair steps when the point's gallery is Step,
 * one point per Paint call. Paint reads the point's screen position and, through DoPaint and
 * PaintLine, joins it to the previous visible point kept in lastX and lastY. PaintPoint then draws
 * the previous point's marker and label, so they land on top of the segment just drawn. The last
 * point draws its own marker and label. PaintLine and PaintPoint are static so Pareto can reuse
 * them.
 */
using System;
using System.Drawing;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.Galleries
{
	/// <summary>
	/// Line gallery type.
	/// </summary>
	public sealed class Line : IGalleryType
	{
		#region IGalleryType implementation

		/// <summary>
		/// Nothing is cleared here; Paint resets bValid at the first point, so stale lastX and
		/// lastY are never joined to.
		/// </summary>
		void IGalleryType.Reset()
		{
		}

		int IGalleryType.GetNumSeries(int flags)
		{ 
			return 1;
		}

		GalleryProp IGalleryType.GetProperties(int nPointIndex)
		{
			// Only point index 8 adds ClipStraight; every other index returns the same set without
			// it.
			if ( nPointIndex == 8 )
			{
				return GalleryProp.NeedPen | GalleryProp.Connected | GalleryProp.Horz | GalleryProp.Marker | GalleryProp.XY | GalleryProp.Centered | GalleryProp.Axis | GalleryProp.ClipStraight;
			}
			return GalleryProp.NeedPen | GalleryProp.Connected | GalleryProp.Horz | GalleryProp.Marker | GalleryProp.XY | GalleryProp.Centered | GalleryProp.Axis;
		}
	
		#endregion

		
		#region New values
		//
		//Values before new point is added 
		//
		int lastX;
		/// <summary>
		/// These hold the screen position of the latest point that was not hidden, so a hidden
		/// point is bridged by joining the next visible point to the last visible one.
		/// </summary>
		int lastY;

		//Design mode string
		string designString;
		#endregion

		//
		// FALSE -> no connecting line is drawn to the current point
		//
		bool bValid;

		/// <summary>
		/// Highlight always asks for Lines point attributes, whatever gallery the point uses;
		/// DesignString is kept for ToString, and every attribute returns null except Highlight.
		/// </summary>
		object DravoTec.WinForms.Internal.IGalleryType.GetAttr( int nPointIndex, GalleryAttribute attr, Object val, PaintMarkBase paint )
		{
			switch( attr )
			{
				case GalleryAttribute.Highlight:
					return Chart.GetPointAttributes(Gallery.Lines, val);
				case GalleryAttribute.DesignString:
					designString = val as string;
					break;
				case GalleryAttribute.NumSeriesPaint:
					//no number of series allowed in the gallery procedure
					return null;
			}
			return null;
		}

		void DravoTec.WinForms.Internal.IGalleryType.Paint( int pointIndex, PaintMarkBase paintbase, out int  pDynValue, out int  firstTime )
		{
			int x;
			int y;

			#region Calculate the point to be drawn

			// Point on screen
			x = paintbase.m_p3DMarker.x;
			y = paintbase.m_p3DMarker.y;
			#endregion
			
			// The first point has nothing before it to join, so DoPaint draws no segment into it.
			if( paintbase.m_currentPoint == paintbase.m_firstPoint )
			{
				bValid = false;
			}			

			if( paintbase.m_bPaint )
			{
				// A clipped current point drops the segment only for plain Lines; other galleries
				// still reach DoPaint, where Step checks clipping per leg.
				if( ( paintbase.m_clippedFlags == 0 ) || ( paintbase.m_attributesThis.gallery != Gallery.Lines ) )
				{
					//Draw a line between two points
					DoPaint( paintbase, x, y, lastX, lastY );
				}
			}

			// Markers are drawn only in 2D; labels are drawn in both modes.
			PaintPoint( paintbase, lastX, lastY, x, y, ! paintbase.IsFlag(AttributesFlags.Show3D) );

			if( ! paintbase.m_hidden )				
			{
				//for every point valid
				lastX = x;
				lastY = y;
				bValid = true;
			}

			//
			//Return the co-eordinates for the next time
			//
			pDynValue = 0;
			firstTime = 1;
		}

		void DoPaint( PaintMarkBase paintbase, int x,int y,int lastX,int lastY )
		{
			if ( ! bValid )
			{
				return;
			}

			// Step draws two axis-aligned legs, e.g. from (10,50) to (30,20): horizontal
			// (10,50)-(30,50), then vertical (30,50)-(30,20).
			if ( paintbase.m_attributesThis.gallery != Gallery.Step )
			{
				PaintLine( paintbase, x, y, lastX, lastY );
				return;
			}

			if ( x >= lastX )
			{
				if ( ( lastX != x ) && ( paintbase.m_clippedFlagsLast & Outside.Vertical ) == 0 )
				{
					PaintLine( paintbase, x, lastY, lastX, lastY );
				}
				// The vertical leg lies at the new x, so it is dropped when the current point is
				// clipped on the right.
				if ( ( lastY != y ) && ( paintbase.m_clippedFlags & Outside.Right ) == 0 )
				{
					PaintLine( paintbase, x, y, x, lastY );
				}
			}
			else
			{
				// Moving left reverses the order: the vertical leg stands at lastX, then the
				// horizontal leg runs at the new y.
				if ( ( lastY != y ) && ( paintbase.m_clippedFlagsLast & Outside.Right ) == 0 )
				{
					PaintLine( paintbase, lastX, y, lastX, lastY );
				}
				if ( ( lastX != x ) && ( paintbase.m_clippedFlags & Outside.Vertical ) == 0 )
				{
					PaintLine( paintbase, x, y, lastX, y );
				}
			}
		}

		static internal void PaintLine( PaintMarkBase paintbase, int x1, int y1, int x2, int y2 )
		{
			if ( paintbase.IsFlag(AttributesFlags.Show3D) )
			{
				// After the swap, (x2,y2) is the left end; corners 0 and 1 sit there at front and
				// back depth, corners 2 and 3 at the right end, forming a ribbon of depth
				// m_zWidth.
				if ( x2 > x1 )
				{
					PersistenceHelper.Swap( ref x2, ref x1 );
					PersistenceHelper.Swap( ref y2, ref y1 );
				}
				Point3D[] plane = new Point3D[4];
				plane[0].z =
					plane[3].z = paintbase.m_p3DMarker.z;
				plane[1].z =
					plane[2].z = paintbase.m_p3DMarker.z + paintbase.m_zWidth;
				plane[2].x =
					plane[3].x = x1;
				plane[2].y = 
					plane[3].y = y1;
				plane[0].x = 
					plane[1].x = x2;
				plane[0].y = 
					plane[1].y = y2;
				paintbase.m_engine3D.Plane(paintbase.m_gx, plane,
					4, paintbase.m_brushFill,
					( paintbase.m_bBorders ) ? paintbase.m_penMarker : null);
				return;
			}
			// A zero-length segment is skipped in 2D.
			if ( ( x1 != x2 ) || ( y1 != y2 ) )
			{
				paintbase.m_gx.DrawLine(paintbase.m_penBorder, x2, y2, x1, y1);
			}
		}

		#region Detection 

		static internal void PaintPoint( PaintMarkBase paintbase, int  lastLastX, int  lastLastY, int  lastX, int  lastY,bool bShowLines )
		{
			Point pLabel;
			IEngine3D engine3D = paintbase.m_engine3D;

			// Hit detection only needs the segments, so markers and labels are not drawn.
			if ( paintbase.m_bDetecting )
			{
				return;
			}

			// Every point except the first finishes the previous point here, after the segment
			// leading out of it has been drawn.
			if ( paintbase.m_currentPoint != paintbase.m_firstPoint )
			{
				if ( ( paintbase.m_flags & ( PaintMarkFlags.HighlightPoint | PaintMarkFlags.HighlightMarker ) ) != 0 &&
					paintbase.SelectPoint(paintbase.m_currentSeries, paintbase.m_previousPoint, false) )
				{
					paintbase.CreateGDIObjects(false);
				}

				// Only a visible, unclipped previous point gets a marker and label.
				if ( ! paintbase.m_hiddenLast && paintbase.m_clippedFlagsLast == 0 )
				{
					if ( bShowLines && paintbase.m_nOriginalMarkerShape != MarkerShape.None )
					{
						paintbase.DrawMarker( lastLastX, lastLastY, paintbase.m_p3DMarker.z );
					}

					//
					//Paint the Point String for the previous point
					//
					Point3D point = new Point3D();
					point.x = lastLastX;
					point.y = lastLastY;
					point.z = paintbase.m_p3DMarker.z;
					pLabel = engine3D.Project(ref point);
					paintbase.PaintCurrentPointLabel( pLabel, true);
				}
			}

			// No later call follows the last point, so it must draw its own marker and label.
			if ( paintbase.m_currentPoint != paintbase.m_lastPoint )
			{
				return;
			}

			//paint markers
			paintbase.m_attributesThis.markerShape = paintbase.m_nOriginalMarkerShape;

			if ( paintbase.SelectPoint(paintbase.m_currentSeries, paintbase.m_currentPoint, false) )
			{
				paintbase.CreateGDIObjects(true);
			}

			if ( paintbase.m_hidden || paintbase.m_clippedFlags != 0 )
			{
				return;
			}

			if ( bShowLines && paintbase.m_attributesThis.markerShape != MarkerShape.None )
			{
				paintbase.DrawMarker( lastX, lastY, paintbase.m_p3DMarker.z );
			}

			//
			//Draw the Point String for the current point
			//
			pLabel = engine3D.Project(ref paintbase.m_p3DMarker);
			paintbase.PaintCurrentPointLabel( pLabel, false );
		}

		#endregion

		public override string ToString()
		{
			return designString ?? "Line";
		}
	}
}
