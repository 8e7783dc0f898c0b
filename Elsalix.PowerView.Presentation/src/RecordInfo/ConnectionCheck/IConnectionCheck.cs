/*
 * Builds a string from a PhaseType, an integer phase and an integer state.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.RecordInfo.ConnectionCheck
{
	public interface IConnectionCheck
	{
        string GetConnectionCheckString(PhaseType pType, int phase, int state);
	}
}
