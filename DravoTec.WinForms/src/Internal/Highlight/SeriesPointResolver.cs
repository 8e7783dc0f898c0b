/*
 * Decides how each chart item is drawn while a series, a point index or one series point is
 * highlighted, and whether a probed item reports as highlightable for it. The constructor maps the
 * series index to a half-open range of series indexes through chart.GetSeriesRange, and -1 as
 * series or point leaves that dimension open. GetState matches SeriesPointInfo items through
 * TestSeries and TestPoint, and judges panes, axes, axis sections and custom grid lines against
 * the same fields. CanHighlight writes the resolver's series and point back into the probed info.
 * Whenever an info has ForcePoint set, realPoint stands in for point.
 */
using DravoTec.WinForms;

namespace DravoTec.WinForms.Internal.Highlight
{
    /// <summary>
    /// Highlight resolver for series, points and markers.
    /// </summary>
	public sealed class SeriesPointResolver : IHighlightResolver
	{
        int firstSeries;
        int point;
        /// <summary>
        /// Exclusive end of the series range; it stays 0 when firstSeries is -1.
        /// </summary>
        int lastSeries;
        Pane pane;
        Chart chart;
        /// <summary>
        /// Axis used to test whether an item belongs to the right domain.
        /// </summary>
        Axis YAxis, XAxis;
        /// <summary>
        /// Marks point as the span between point and point + 1 rather than a point itself;
        /// TestPoint reads it only for connected markers.
        /// </summary>
        bool inBetween;
        bool connectedMarkers;
        /// <summary>
        /// Used in place of point when a probed SeriesPointInfo has ForcePoint set; the shorter
        /// constructors pass point itself.
        /// </summary>
        int realPoint;

        /// <summary>
        /// Creates the resolver.
        /// </summary>
        /// <param name="chart">Chart object.</param>
        /// <param name="series">Series index.</param>
        /// <param name="point">Point index.</param>
        /// <param name="pane">Pane where the series is plotted.</param>
        /// <param name="inBetween">True if the point is in-between two points.</param>
        /// <param name="connectedMarkers">True if the point is part of a connected markers chart.</param>
        public SeriesPointResolver(Chart chart, int series, int point, Pane pane, bool inBetween, bool connectedMarkers) : this(chart, series, point, pane, inBetween, connectedMarkers, point)
        {
        }

        /// <summary>
        /// Creates the resolver.
        /// </summary>
        /// <param name="chart">Chart object.</param>
        /// <param name="series">Series index.</param>
        /// <param name="point">Point index.</param>
        /// <param name="pane">Pane where the series is plotted.</param>
        /// <param name="inBetween">True if the point is in-between two points.</param>
        /// <param name="connectedMarkers">True if the point is part of a connected markers chart.</param>
        /// <param name="realPoint">Actual point, in case of in-between point.</param>
        public SeriesPointResolver(Chart chart, int series, int point, Pane pane, bool inBetween, bool connectedMarkers, int realPoint)
        {
            this.chart = chart;
            this.point = point;
            if (series == -1)
                firstSeries = -1;
            else
            {
                // Example: a range starting at 3 with count 2 gives firstSeries 3 and lastSeries
                // 5, so TestSeries accepts 3 and 4.
                int firstInSeries, countInSeries;
                chart.GetSeriesRange(series, out firstInSeries, out countInSeries);
                firstSeries = firstInSeries;
                lastSeries = firstInSeries + countInSeries;
            }
            // Axes are recorded only for a series-wide resolver (point -1); GetState keeps those
            // axes Normal while other axes may dim.
            if (chart != null && point == -1)
            {
                SeriesAttributes seriesAtt = chart.Series[series];
                YAxis = seriesAtt.AxisY;
                XAxis = seriesAtt.AxisX;
            }
            this.pane = pane;
            this.inBetween = inBetween;
            this.connectedMarkers = connectedMarkers;
            this.realPoint = realPoint;
        }

        /// <summary>
        /// Creates the resolver.
        /// </summary>
        /// <param name="chart">Chart object.</param>
        /// <param name="series">Series index.</param>
        /// <param name="point">Point index.</param>
        public SeriesPointResolver(Chart chart, int series, int point) : this(chart, series, point, null, false, false)
        {
        }

