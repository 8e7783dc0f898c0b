/*
 * Recognises and parses directory entries that name a PAR file with a size. IsSatisfiedBy requires
 * a non-blank entry and a first field with an extension that ParFileNameSpecification accepts. It
 * also requires an integer second field. SafeParse then reads the name and the size.
 */
using System.Collections.Generic;
using System.IO;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
  public class ParRecordEntrySpecification : FileEntryParserBase
  {
    private readonly ISpecificationParser _parser;

    public ParRecordEntrySpecification(ISpecificationParser parser)
    {
      _parser = parser;
    }

    protected override FileEntry SafeParse(string entry)
    {
      IList<string> parseList = _parser.GetParsedList(entry);

      string fileName = parseList[0];
      // Acceptance has already checked that the second field is an integer, so this parse does not
      // see malformed text.
      int fileSize = int.Parse(parseList[1]);

      return new FileEntry { FileName = fileName, FileSize = fileSize };
    }

    protected override bool IsSatisfiedBy(string entry)
    {
      if (string.IsNullOrEmpty(entry) || string.IsNullOrWhiteSpace(entry))
        return false;

      IList<string> parseList = _parser.GetParsedList(entry);

      string fileName = parseList[0];

      if (string.IsNullOrEmpty(Path.GetExtension(fileName)))
        return false;

      if (!new ParFileNameSpecification().IsSatisfiedBy(fileName))
        return false;

      // The count check comes first, so with a single field the index on the right is never
      // evaluated.
      if (parseList.Count < 2 || !parseList[1].TryParseInt(out int _))
        return false;

      return true;
    }
  }
}
