/*
 * Adds no behaviour of its own; it only forwards record settings and lookup tables to the base
 * channel definition parser.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    class PQ100ChannelDefinitionParser : BaseChannelDefinitionParser
    {
        public PQ100ChannelDefinitionParser(PQRecordSetting recordSettings, IQuantityLookupTables lookupTables) 
            : base(recordSettings, lookupTables)
        {

        }
    }
}
