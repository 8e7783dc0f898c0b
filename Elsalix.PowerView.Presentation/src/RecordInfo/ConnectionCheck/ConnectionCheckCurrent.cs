/*
 * Formats one current connection-check value as a phase label, a color marker and a pass or fail
 * symbol.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.RecordInfo.ConnectionCheck
{
    internal class ConnectionCheckCurrent : IConnectionCheck
    {
        public string GetConnectionCheckString(PhaseType pType, int phase, int state)
        {
            var color = "[green]";
            var symbol = Localization.GetString("TrueSymbol");

            // State 0 gives red and the false symbol, 1 green and true, 2 yellow and true, and any
            // other value keeps the green and true defaults; for example, state 2 yields "<phase>
            // ;[yellow]<true symbol>;".
            switch (state)
            {
                case 0:
                    color = "[red]";
                    symbol = Localization.GetString("FalseSymbol");
                    break;
                case 1:
                    color = "[green]";
                    symbol = Localization.GetString("TrueSymbol");
                    break;
                case 2:
                    color = "[yellow]";
                    symbol = Localization.GetString("TrueSymbol");
                    break;
            }
            
            return Localization.GetPhase(pType, phase) + " ;" + color + symbol + ";";
        }
    }
}
