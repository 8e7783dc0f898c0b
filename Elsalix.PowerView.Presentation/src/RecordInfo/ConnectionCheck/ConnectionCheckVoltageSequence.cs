/*
 * Formats a voltage-sequence connection-check value as ";( seq );color symbol;" without a phase
 * label, taking the color, symbol and sequence text all from the state.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.RecordInfo.ConnectionCheck
{
    internal class ConnectionCheckVoltageSequence : IConnectionCheck
    {
        public string GetConnectionCheckString(PhaseType pType, int phase, int state)
        {
            var color = "[green]";
            var symbol = Localization.GetString("TrueSymbol");
            var seqText = "";

            // State 0 shows "-" in red with the false symbol, 1 shows "1 2 3" in green with true,
            // and 2 shows "3 2 1" in yellow with false. Any other state keeps green and true with
            // an empty sequence, giving ";(  );[green]<true symbol>;".
            switch (state)
            {
                case 0:
                    {
                        color = "[red]";
                        symbol = Localization.GetString("FalseSymbol");
                        seqText = "-";
                        break;
                    }
                case 1:
                    {
                        color = "[green]";
                        symbol = Localization.GetString("TrueSymbol");
                        seqText = "1 2 3";
                        break;
                    }
                case 2:
                    {
                        color = "[yellow]";
                        symbol = Localization.GetString("FalseSymbol");
                        seqText = "3 2 1";
                        break;
                    }
            }

            return ";( " + seqText + " );" + color + symbol + ";";
        }
    }
}
