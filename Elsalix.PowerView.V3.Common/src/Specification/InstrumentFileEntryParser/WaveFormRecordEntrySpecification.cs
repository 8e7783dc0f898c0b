/*
 * Recognises and parses waveform record entries. An entry needs at least three fields, a file name
 * that WaveFormRecordFileNameSpecification accepts and an integer size in field two. Field three
 * must equal the waveform record type key. SafeParse builds a FileEntry typed as a waveform, with
 * the size and optional invariant-culture start and stop times. Unparsable or missing times become
 * DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
  public class WaveFormRecordEntrySpecification : FileEntryParserBase
  {
    private readonly ISpecificationParser _parser;

    public WaveFormRecordEntrySpecification(ISpecificationParser parser)
    {
      _parser = parser;
    }

    protected override bool IsSatisfiedBy(string entry)
    {
      if (string.IsNullOrEmpty(entry) || string.IsNullOrWhiteSpace(entry))
        return false;

      IList<string> parseList = _parser.GetParsedList(entry);

      // This is checked before indexing, so fields 0 to 2 exist for the checks below.
      if (parseList.Count < 3)
        return false;

      string fileName = parseList[0];

      if (!new WaveFormRecordFileNameSpecification().IsSatisfiedBy(fileName))
        return false;

      if (!parseList[1].TryParseInt(out int _))
        return false;

      if (!parseList[2].TryParseInt(out int recordTypeValue))
        return false;

      // Example: a third field holding any integer other than RecordType.WaveForm.Key rejects the
      // entry even though it parsed.
      return RecordType.WaveForm.Key == recordTypeValue;
    }

    protected override FileEntry SafeParse(string entry)
    {
      IList<string> parseList = _parser.GetParsedList(entry);

      string fileName = parseList[0];
      // Safe to parse directly only because acceptance has already required an integer second
      // field.
      int fileSize = int.Parse(parseList[1]);

      // Fields four and five are read only when present, since acceptance only guarantees
      // three fields.
      if (parseList.Count < 4 || !DateTime.TryParse(parseList[3], CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime start))
        start = DateTime.MinValue;

      if (parseList.Count < 5 || !DateTime.TryParse(parseList[4], CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime stop))
        stop = DateTime.MinValue;

      return new FileEntry { FileName = fileName, FileSize = fileSize, Start = start, Stop = stop, RecordType = RecordType.WaveForm };
    }
  }
}
