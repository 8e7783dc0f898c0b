/*
 * Hands out sequential report IDs by appending a running counter to a fixed prefix.
 */
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting.GOST
{
    /// <summary>
    /// Specialized ID-s for the GOST reports.
    /// </summary>
    internal class GostReportEnumerator : IReportEnumerator
    {
        private readonly string _id;
        private int _current = 0;

        public GostReportEnumerator(string id)
        {
            _id = id;
        }

        public string GetReportId()
        {
            string reportId = _id;
            // The counter is incremented before use, so numbering starts at 1. A prefix "X" yields
            // "X - 1", then "X - 2"; an empty prefix yields "1", then "2".
            _current++;
            if (!reportId.IsNullOrEmpty()) reportId += " - ";
            return reportId + _current;
        }
    }
}
