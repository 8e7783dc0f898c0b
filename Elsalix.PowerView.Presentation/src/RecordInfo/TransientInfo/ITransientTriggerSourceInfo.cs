/*
 * Supplies trigger source, channel and value strings, with two flags that report whether the
 * channel and the value are shown.
 */
namespace Elsalix.PowerView.Presentation.RecordInfo.TransientInfo
{
	internal interface ITransientTriggerSourceInfo
	{
		bool ShowTriggerChannel { get; }
		bool ShowTriggerValue { get; }

		string GetTriggerSource(bool showPhaseNo);
		string GetTriggerChannel(bool showPhaseNo); 
		string GetTriggerValue();
		string GetMaximumTriggerValue();
	}
}
