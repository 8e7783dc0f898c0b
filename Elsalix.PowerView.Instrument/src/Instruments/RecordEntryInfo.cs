using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument.Instruments
{
	/// <summary>
	/// Describes one recorded file entry on the instrument, optionally tied to a site.
	/// </summary>
	public class RecordEntryInfo : IRecordEntryInfo
	{
		private readonly string _fileName;

		private readonly long _fileSize;

		public int RecordEntryNumber { get; }

		public string SiteName { get; private set; }

		public PQType SiteType { get; }

		public string FileName => _fileName;

		public long FileSize => _fileSize;

		public int FirstRecord { get; private set; }

		public int LastRecord { get; private set; }

		/// <summary>
		/// Builds a file entry without a site: SiteName null, SiteType Default.
		/// </summary>
		public RecordEntryInfo(int entryNumber, string fileName, long fileSize, int firstRecord, int lastRecord)
			: this(entryNumber, fileName, fileSize, null, PQType.Undefined, firstRecord, lastRecord)
		{
		}

		/// <summary>
		/// Entry known only by number; FileName stays null and sizes and record bounds stay 0.
		/// </summary>
		public RecordEntryInfo(int entryNumber, string destination = null, PQType destinationType = PQType.Undefined)
		{
			RecordEntryNumber = entryNumber;
			SiteName = destination;
			SiteType = destinationType;
		}

		public RecordEntryInfo(int entryNumber, string fileName, long fileSize, string destination, PQType destinationType, int firstRecord, int lastRecord)
			: this(entryNumber, destination, destinationType)
		{
			_fileName = fileName;
			_fileSize = fileSize;
			FirstRecord = firstRecord;
			LastRecord = lastRecord;
		}

		/// <summary>
		/// Materialised with ToList so the entries are built once, not on each enumeration; a null
		/// input throws.
		/// </summary>
		/// <summary>
		/// A record entry of a PQ instrument is one file: its own name, when it has one.
		/// </summary>
		public IEnumerable<string> GetAllPossibleFileEntryNames()
		{
			if (_fileName != null)
				yield return _fileName;
		}

		public static IEnumerable<IRecordEntryInfo> GetListOfEntryInfos(IEnumerable<int> recordEntryNumbers)
		{
			return (from i in recordEntryNumbers
				select new RecordEntryInfo(i)).Cast<IRecordEntryInfo>().ToList();
		}
	}
}
