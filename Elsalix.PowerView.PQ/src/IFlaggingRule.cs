/*
 * Contract for deciding from a sample's flag value whether to include it.
 */
namespace Elsalix.PowerView.PQ // PQ.QUANTITIES
{
	internal interface IFlaggingRule
	{
		bool ShouldInclude( float flags );
	}
}
