namespace Elsalix.PowerView.Analyzer {
	/// <summary>
	/// Holds the index of the axis a series is drawn on.
	/// </summary>
	class ChartSeries {
		private int axisNo;
		public int AxisNo {
			get { return axisNo; }
			set { this.axisNo = value; }
		}

		public ChartSeries(int axisNo) {
			this.axisNo = axisNo;
		}

		public override string ToString() {
			return "ChartSeries: Axis=" + this.axisNo; 
		}
	}
}
