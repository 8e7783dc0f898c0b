/*
 * Formats a power connection-check value as phase label, color marker and symbol: state 0 gives
 * red and false, 2 gives yellow and true, any other state gives green and true, e.g. "<phase>
 * ;[green]<true symbol>;" for state 1.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.RecordInfo.ConnectionCheck
{
    internal class ConnectionCheckPower : IConnectionCheck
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
            else if (state == 2)
            {
                color = "[yellow]";
                symbol = Localization.GetString("TrueSymbol");
            }

            return Localization.GetPhase(pType, phase) + " ;" + color + symbol + ";";
        }
    }
}
