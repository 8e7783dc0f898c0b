using DravoTec.WinForms;

namespace DravoTec.WinForms.Internal.Highlight
{
	/// <summary>
	/// Highlight resolver for point attributes.
	/// </summary>
	public sealed class PointAttributesResolver : IHighlightResolver
	{
		PointAttributes pa;
		Chart chart;

		/// <summary>
		/// Creates the resolver.
		/// </summary>
		/// <param name="chart">Chart object.</param>
		/// <param name="attributes">Point attributes to highlight.</param>
		public PointAttributesResolver(Chart chart, PointAttributes attributes)
		{
			this.chart = chart;
			this.pa = attributes;
		}

		/// <summary>
		/// Tests if an object is equal to this resolver.
		/// </summary>
		/// <param name="obj">Resolver to test.</param>
		/// <returns>True if they are the same, false otherwise.</returns>
		public override bool Equals(object obj)
		{
			PointAttributesResolver resolver = obj as PointAttributesResolver;
			if (resolver == null)
				return false;
			return pa == resolver.pa;
		}

		/// <summary>
		/// Gets a hash code for this object, so that it can be used as a hash key.
		/// </summary>
		/// <returns>A hash code for this object.</returns>
		public override int GetHashCode()
		{
			return pa == null ? 0 : pa.GetHashCode();
		}

		HighlightState IHighlightResolver.GetState(HighlightType itemType, object item)
		{
			switch (itemType)
			{
				case HighlightType.Series:
					// Whole series are never highlighted while one point attributes object is the
					// target.
					return HighlightState.Never;

				case HighlightType.Point:
					return HighlightState.Normal;

				case HighlightType.Attributes:
					PointAttributes p = (PointAttributes) item;
					return p == pa ? HighlightState.Highlighted : HighlightState.Dimmed;

				case HighlightType.SeriesPoint:
					SeriesPointInfo spi = (SeriesPointInfo) item;
					// Negative indices, such as the -2 wildcards, have no attributes to look up
					// and stay normal.
					if (spi.Point < 0 || spi.Series < 0)
						return HighlightState.Normal;
					// Points are compared by reference to the attributes object they resolve to,
					// so every point sharing pa is highlighted together.
					PointAttributes pointAttr = chart.Points.GetPointAttributes(spi.Series, spi.Point);
					return pointAttr == pa ? HighlightState.Highlighted : HighlightState.Dimmed;
			}
			return HighlightState.Normal;
		}

		Highlightable IHighlightResolver.CanHighlight(HighlightType itemType, object item)
		{
			switch (itemType)
			{
				case HighlightType.SeriesPoint:
					// Yes combined with Unknown, because a point's attributes are only known once
					// they are looked up in GetState.
					return Highlightable.Yes | Highlightable.Unknown;

				case HighlightType.Attributes:
					return Highlightable.Yes;
			}
			return Highlightable.No;
		}

        bool IHighlightResolver.OnKey(bool shift, System.Windows.Forms.KeyEventArgs keyEvent)
        {
            return false;
        }

        HighlightingEventArgs IHighlightResolver.GetHighlightingEventArgs()
        {
            return new HighlightingEventArgs(pa);
        }
    }
}
