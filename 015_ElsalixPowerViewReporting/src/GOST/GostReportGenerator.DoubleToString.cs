namespace Elsalix.PowerView.Reporting.GOST {
	public partial class GostReportGenerator {
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "System.Double.ToString")]
		public static string DoubleToString(double value) {
			return value.ToString("#,##0.00");
		}
	}
}