        /// <summary>
        /// Tests if an object is equal to this resolver.
        /// </summary>
        /// <param name="obj">Resolver to test.</param>
        /// <returns>True if they are the same, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // Only point, firstSeries and inBetween are compared, so resolvers differing only in
            // pane, connectedMarkers or realPoint are equal.
            SeriesPointResolver sp = obj as SeriesPointResolver;
            if (sp == null)
                return false;
            if (point != sp.point)
                return false;
            if (firstSeries != sp.firstSeries)
                return false;
            return inBetween == sp.inBetween;
        }

        /// <summary>
        /// Gets a hash code for this object, so that it can be used as a hash key.
        /// </summary>
        /// <returns>A hash code for this object.</returns>
        public override int GetHashCode()
        {
            // Hashes the same three fields Equals compares, so equal resolvers hash equally;
            // unchecked lets the multiplications wrap instead of throwing.
            return unchecked((firstSeries * 397) ^ (point * 31) ^ (inBetween ? 1 : 0));
        }

        bool TestPoint(SeriesPointInfo info)
        {
            int infoPoint = info.Point;
            // -2 matches any point.
            if (infoPoint == -2)
                return true;
            int target = info.ForcePoint ? realPoint : point;
            // Exact matching applies unless both the resolver and the probed info belong to
            // connected markers.
            if (!connectedMarkers || !info.ConnectedMarkers)
                return infoPoint == target;
	        // A highlighted span starting at target covers the real points at both ends: with
	        // target 4, probed points 4 and 5 match, while a probed span must be 4 exactly.
	        if (inBetween)
	        {
		        if (info.InBetween)
			        return infoPoint == target;
		        return infoPoint == target || infoPoint - 1 == target;
	        }
			// A highlighted real point also matches the spans touching it: with target 4, probed
			// spans 3 and 4 match, while a probed real point must be 4.
			if (!info.InBetween)
				return infoPoint == target;
			return infoPoint == target || infoPoint == target - 1;
        }

        /// <summary>
        /// Accepts series indexes in [firstSeries, lastSeries); -2 matches any series.
        /// </summary>
        bool TestSeries(SeriesPointInfo info)
        {
            if (info.Series == -2)
                return true;
            if (info.Series < firstSeries)
                return false;
			return info.Series < lastSeries;
        }

