/*
 * Returns an IWaveformTriggerInfo matched to a given FileVersion.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.RecordInfo.Interfaces
{
	internal interface IWaveformTriggerInfoFactory
	{
		IWaveformTriggerInfo GetTriggerInfo(FileVersion fileVersion);
	}
}
