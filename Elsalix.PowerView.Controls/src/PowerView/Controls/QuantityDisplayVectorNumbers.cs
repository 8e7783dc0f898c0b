using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Controls;
/// <summary>
/// Converts quantity info to text with numbers instead with U I ...
/// </summary>
public class QuantityDisplayVectorNumbers : IQUantityDisplayVectorText
{
    public string GetText(QuantityInfo qInfo)
    {
        // The symbol is built with the single-harmonic flag cleared.
        return Localization.GetSymbolPhase(qInfo.SetIsSingleHarmonic(false));
    }
}
