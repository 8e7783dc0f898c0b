/*
 * Chooses the IEEE 519 page generator for a record. Records lasting at least one day with an
 * interval duration of 3 get the complex generator, and all others get the simple one.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.IEEE519
{
	public static class ActualIeee519PageFactory
	{
		public static IGenerateSubreports Get(PQDataSingleRecord rec, object settings)
		{
			var reportSetting = (IEEE519ReportSettings)settings;
			var shortCircuitCalculatorFactory = new ShortCircuitCurrentCalculatorWrapper(rec);
			var ieee519RecordSplitterFactory = new Ieee519RecordSplitterFactory();
			// Both conditions must hold, so a two-day record with any other interval value still
			// goes to the simple generator.
			if (rec.PQRecordProperties.Duration >= System.TimeSpan.FromDays(1) && rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration == 3)
			{
				return new IEEE519ComplexPageGenerator(ieee519RecordSplitterFactory, rec, reportSetting, shortCircuitCalculatorFactory);
			}
			return new IEEE519SimplePageGenerator(ieee519RecordSplitterFactory, rec, reportSetting, shortCircuitCalculatorFactory);
		}
	}
}
