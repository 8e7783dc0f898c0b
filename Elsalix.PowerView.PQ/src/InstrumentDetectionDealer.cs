/*
 * Turns a dealer suffix string into a Dealer value by looking it up in a fixed table.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ
{
    public class InstrumentDetectionDealer : IDealer
    {
        /// <summary>
        /// Keys match whole and case-sensitively, so -ID2 has its own entry and is never reached
        /// through -ID.
        /// </summary>
        private readonly Dictionary<string, Dealer> _dealers = new Dictionary<string, Dealer>
        {
            {"-E",Dealer.Eu},
            {"-ESP",Dealer.Esp},
            {"-UK",Dealer.Lorlaza },
            {"-AUS",Dealer.Aus},
            {"-OST",Dealer.Austria},
            {"-CH",Dealer.Switzerland},
            {"-IT",Dealer.Zendatra},
            {"-SEF",Dealer.Rensaren},
            {"-TB",Dealer.PelsaRix},
            {"-ID", Dealer.Valvatec},
            {"-KO", Dealer.Korea },
            {"-ID2", Dealer.Valvatec2},
            {"-ID3", Dealer.Valvatec3},
            {"-OS", Dealer.Evmeno},
            {"-KO2", Dealer.Korea2},
            {"-OS2", Dealer.Evmeno2},
            {"-UN", Dealer.Valrinix},
            {"-JE", Dealer.Brisatec}
        };

        public Dealer GetDealer(string str)
        {
            // An unknown key leaves retVal at default(Dealer), the enum's zero value; a null key
            // makes the Dictionary throw ArgumentNullException.
            _dealers.TryGetValue(str, out var retVal);
            return retVal;
        }
    }
}
