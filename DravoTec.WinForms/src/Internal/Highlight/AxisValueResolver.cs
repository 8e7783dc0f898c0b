/*
 * Decides, for each kind of chart element, whether it is highlighted, dimmed or left normal
 * relative to one value on one axis. Series points pass or fail a greater-than or less-than test
 * against that value, and the test is reversed while Shift is held. The Shift state is read at
 * construction, and OnKey keeps it current after that. CanHighlight says which item kinds can take
 * part and fills an AxisValue with the target axis and value. Subclasses can limit the effect to
 * one series by overriding Series.
 */
using System.Windows.Forms;

namespace DravoTec.WinForms.Internal.Highlight {
	public class AxisValueResolver : IHighlightResolver {
		Axis targetAxis;
		double targetValue;
		Chart chart;
		protected bool shiftHeld;
		HighlightCondition condition;
		Pane pane;
		bool showAxisValue;

		public AxisValueResolver(Chart chart, Axis axis, double value, HighlightCondition valuesTest, bool showAxisValue) {
			this.chart = chart;
			this.targetAxis = axis;
			this.targetValue = value;
			this.condition = valuesTest;
			this.showAxisValue = showAxisValue;
			// Shift held when the resolver is created starts it in reversed mode.
			this.shiftHeld = (Control.ModifierKeys & Keys.Shift) != 0;
			// A null pane turns off the pane check for series in GetState.
			pane = targetAxis.GetPane();
		}

