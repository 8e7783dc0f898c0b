/*
 * Returns IWindowProperties for a PQDataSingleRecord argument named fileVersion.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.TreeModel
{
	public interface IWindowPropertiesFactory
	{
		IWindowProperties GetWindowProperties(PQDataSingleRecord fileVersion);
	}
}
