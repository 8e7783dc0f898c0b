using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Reporting.IEEE519
{
	public class Ieee519ApplicableChannels : IApplicableChannels
	{
		public IEnumerable<PQChannel> GetApplicableChannels(PQDataSingleRecord rec)
		{
			// Keeps only the harmonic voltage, voltage THD, harmonic current and harmonic power
			// channels (the quantities the IEEE 519 pages read). The result is lazy and is
			// evaluated only when enumerated.
			return rec.PQRecord.PQChannels.Where(x => x.QuantityInfo.QuantityType == QuantityType.VoltageHarmonic ||
			x.QuantityInfo.QuantityType == QuantityType.VoltageTHD ||
			x.QuantityInfo.QuantityType == QuantityType.CurrentHarmonic || x.QuantityInfo.QuantityType == QuantityType.PowerHarmonic);
		}
	}
}
