/*
 * Formats a frequency check value with no phase label: state 0 gives ";[red]<false symbol>", any
 * other state gives green and true, with no trailing separator.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.RecordInfo.ConnectionCheck
{
    internal class ConnectionCheckFrequency : IConnectionCheck
    {
        public string GetConnectionCheckString(PhaseType pType, int phase, int state)
        {
            var color = "[green]";
            var symbol = Localization.GetString("TrueSymbol");

            if (state == 0)
            {
                color = "[red]";
                symbol = Localization.GetString("FalseSymbol");
            }

            return ";" + color + symbol;
        }
    }
}
