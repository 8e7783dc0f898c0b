/*
 * Formats the overall connection-check result as ";color symbol;" with no phase label. The state
 * sets the symbol, and for state 1 the optional current-color value supplied by
 * ConnectionCheckWrapper refines the color.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.RecordInfo.ConnectionCheck
{
    internal class ConnectionCheckResultColored : IConnectionCheck
    {
        /// <summary>
        /// May be null when the record has no current-color entry, since the wrapper looks it up
        /// with FirstOrDefault.
        /// </summary>
        private readonly ConnectionCheckValue _connectionCheckColor;

        public ConnectionCheckResultColored(ConnectionCheckValue connectionCheckColor)
        {
            this._connectionCheckColor = connectionCheckColor;
        }

        public string GetConnectionCheckString(PhaseType pType, int phase, int state)
        {
            string color = "";
            string symbol = "";
            // A state outside 0 to 2 leaves both parts empty, giving ";;".
            switch (state)
            {
                case 0:
                    {
                        color = "[red]";
                        symbol = Localization.GetString("FalseSymbol");
                        break;
                    }
                case 1:
                    {
                        // With no color entry the color is green; with one, 1 gives green, 2 gives
                        // yellow, and any other value leaves the marker empty, e.g. color 0 with
                        // state 1 yields ";<true symbol>;".
                        if (_connectionCheckColor == null)
                        {
                            color = "[green]";
                        } 
                        else
                        {
                            switch (_connectionCheckColor.Value)
                            {
                                case 1:
                                    {
                                        color = "[green]";
                                        break;
                                    }
                                case 2:
                                    {
                                        color = "[yellow]";
                                        break;
                                    }
                                default:
                                    {
                                        break;
                                    }
                            }
                        }
                        symbol = Localization.GetString("TrueSymbol");
                        break;
                    }
                case 2:
                    {
                        color = "[yellow]";
                        symbol = Localization.GetString("TrueSymbol");
                        break;
                    }
            }
            return ";" + color + symbol + ";";
        }
    }
}
