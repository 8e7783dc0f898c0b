/*
 * Reads a phase kind and number from a quantity name. The regex tests run in a fixed order and the
 * first match wins; a name that matches none keeps PhaseType.Totals with number 0. Afterwards, a
 * leading u or i in either case switches the type to Voltage or Current, while other names stay
 * MultipleHarmonicsAnalysis.
 */
using System.Text.RegularExpressions;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Utils
{
    public class QuantityInfoProvider : IProvideQuantityInfo
    {
        public QuantityInfo GetPhaseTypeOrNumberFromName(string name)
        {
            var info = new QuantityInfo(QuantityType.MultipleHarmonicsAnalysis, PhaseType.Totals, 0);

            if (Regex.Match(name, @"[uip](\d$|\d\D)", RegexOptions.IgnoreCase).Success)
            {
                // The number comes from name[1], so the letter is expected first: "i3_rms" gives
                // Phase 3, and int.Parse throws if that character is not a digit.
                info = new QuantityInfo(QuantityType.MultipleHarmonicsAnalysis, PhaseType.Phase, int.Parse(name[1].ToString()));
            }
            else if (Regex.Match(name, @"uInv|iInv", RegexOptions.IgnoreCase).Success)
            {
                info = new QuantityInfo(QuantityType.MultipleHarmonicsAnalysis, PhaseType.Phase, 0);
            }
            else if (Regex.Match(name, @"[uip]n", RegexOptions.IgnoreCase).Success)
            {
                info = new QuantityInfo(QuantityType.MultipleHarmonicsAnalysis, PhaseType.Phase, 0);
            }
            else if (Regex.Match(name, @"[uip](\d{2}$|\d{2}\D)", RegexOptions.IgnoreCase).Success)
            {
                // Only name[1] is read here, so "u12" gives Line with number 1.
                info = new QuantityInfo(QuantityType.MultipleHarmonicsAnalysis, PhaseType.Line, int.Parse(name[1].ToString()));
            }
            else if (Regex.Match(name, @"(?<=(powerHarmL))(?!\1).", RegexOptions.IgnoreCase).Success)
            {
                // "powerHarmL" is ten characters long, so name[10] is the character after it when
                // the name starts with that text; "powerHarmL2" gives Phase 2.
                info = new QuantityInfo(QuantityType.MultipleHarmonicsAnalysis, PhaseType.Phase, int.Parse(name[10].ToString()));
            }
            else if (Regex.Match(name, @"powerHarmN", RegexOptions.IgnoreCase).Success)
            {
                info = new QuantityInfo(QuantityType.MultipleHarmonicsAnalysis, PhaseType.Phase, 0);
            }

            if (name.ToLower().StartsWith("u"))
            {
                info = info.SetQuantityType(QuantityType.Voltage);
            }
            if (name.ToLower().StartsWith("i"))
            {
                info = info.SetQuantityType(QuantityType.Current);
            }
            return info;
        }
    }
}
