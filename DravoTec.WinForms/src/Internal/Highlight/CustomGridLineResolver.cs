/*
 * Highlights one custom grid line. It reuses the axis-value logic with the line's axis, value and
 * condition, with value labels turned off. The line itself is highlighted and other grid lines are
 * dimmed.
 */
namespace DravoTec.WinForms.Internal.Highlight {
	public sealed class CustomGridLineResolver : AxisValueResolver, IHighlightResolver {
		CustomGridLine gl;

		public CustomGridLineResolver(Chart chart, CustomGridLine gridLine)
			: base (chart, gridLine.Axis, gridLine.Value, gridLine.Highlight.Condition, false) {
			gl = gridLine;
		}

		HighlightState IHighlightResolver.GetState(HighlightType itemType, object item) {
			if (itemType == HighlightType.CustomGridLine) {
				if (item == gl)
					return HighlightState.Highlighted;
				return HighlightState.Dimmed;
			}
			return base.GetState(itemType, item);
		}

		HighlightingEventArgs IHighlightResolver.GetHighlightingEventArgs() {
			return new HighlightingEventArgs(gl);
		}

		/// <summary>
		/// The series restriction comes from the grid line's highlight settings.
		/// </summary>
		protected override int Series {
			get {
				return gl.Highlight.Series;
			}
		}
	}
}
