/*
 * Read-only description of one record entry: its number, site name and type, first and last record
 * numbers, and file name and size.
 */
using Elsalix.PowerView.PQ;
using System.Collections.Generic;

namespace Elsalix.PowerView.Instrument
{
    public interface IRecordEntryInfo
    {
        int RecordEntryNumber { get; }


        string SiteName { get; }


        PQType SiteType { get; }


        int FirstRecord { get; }


        int LastRecord { get; }


        string FileName { get; }


        long FileSize { get; }


        /// <summary>
        /// Returns a sequence rather than the single FileName, because an entry can have several
        /// possible file names.
        /// </summary>
        IEnumerable<string> GetAllPossibleFileEntryNames();
    }
}
