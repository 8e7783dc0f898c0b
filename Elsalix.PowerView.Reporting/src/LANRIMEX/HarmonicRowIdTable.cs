/*
 * Produces one identifier row per measurement, pairing its phase number with a localized harmonics
 * caption for that phase.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.LANRIMEX.Resources;
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.LANRIMEX;

public class HarmonicRowIdTable
{
    private readonly PhaseToRstMapper _phaseToRstMapper = new PhaseToRstMapper();

    public IEnumerable<HarmonicRowId> GetResults(IEnumerable<PQMeasurement> phase)
    {
        foreach (var measurement in phase)
        {
            var row = new HarmonicRowId();
            // The resource key is the phase type name followed by the mapper's suffix.
            // ResourceManager returns null for an unknown key, and string.Format then inserts
            // empty text into RstHarmonics.
            var rstKey = measurement.QuantityInfo.PhaseType + _phaseToRstMapper.Get(measurement.QuantityInfo);
            var rst = LanrimexResources.ResourceManager.GetString(rstKey);
            row.Set("Id", measurement.QuantityInfo.PhaseNumber);
            row.SetString("Description", string.Format(LanrimexResources.RstHarmonics, rst));
            yield return row;
        }
    }
}
