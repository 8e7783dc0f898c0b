/*
 * Exposes three separate DataNode sequences, one each for combined, fundamental and
 * non-fundamental power nodes.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.PowerMeasurementMethod
{
	public interface IPowerMeasurementMethod
	{	
		IEnumerable<DataNode> GetCombinedPowerNodes();
		IEnumerable<DataNode> GetFundamentalPowerNodes();
		IEnumerable<DataNode> GetNonFundamentalPowerNodes();
	}
}
