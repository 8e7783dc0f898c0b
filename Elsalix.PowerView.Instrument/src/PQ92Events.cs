/*
 * PQ92 event handling: BaseEvents with nothing overridden or added.
 */
namespace Elsalix.PowerView.Instrument
{
	class PQ92Events : BaseEvents
	{
	}
}
