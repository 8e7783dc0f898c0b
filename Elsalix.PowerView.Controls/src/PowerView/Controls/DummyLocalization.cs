/*
 * Gives chart labels fixed formats: phase names come from the shared Localization, and date and
 * time use constant day.month.year and 24-hour patterns, with the millisecond form used for
 * windows under a minute.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Controls
{
	internal class DummyLocalization : IGraphLocalization
	{
		public string GetPhase(PhaseType phaseType, int phaseNo)
		{
			return Localization.GetPhase(phaseType, phaseNo);
		}

		public string GetDateFormat()
		{
			return "d.M.yyyy";
		}

		public string GetTimeFormat()
		{
			return "HH:mm:ss";
		}

		public string GetTimeMsFormat()
		{
			return "HH:mm:ss.fff";
		}
	}
}
