namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
  /// <summary>
  /// Matches file names of the "TRA" file type.
  /// </summary>
  public class TransientRecordFileNameSpecification : FileNameSpecification
  {
    public override string FileType => "TRA";
  }
}
