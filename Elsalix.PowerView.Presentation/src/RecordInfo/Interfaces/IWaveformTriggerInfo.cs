/*
 * Internal contract that turns an integer input into a string.
 */
namespace Elsalix.PowerView.Presentation.RecordInfo.Interfaces
{
	internal interface IWaveformTriggerInfo
	{
		string Parse(int input);
	}
}