		/// <summary>
		/// Condition and showAxisValue are not compared, but the Shift state is.
		/// </summary>
		public override bool Equals(object obj) {
            AxisValueResolver avr = obj as AxisValueResolver;
            if (avr == null) {
                return false;
            }
            if (this.targetValue != avr.targetValue) {
                return false;
            }
            if (this.targetAxis != avr.targetAxis) {
                return false;
            }
			return (this.shiftHeld == avr.shiftHeld);
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Only LessThan and GreaterThan swap. Any other condition, such as None, comes back
		/// unchanged, which is how OnKey detects that Shift has no effect.
		/// </summary>
		private static HighlightCondition InvertCondition(HighlightCondition condition) {
			switch (condition) {
				case HighlightCondition.LessThan: condition = HighlightCondition.GreaterThan; break;
				case HighlightCondition.GreaterThan: condition = HighlightCondition.LessThan; break;
			}
			return condition;
		}

		/// <summary>
		/// Example: GreaterThan with target 10 dims 7 and highlights 10 and 12. With Shift held the
		/// test becomes LessThan, so 12 is dimmed. A value equal to the target is always
		/// highlighted.
		/// </summary>
		protected virtual HighlightState CheckDataValue(double value) {
			HighlightCondition valuesTest = this.condition;
			if (shiftHeld) {
				valuesTest = InvertCondition(valuesTest);
			}
			if (valuesTest == HighlightCondition.GreaterThan) {
				if (value < this.targetValue) return HighlightState.Dimmed;
			} else {
				if (value > this.targetValue) return HighlightState.Dimmed;
			}
			return HighlightState.Highlighted;
		}

		public virtual HighlightState GetState(HighlightType itemType, object item) {
			switch (itemType) {
				case HighlightType.Series:
				case HighlightType.SeriesPoint: {
					SeriesPointInfo test = (SeriesPointInfo)item;
					int i = test.Series;
					// A negative series index means the item belongs to no series.
					if (i < 0)
						return HighlightState.Normal;
					// When a series restriction is set, every other series is dimmed.
					if (Series >= 0 && i != Series)
						return HighlightState.Dimmed;
					SeriesAttributes seriesAttr;
					seriesAttr = this.chart.Series[test.Series];
					if (this.pane != null && this.pane != seriesAttr.Pane)
						return HighlightState.Normal;
					Axis axis = seriesAttr.AxisY;
					IDataArray values = this.chart.Data.Y;
					// Uses the X data when the target axis is not a Y axis, so each value is
					// compared in the target axis's own units.
					if (!targetAxis.IsY()) {
						axis = seriesAttr.AxisX;
						values = this.chart.Data.X;
					}
					if (axis != targetAxis)
						return HighlightState.Dimmed;
					// A whole series that reaches this point is on the target axis, but only
					// individual points are tested against the value.
					if (!values.HasData || this.condition == HighlightCondition.None || itemType != HighlightType.SeriesPoint)
						return HighlightState.Normal;
					int point = test.Point;
					// A negative point index stands for the series as a whole, which is
					// highlighted.
					if (point < 0)
						return HighlightState.Highlighted;
					HighlightState st = CheckDataValue(values[i, point]);
					// A segment between connected markers stays highlighted only if the following
					// point also passes. The last point has no successor, so its own result
					// stands.
					if (st != HighlightState.Highlighted || !test.InBetween || !test.ConnectedMarkers) return st;
					point++;
					if (point < chart.Data.Points)
						st = CheckDataValue(values[i, point]);
					return st;
				}
				case HighlightType.Point: {
					return HighlightState.Normal;
				}
				case HighlightType.Axis:
				case HighlightType.AxisValue: {
					AxisValue av = (AxisValue)item;
					Axis axis = av.Axis;
					if (targetAxis == axis) {
						if (itemType != HighlightType.AxisValue) return HighlightState.Highlighted;
						if (!this.showAxisValue) return HighlightState.Normal;
						// The value label is matched by exact equality.
						if (this.targetValue == av.Value) return HighlightState.Highlighted;
						return HighlightState.Dimmed;
					}
					// Other axes with the same direction on the same pane are dimmed.
					if (targetAxis.IsY() == axis.IsY() && targetAxis.GetPane() == axis.GetPane()) return HighlightState.Dimmed;
					return HighlightState.Normal;
				}
				case HighlightType.AxisSection: {
					if (this.showAxisValue) return HighlightState.Dimmed;
					return HighlightState.Normal;
				}
				case HighlightType.AxisSectionText: {
					AxisSectionTest te = (AxisSectionTest)item;
					if (te.Axis != targetAxis) return HighlightState.Dimmed;
					return HighlightState.Normal;
				}
				case HighlightType.Attributes: {
					return HighlightState.Normal;
				}
				case HighlightType.CustomGridLine: {
					CustomGridLine gl = (CustomGridLine)item;
					if (gl.Axis.GetPane() == targetAxis.GetPane()) return HighlightState.Dimmed;
					return HighlightState.Normal;
				}
			}
			return HighlightState.Normal;
		}

		/// <summary>
		/// -1 means no series restriction.
		/// </summary>
		protected virtual int Series {
			get { return -1; }
		}

		public Highlightable CanHighlight(HighlightType itemType, object item) {
			switch (itemType) {
				case HighlightType.Series: {
					// Series can be affected only without a condition or under a series
					// restriction.
					if (this.condition == HighlightCondition.None || Series >= 0) return Highlightable.Yes | Highlightable.Unknown;
					return Highlightable.No;
				}
				case HighlightType.Point: {
					return Highlightable.No;
				}
				case HighlightType.SeriesPoint: {
					if (this.condition != HighlightCondition.None) return Highlightable.Yes | Highlightable.Unknown;
					return Highlightable.No;
				}
				case HighlightType.Axis:
				case HighlightType.AxisValue: {
					if (itemType == HighlightType.AxisValue && !this.showAxisValue) return Highlightable.No;
					AxisValue av = (AxisValue)item;
					// The caller's AxisValue is overwritten so it points at the target axis and
					// value.
					av.Axis = targetAxis;
					av.Value = this.targetValue;
					return Highlightable.Yes;
				}
			}
			return Highlightable.No;
		}

		/// <summary>
		/// Returns true only when the Shift state changed and the condition can be reversed. For a
		/// condition that cannot be reversed, the new Shift state is not stored.
		/// </summary>
		bool IHighlightResolver.OnKey(bool pressed, KeyEventArgs e) {
			if (this.shiftHeld != e.Shift) {
				HighlightCondition cond = InvertCondition(this.condition);
				if (cond != this.condition) {
					this.shiftHeld = e.Shift;
					return true;
				}
			}
			return false;
		}

		HighlightingEventArgs IHighlightResolver.GetHighlightingEventArgs() {
			return new HighlightingEventArgs(targetAxis);
		}
	}
}
