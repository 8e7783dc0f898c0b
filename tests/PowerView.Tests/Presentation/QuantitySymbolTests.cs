using System;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Xunit;

namespace PowerView.Tests.Presentation
{
    /// <summary>
    /// Channel symbols as headers and the data tree show them: the symbol resource joined with the
    /// qualifier, sign and phase (or "total") that the symbol templates add.
    /// </summary>
    public class QuantitySymbolTests
    {
        [Fact]
        public void EverySymbolShowsItsQualifierSignAndTotalOnce()
        {
            Localization.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            Assert.Equal("Qind+ 1", Localization.GetSymbolPhase(new QuantityInfo(QuantityType.ReactivePowerInductivePositive, PhaseType.Phase, 1)));
            Assert.Equal("P- total", Localization.GetSymbolPhase(new QuantityInfo(QuantityType.ActivePowerNegative, PhaseType.Totals, 0)));

            var doubled = Enum.GetValues(typeof(QuantityType)).Cast<QuantityType>()
                .SelectMany(q => new[]
                {
                    Localization.GetSymbolPhase(new QuantityInfo(q, PhaseType.Phase, 1)),
                    Localization.GetSymbolPhase(new QuantityInfo(q, PhaseType.Totals, 0))
                })
                .Where(s => s.Contains("++") || s.Contains("--") || s.Contains("indind") || s.Contains("capcap") || s.Contains("tot total"));
            Assert.Empty(doubled);
        }
    }
}
