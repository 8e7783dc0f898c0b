// The painter's own state that its other files read under short names.
using System;
using System.Drawing;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.Highlight;

namespace DravoTec.WinForms
{
	/// <summary>Where painting stands in one pane: the next depth slot (b) and side-by-side slot (a).</summary>
	internal struct PanePosition
	{
		public int a;
		public int b;
	}

	internal sealed partial class MarkerPainter
	{
		/// <summary>The chart painted.</summary>
		private Chart ud { get { return m_chart; } }

		/// <summary>The chart painted, as the data's ambient.</summary>
		private IDataAmbient uc { get { return m_chart; } }

		/// <summary>The chart's resolved attributes of all series.</summary>
		private AttributesBase uk { get { return m_chartBase.GlobalAttributes; } }

		/// <summary>The chart that answers label and point-attribute requests.</summary>
		private Chart LabelDispatcher { get { return m_chart; } }

		/// <summary>The attributes of the series before per-point attributes were applied.</summary>
		private AttributesBase ul;

		/// <summary>The attributes that vary from point to point.</summary>
		private MultiFlag uh;

		/// <summary>The attributes changed since the GDI objects were made.</summary>
		private MultiFlag ui;

		/// <summary>The point labels laid out by the organizer, or null.</summary>
		private PointLabelOrganizer uy;

		/// <summary>Back brush and border pen of point labels.</summary>
		private Brush un;
		private Pen uo;

		/// <summary>The series and point whose highlight state is asked.</summary>
		private SeriesPointInfo uw { get { return m_highlightMarker; } }

		/// <summary>The slots reached in each pane.</summary>
		private PanePosition[] ug;

		/// <summary>The visibility of series set apart from the attributes, or null.</summary>
		private bool[] uf;

		/// <summary>True while the attributes come from the X axis' point attributes.</summary>
		private bool um;

		/// <summary>The watermark image, loaded once.</summary>
		private static Image uz;
	}
}
