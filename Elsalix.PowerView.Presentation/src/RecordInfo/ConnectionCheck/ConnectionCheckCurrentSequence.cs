/*
 * Formats a current-sequence connection-check value whose color comes from a separate
 * current-color value, not from the state. The state picks the sequence text through SequnceText
 * and, together with the color value, the symbol. The phase label is not used, and the output
 * reads ";( seq );color symbol;".
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.RecordInfo.ConnectionCheck
{
    internal class ConnectionCheckCurrentSequence : IConnectionCheck
    {
        /// <summary>
        /// The current-color entry supplied by ConnectionCheckWrapper; its Value sets the color for
        /// every state.
        /// </summary>
        private readonly ConnectionCheckValue _connectionCheckColor;

        public ConnectionCheckCurrentSequence(ConnectionCheckValue connectionCheckColor)
        {
            this._connectionCheckColor = connectionCheckColor;
        }

        public string GetConnectionCheckString(PhaseType pType, int phase, int state)
        {
            var color = GetColor();
            var symbol = Localization.GetString("TrueSymbol");
            var seqText = new SequnceText(state).GetText();
            // States 0 and 2 show the false symbol, and state 1 follows the color value; for
            // example, state 1 with color 2 gives ";( 1 2 3 );[yellow]<true symbol>;". Any other
            // state keeps the true symbol.
            switch (state)
            {
                case 0:
                    {
                        symbol = Localization.GetString("FalseSymbol");
                        break;
                    }
                case 1:
                    {
                        if (_connectionCheckColor.Value == 0)
                        {
                            symbol = Localization.GetString("FalseSymbol");
                        }
                        else if (_connectionCheckColor.Value == 1 || _connectionCheckColor.Value == 2)
                        {
                            symbol = Localization.GetString("TrueSymbol");
                        }
                        break;
                    }
                case 2:
                    {
                        symbol = Localization.GetString("FalseSymbol");
                        break;
                    }
            }
            return ";( " + seqText + " );" + color + symbol + ";";
        }

        private string GetColor()
        {
            // A color value outside 0 to 2 leaves the marker empty.
            string color = "";
            if (_connectionCheckColor.Value == 0)
            {
                color = "[red]";
            }
            else if (_connectionCheckColor.Value == 1)
            {
                color = "[green]";
            }
            else if (_connectionCheckColor.Value == 2)
            {
                color = "[yellow]";
            }

            return color;
        }
    }
}
