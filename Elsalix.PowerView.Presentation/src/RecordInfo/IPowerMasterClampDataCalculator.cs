/*
 * Exposes a float Range and a settable UnitInfo alongside a parameterless Calculate method.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
	public interface IPowerMasterClampDataCalculator
	{
		float Range { get; }
		UnitInfo UnitInfo { get; set; }
		void Calculate();
	}
}
