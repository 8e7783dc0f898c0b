/*
 * Recognises and parses transient record entries from an instrument file list. An entry is
 * accepted when it has at least three fields and a file name that
 * TransientRecordFileNameSpecification accepts, and when its second and third fields are integers.
 * SafeParse builds a FileEntry with the transient record type and a size from field two. Optional
 * start and stop times come from fields four and five.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
  public class TransientRecordEntrySpecification : FileEntryParserBase
  {
    private readonly ISpecificationParser _parser;

    public TransientRecordEntrySpecification(ISpecificationParser parser)
    {
      _parser = parser;
    }

    protected override bool IsSatisfiedBy(string entry)
    {
      if (string.IsNullOrEmpty(entry) || string.IsNullOrWhiteSpace(entry))
        return false;

      IList<string> parseList = _parser.GetParsedList(entry);

      // This is checked before any field is indexed, so fields 0 to 2 exist for the checks below.
      if (parseList.Count < 3)
        return false;

      string fileName = parseList[0];

      if (!new TransientRecordFileNameSpecification().IsSatisfiedBy(fileName))
        return false;

      // Unlike the waveform entry, the third field only has to be an integer and is not matched
      // against a record type.
      if (!parseList[2].TryParseInt(out int _))
        return false;

      if (!parseList[1].TryParseInt(out int _))
        return false;

      return true;
    }

    protected override FileEntry SafeParse(string entry)
    {
      IList<string> parseList = _parser.GetParsedList(entry);

      string fileName = parseList[0];
      // Acceptance checks that the second field is an integer before it is parsed here.
      int fileSize = int.Parse(parseList[1]);

      // Start and stop fall back to DateTime.MinValue when unparsable, and dates are read with the
      // invariant culture.
      if (parseList.Count < 4 || !DateTime.TryParse(parseList[3], CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime start))
        start = DateTime.MinValue;

      // Example: an entry with exactly four fields gets a parsed start, while stop stays at
      // DateTime.MinValue.
      if (parseList.Count < 5 || !DateTime.TryParse(parseList[4], CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime stop))
        stop = DateTime.MinValue;

      // The record type is fixed to transients whatever the third field holds.
      return new FileEntry { FileName = fileName, FileSize = fileSize, Start = start, Stop = stop, RecordType = RecordType.Transients };
    }
  }
}
