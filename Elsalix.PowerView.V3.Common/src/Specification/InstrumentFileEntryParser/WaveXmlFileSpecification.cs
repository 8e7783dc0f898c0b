/*
 * Accepts an entry when FileFormat("WAV", "XML").FileExists returns true for it. Parsing yields a
 * waveform FileEntry that carries only the name, so size and times keep their defaults.
 */
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
  public class WaveXmlFileSpecification : FileEntryParserBase
  {
    protected override FileEntry SafeParse(string entry) =>
      new FileEntry { FileName = entry, RecordType = RecordType.WaveForm };

    protected override bool IsSatisfiedBy(string fileName)
    {
      IFileProperties fileProperties = new FileFormat("WAV", "XML");

      return fileProperties.FileExists(fileName);
    }
  }
}
