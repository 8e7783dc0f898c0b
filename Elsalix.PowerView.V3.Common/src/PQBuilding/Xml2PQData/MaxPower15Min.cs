/*
 * Returns the largest 15-minute maximum power value from the intermediate XML, or null when none
 * can be taken.
 */
using System;
using System.Linq;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class MaxPower15Min
    {
        private readonly GeneralRecordXmlTextReader _records;

        public MaxPower15Min(string intermediatePath)
        {
            _records = new GeneralRecordXmlTextReader(intermediatePath);
        }

        public double? Get()
        {
            var powerValues = _records.GetMaxPower15Min();

            try
            {
                // If Max throws InvalidOperationException, as it does for an empty sequence of
                // non-nullable numbers, the result becomes null.
                return powerValues.Max();
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
    }
}
