/*
 * Treats every channel of the record's PQRecord as applicable and returns that channel collection
 * without filtering.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.Custom
{
    public class CustomAplicableChannels : IApplicableChannels
    {
        public IEnumerable<PQChannel> GetApplicableChannels(PQDataSingleRecord rec)
        {
            
            return rec.PQRecord.PQChannels;
        }
    }
}
