/*
 * Serves one record, fixed at construction, as the main record of a report source.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ
{
    public class SimpleReportRecordProvider : IReportRecordProvider
    {
        /// <summary>
        /// Set once in the constructor and handed out unchanged by GetMainRecord; a null passed in
        /// comes back as null.
        /// </summary>
        private readonly PQDataSingleRecord _rec;

        public SimpleReportRecordProvider(PQDataSingleRecord rec)
        {
            _rec = rec;
        }

        public PQDataSingleRecord GetMainRecord()
        {
            return _rec;
        }

        public PQDataSingleRecord GetDependentRecord()
        {
            throw new NotImplementedException();
        }

        public IEnumerable<PQDataSingleRecord> GetRecordsSplit<T>(TimeSpan timeSpan, ISplitRecordSettings<T> splitRecordSettings)
        {
            throw new NotImplementedException();
        }
    }
}
