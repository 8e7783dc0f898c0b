// The painter's own state that its other files read.
using System;
using System.Drawing;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.Highlight;

namespace DravoTec.WinForms
{
	/// <summary>Where painting stands in one pane: the next depth slot and side-by-side slot.</summary>
	internal struct PanePosition
	{
		public int sideBySide;
		public int depth;
	}

	internal sealed partial class MarkerPainter
	{
		/// <summary>The chart painted.</summary>
		private Chart PaintedChart { get { return m_chart; } }

		/// <summary>The chart painted, as the data's ambient.</summary>
		private IDataAmbient DataAmbient { get { return m_chart; } }

		/// <summary>The chart's resolved attributes of all series.</summary>
		private AttributesBase ChartAttributes { get { return m_chartBase.GlobalAttributes; } }

		/// <summary>The chart that answers label and point-attribute requests.</summary>
		private Chart LabelDispatcher { get { return m_chart; } }

		/// <summary>The attributes of the series before per-point attributes were applied.</summary>
		private AttributesBase m_seriesBaseAttributes;

		/// <summary>The attributes that vary from point to point.</summary>
		private MultiFlag m_pointVaryingFlags;

		/// <summary>The attributes changed since the GDI objects were made.</summary>
		private MultiFlag m_changedFlags;

		/// <summary>The point labels laid out by the organizer, or null.</summary>
		private PointLabelOrganizer m_labelOrganizer;

		/// <summary>Back brush and border pen of point labels.</summary>
		private Brush m_labelBackBrush;
		private Pen m_labelBorderPen;

		/// <summary>The series and point whose highlight state is asked.</summary>
		private SeriesPointInfo HighlightMarker { get { return m_highlightMarker; } }

		/// <summary>The slots reached in each pane.</summary>
		private PanePosition[] m_panePositions;

		/// <summary>The visibility of series set apart from the attributes, or null.</summary>
		private bool[] m_seriesVisibility;

		/// <summary>True while the attributes come from the X axis' point attributes.</summary>
		private bool m_attributesFromAxisX;

		/// <summary>The watermark image, loaded once.</summary>
		private static Image uz;
	}
}
