// The scatter gallery: markers at the points' X and Y values, not connected.
using System;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.Galleries
{
	/// <summary>Scatter gallery type: each point is a marker placed by its X and Y values.</summary>
	public sealed class Scatter : IGalleryType
	{
		void IGalleryType.Reset()
		{
		}

		int IGalleryType.GetNumSeries(int flags)
		{
			return 1;
		}

		GalleryProp IGalleryType.GetProperties(int index)
		{
			return GalleryProp.Marker | GalleryProp.XY | GalleryProp.Axis;
		}

		object IGalleryType.GetAttr(int index, GalleryAttribute attr, object value, PaintMarkBase paint)
		{
			if (attr == GalleryAttribute.Highlight)
				return Chart.GetPointAttributes(Gallery.Scatter, value);
			return null;
		}

		/// <summary>Draws the current point's marker and label, as the line gallery does, with no line.</summary>
		void IGalleryType.Paint(int index, PaintMarkBase paint, out int nextValue, out int firstTime)
		{
			int x = paint.m_p3DMarker.x;
			int y = paint.m_p3DMarker.y;
			if (paint.m_bPaint && !paint.m_hidden && paint.m_clippedFlags == 0 && !paint.m_bDetecting)
			{
				if (paint.m_nOriginalMarkerShape != MarkerShape.None)
					paint.DrawMarker(x, y, paint.m_p3DMarker.z);
				paint.PaintCurrentPointLabel(new System.Drawing.Point(x, y), false);
			}
			nextValue = 0;
			firstTime = 1;
		}
	}
}
