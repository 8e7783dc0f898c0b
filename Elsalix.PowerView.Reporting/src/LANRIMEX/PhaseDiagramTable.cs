/*
 * Turns voltage and current phasors into table rows of magnitude and angle, skipping other
 * quantity types. Every angle is shifted by one reference value taken from the same vector set for
 * the chosen reference quantity.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.LANRIMEX.Resources;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Reporting.LANRIMEX;

public class PhaseDiagramTable
{
    private readonly ReferenceVectorProvider _referenceVectorProvider = new ReferenceVectorProvider();
    private readonly PhaseToRstMapper _phaseToRstMapper = new PhaseToRstMapper();

    public IEnumerable<PhaseValueRow> GetResults(IReadOnlyCollection<VectorValue> vectors, QuantityType reference)
    {
        var referenceAngle = _referenceVectorProvider.GetReferenceValue(vectors, reference);
        foreach (var vector in vectors.Where(x => x.QuantityInfo.QuantityType == QuantityType.Voltage || x.QuantityInfo.QuantityType == QuantityType.Current))
        {
            var row = new PhaseValueRow();
            // GetVectorAbs receives the raw angle plus the reference value; a raw -30 with
            // reference 30 becomes 0.
            var angle = Localization.GetVectorAbs(vector.Angle + referenceAngle);
            // The phase suffix is looked up from the same "SmallCaps" key pattern as the min/max
            // table labels.
            var rstValue = LanrimexResources.ResourceManager.GetString(vector.QuantityInfo.PhaseType + _phaseToRstMapper.Get(vector.QuantityInfo) + "SmallCaps");
            row.SetString("Measurement", Localization.GetSymbolOnly(vector.QuantityInfo) + rstValue);
            row.SetWithUnit("Value", vector.AbsoluteValue, vector.UnitInfo);
            // The magnitude keeps the vector's own unit, while the angle is always labelled in
            // degrees.
            row.SetWithUnit("Angle", angle, new UnitInfo(Unit.Degrees));
            yield return row;
        }
    }
}
