/*
 * Declares one method that produces a text description for an IPQFlag.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Flagging
{
	public interface IFlagDescription
	{
		string GetDescription(IPQFlag flag);
	}
}
