/*
 * Supplies "WAV" as the file type for the base name check on waveform entries.
 */
namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
  public class WaveFormRecordFileNameSpecification : FileNameSpecification
  {
    public override string FileType => "WAV";
  }
}
