/*
 * Declares one method that turns a PhaseType and a PQRvc into a phases string.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.ClassLocalization
{
	public interface ILocalizedPQRvcDecoder
	{
		string GetPhases(PhaseType pType, PQRvc ipRvc);
	}
}
