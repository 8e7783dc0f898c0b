/*
 * Declares one method that produces text for a single PQFlag.FlagCode value.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Flagging
{
	public interface ISingleFlagDescription
	{
		string GetDescription(PQFlag.FlagCode flag);
	}
}
