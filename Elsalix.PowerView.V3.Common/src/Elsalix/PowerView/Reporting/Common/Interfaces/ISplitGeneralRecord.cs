/*
 * Works on one PQDataSingleRecord by time. GetRecordsSplit returns several records for a span,
 * while the GetRecord overloads return one record for an aggregation span, one of them limited to
 * a TimeRange.
 */
using System;
using System.Collections.Generic;
using Itenso.TimePeriod;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    public interface ISplitGeneralRecord
    {
        IEnumerable<PQDataSingleRecord> GetRecordsSplit(
            PQDataSingleRecord rec,
            TimeSpan recordSpan);
        PQDataSingleRecord GetRecord(
            PQDataSingleRecord record,
            TimeSpan aggregationSpan);
        PQDataSingleRecord GetRecord(
            PQDataSingleRecord record,
            TimeSpan aggregationSpan,
            TimeRange timeRange);
    }
}
