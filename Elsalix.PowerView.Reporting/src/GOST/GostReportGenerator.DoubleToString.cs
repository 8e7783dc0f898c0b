using System;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Reporting.GOST {
	public partial class GostReportGenerator {
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "System.Double.ToString")]
		public static string DoubleToString(double value) {
			return value.ToString("#,##0.00");
		}

		/// <summary>
		/// A null item prints the localized not-available text instead of a number.
		/// </summary>
		internal static string CoalesceValue<T>(T item, Func<T, double> projection) {
			if (item == null) {
				return Localization.GetString("ReportValueNotAvailable");
			}

			return DoubleToString(projection(item));
		}
	}
}
