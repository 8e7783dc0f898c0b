/*
 * Turns a flag code into readable text by matching patterns in its enum name after the first four
 * characters. The checks run in a fixed order: phase after "L", overvoltage or overcurrent after
 * "O", synchronization, then range. The first one that matches decides the result, so a name that
 * contains an "L" followed by more characters always takes the phase path. Anything unmatched
 * returns the literal "Unknown".
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using PQFlagCode = Elsalix.PowerView.PQ.PQFlag.FlagCode;

namespace Elsalix.PowerView.Presentation.Flagging
{
    public class SingleFlagDescription : ISingleFlagDescription
    {
        /// <summary>
        /// Maps the phase codes taken from flag names to display text. Digit codes map to
        /// themselves, while the neutral, ground and line letters use localized strings.
        /// </summary>
        private readonly IDictionary<string, string> _codes = new Dictionary<string, string>()
                                                                  {
                                                                      {"1", "1"}, {"2", "2"}, {"3", "3"}, {"12", "12"}
                                                                      , { "23", "23" }, { "31", "31" }, { "n", Localization.GetString("N") }
                                                                      , { "e", Localization.GetString("Gnd") }, { "L", Localization.GetString("L") }
                                                                  };

        public string GetDescription(PQFlagCode flag)
        {
            // The enum name must be at least four characters long, or Substring throws.
            var flagName = flag.ToString().Substring(4);

            // The lookbehind captures one or two characters after the first "L". Parsing them as
            // an integer throws if they are not digits, so a remaining name of "L12" gives phase
            // 12.
            var match = Regex.Match(flagName, @"(?<=L).{1,2}");
            if (match.Success)
            {
                return Localization.GetPhase(int.Parse(match.Value));
            }

            match = Regex.Match(flagName, @"(?<=O).{1,2}");
            if (match.Success)
            {
                // Inside the text after "O", the single character after "U" or "I" is looked up in
                // the code map. A character that is not in the map throws KeyNotFoundException.
                var secondMatch = Regex.Match(match.Value, @"(?<=U).{1}");
                if (secondMatch.Success)
                {
                    return Localization.GetString("Overvoltage") + " " +
                           string.Format(Localization.GetString("TemplatePhase"), _codes[secondMatch.Value]);
                }
                secondMatch = Regex.Match(match.Value, @"(?<=I).{1}");
                if (secondMatch.Success)
                {
                    return Localization.GetString("Overcurrent") + " " +
                           string.Format(Localization.GetString("TemplatePhase"), _codes[secondMatch.Value]);
                }
            }

            match = Regex.Match(flagName, @"Syn");
            if (match.Success)
            {
                return Localization.GetString("Synchronization");
            }

            // Requires exactly two characters after "Range". The phase part is taken from the
            // character after "I" and stays empty when there is none.
            match = Regex.Match(flagName, @"(?<=Range).{2}");
            if (match.Success)
            {
                var phase = "";
                var inner = Regex.Match(match.Value, @"(?<=I).{1}");
                if (inner.Success)
                {
                    phase = _codes[inner.Value];
                }
                return Localization.GetQuantityType(PQ.QuantityType.Voltage) + " " + Localization.GetString("Range") + " " +
                       phase;
            }
            return "Unknown";
        }
    }
}
