/*
 * Builds a map from ISO currency codes to display symbols once, at type initialization, from the
 * RegionInfo of each non-neutral culture. Lookups and symbol listings are answered from that map.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Elsalix.PowerView.Common
{
    public static class CurrencyTools
    {
        public static IDictionary<string, string> Map { get; private set; }

        public static IEnumerable<string> ListOfSymbols => Map.Values.Distinct();

        static CurrencyTools()
        {
            Map = CultureInfo.GetCultures(CultureTypes.AllCultures).
                Where(c => !c.IsNeutralCulture && c.LCID != 0x7F).
                Select((Func<CultureInfo, RegionInfo>)(culture =>
                {
                    try
                    {
                        // Cultures whose RegionInfo constructor throws become null and are dropped
                        // by the next filter.
                        return new RegionInfo(culture.LCID);
                    }
                    catch
                    {
                        return null;
                    }
                })).
                Where(ri => ri != null).
                GroupBy(ri => ri.ISOCurrencySymbol).
                ToDictionary(x => x.Key, x => x.First().CurrencySymbol);
        }

        public static bool TryGetCurrencySymbol(string isoCurrencySymbol, out string symbol)
        {
            return Map.TryGetValue(isoCurrencySymbol, out symbol);
        }
    }
}
