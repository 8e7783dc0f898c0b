/*
 * Formats a voltage or phase connection-check value as phase label, color marker and symbol,
 * mapping state 0 to red and false, 1 to green and true, and 2 to yellow and true.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.RecordInfo.ConnectionCheck
{
    internal class ConnectionCheckVoltagePhase : IConnectionCheck
    {
        public string GetConnectionCheckString(PhaseType pType, int phase, int state)
        {
            string color;
            string symbol;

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
                        color = "[green]";
                        symbol = Localization.GetString("TrueSymbol");
                        break;
                    }
                case 2:
                    {
                        color = "[yellow]";
                        symbol = Localization.GetString("TrueSymbol");
                        break;
                    }
                // Unlike the other formatters, any state outside 0 to 2 throws
                // NotImplementedException instead of falling back to a default.
                default:
                    throw new NotImplementedException();
            }

            return Localization.GetPhase(pType, phase) + " ;" + color + symbol + ";";
        }
    }
}
