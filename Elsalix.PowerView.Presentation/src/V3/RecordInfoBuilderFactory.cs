/*
 * Picks the record information builder from the record's instrument family: PowerMaster gets
 * PowerMasterRecordInfoBuilder and every other family gets PowerPQRecordInfoBuilder.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.V3
{
    public class RecordInfoBuilderFactory
    {
        /// <summary>
        /// Creates an instance of <see cref="IRecordInfoBuilder"/>.
        /// </summary>
        public IRecordInfoBuilder Create(PQDataSingleRecord rec)
        {
            IRecordInfoBuilder builder;
            // The family is read from the instrument actually used for the record.
            var fam = rec.PQRecordProperties.ActualInstrumentUsed.Family;
            if (fam == Family.PowerMaster)
            {
                builder = new PowerMasterRecordInfoBuilder(rec);
            }
            else
            {
                builder = new PowerPQRecordInfoBuilder(rec);
            }
            return builder;
        }
    }
}
