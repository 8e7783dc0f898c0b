/*
 * Internal contract for types that expose an IQuantityInfoSimple instance.
 */
namespace Elsalix.PowerView.PQ // PQ.QUANTITIES
{
	internal interface ISupportQuantityInfoSimple
	{
		IQuantityInfoSimple QuantityInfoSimple { get; }
	}
}
