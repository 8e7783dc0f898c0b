using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.V3.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.IEEE519
{
	/// <summary>
	/// Builds the splitter for IEEE 519 records from the week-start setting, with batching always
	/// turned off.
	/// </summary>
	public class Ieee519RecordSplitterFactory : IGeneralRecordSplitterFactory
	{
		public ISplitGeneralRecord Get<T>(ISplitRecordSettings<T> settings)
		{
			// Throws InvalidCastException unless the settings object implements
			// ISupportStartWeekDay.
			var weekSettings = (ISupportStartWeekDay)settings.GetSettings();
			// A start day of zero turns week splitting off.
			bool useWeekSplit = weekSettings.GetStartDay() != 0;
			var providerFactory = new GroupedBatchIndexProviderFactory(new GroupingFunctionProvider());
			// The splitter takes the two flags as trimStart and trimEnd: with week splitting the
			// incomplete first batch is dropped, the last batch is always kept.
			return new GeneralRecordSplitter(new Ieee519ApplicableChannels(), providerFactory, weekSettings.GetStartDay(),
	   useWeekSplit, false);
		}
	}
}