        HighlightState IHighlightResolver.GetState(HighlightType itemType, object item)
        {
            SeriesPointInfo info = null;
            int testPoint = point;
            // Only these three item types carry a SeriesPointInfo; ForcePoint switches the target
            // to realPoint for every case below.
            if (itemType == HighlightType.Series || itemType == HighlightType.Point || itemType == HighlightType.SeriesPoint)
            {
                info = item as SeriesPointInfo;
                if (info.ForcePoint)
                    testPoint = realPoint;
            }

            switch (itemType)
            {
                case HighlightType.Series:
                {
                    // A resolver aimed at a point leaves whole series Normal; only a series-wide
                    // one highlights or dims them.
                    if (testPoint != -1)
                        return HighlightState.Normal;

                    bool matchingSeries;
                    matchingSeries = TestSeries(info);
                    if (matchingSeries)
                        return HighlightState.Highlighted;
                    // Without pane or chart every non-matching series dims; with both, only series
                    // sharing the pane dim and series in other panes stay Normal.
                    if ((pane == null) || (chart == null))
                        return HighlightState.Dimmed;
                    if (chart.Series[info.Series].Pane == pane)
                        return HighlightState.Dimmed;
                    return HighlightState.Normal;
                }

				case HighlightType.Point:
                    // Point items are judged only by a resolver with no series, which highlights
                    // the same point index across series.
                    if (firstSeries != -1)
                        return HighlightState.Normal;
                    return TestPoint(info) ? HighlightState.Highlighted : HighlightState.Dimmed;

                case HighlightType.SeriesPoint:
                {
                    bool matching = true;
                    // With no series fixed, series outside a known pane stay Normal; otherwise the
                    // series must fall inside the range.
                    if (firstSeries == -1)
                    {
                        if (pane != null && chart.Series[info.Series].Pane != pane)
                            return HighlightState.Normal;
                    }
                    else
                        matching &= TestSeries(info);
                    // Point -1 skips the point test, so every point of a matching series
                    // highlights.
                    if (testPoint != -1)
                        matching &= TestPoint(info);
                    return (matching) ? HighlightState.Highlighted : HighlightState.Dimmed;
                }

                // Axes react only to a series-wide resolver.
                case HighlightType.Axis:
                case HighlightType.AxisValue:
                    if (testPoint != -1)
                        return HighlightState.Normal;
                    if (firstSeries == -1)
                        return HighlightState.Normal;

                    AxisValue val = (AxisValue)item;
                    // The series's own axes stay Normal; other axes dim when no pane is known or
                    // when they share the pane, and axes of other panes stay Normal.
                    if (YAxis == val.Axis || XAxis == val.Axis)
                        return HighlightState.Normal;
                    if (pane == null)
                        return HighlightState.Dimmed;
                    if (pane == val.Axis.GetPane())
                        return HighlightState.Dimmed;

                    return HighlightState.Normal;

                case HighlightType.AxisSection:
                    AxisSection section = ((AxisSectionTest)item).Section;
                    // A negative section series of -3 keeps the section Normal and any other
                    // negative value dims it; otherwise only a section tied to firstSeries itself
                    // highlights, not the rest of the range.
                    if (section.Series < 0)
                        return section.Series == -3 ? HighlightState.Normal : HighlightState.Dimmed;
                    if (section.Series == firstSeries)
                        return HighlightState.Highlighted;
                    return HighlightState.Dimmed;

                case HighlightType.CustomGridLine:
                    CustomGridLine line = (CustomGridLine)item;
                    // Same rule as axis sections, read from the grid line's Highlight.Series.
                    if (line.Highlight.Series < 0)
                        return line.Highlight.Series == -3 ? HighlightState.Normal : HighlightState.Dimmed;

                    if (line.Highlight.Series == firstSeries)
                        return HighlightState.Highlighted;
                    else
                        return HighlightState.Dimmed;
                case HighlightType.AxisSectionText:
                case HighlightType.Attributes:
                    return HighlightState.Normal;
            }
            return HighlightState.Normal;
        }

		/// <summary>
		/// Besides answering, fills the probed SeriesPointInfo with the resolver's indexes so the
		/// caller sees which series or point it stands for.
		/// </summary>
		Highlightable IHighlightResolver.CanHighlight(HighlightType itemType, object item)
		{
            SeriesPointInfo info = null;
            int testPoint = point;
            if (itemType == HighlightType.Series || itemType == HighlightType.Point || itemType == HighlightType.SeriesPoint)
            {
                info = item as SeriesPointInfo;
                if (info.ForcePoint)
                    testPoint = realPoint;
            }

			switch (itemType)
			{
				// Series items qualify only for a series-wide resolver; the info's series becomes
				// firstSeries, the start of the range.
				case HighlightType.Series:
					if (firstSeries == -1)
						return Highlightable.No;
					if (testPoint != -1)
						return Highlightable.No;
					info.Series = firstSeries;
					return Highlightable.Yes;

				case HighlightType.Axis:
					if (testPoint != -1)
						return Highlightable.No;
					if (firstSeries == -1)
						return Highlightable.No;
					// Yes and Unknown are combined as flags for a series-wide resolver.
					return 
                        Highlightable.Yes 
                        | Highlightable.Unknown;

				// Needs both a point and a series; both are written back into the info.
				case HighlightType.SeriesPoint:
					if (testPoint == -1)
						return Highlightable.No;
                    if (firstSeries == -1)
						return Highlightable.No;
					info.Point = testPoint; // in case we've matched an interpoint and need to return the 'real' point
                    info.Series = firstSeries;
					return Highlightable.Yes;
				
				// Qualifies only for a point resolver not tied to a series.
				case HighlightType.Point:
					if (testPoint == -1)
						return Highlightable.No;
					if (firstSeries != -1)
						return Highlightable.No;

					info.Point = testPoint;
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
            // Passes firstSeries, point, connectedMarkers and the negation of inBetween; realPoint
            // and pane are not passed on.
            return new HighlightingEventArgs(new PointInteraction(chart, firstSeries, point, !inBetween, connectedMarkers));
        }
    }
}
