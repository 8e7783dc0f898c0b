/*
 * Builds an appendix string from a quantity type and a phase number, with a flag for including the
 * phase number.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.RecordInfo.TransientInfo
{
	internal interface IAppendix
	{	
		string GetAppendix(QuantityType qType, int phaseNo, bool shouldIncludePhaseNo);
	}
}
