/*
 * Treats every channel in the record's PQRecord as applicable, with no filtering; a null record
 * raises ArgumentNullException rather than yielding an empty set.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.GOST
{
    public class GostApplicableChannels : IApplicableChannels
    {
        public IEnumerable<PQChannel> GetApplicableChannels(PQDataSingleRecord rec)
        {
            if (rec == null)
            {
                throw new ArgumentNullException();
            }
            return rec.PQRecord.PQChannels;
        }
    }
}
