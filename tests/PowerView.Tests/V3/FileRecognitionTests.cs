using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;
using Xunit;

namespace PowerView.Tests.V3
{
    /// <summary>
    /// Recognition of the instrument's record files by name (R####TYPE-date...REC, a converted
    /// .BMP snapshot, a bare TYPE.REC).
    /// </summary>
    public class FileRecognitionTests
    {
        [Fact]
        public void EachRecordFileIsRecognisedByItsOwnType()
        {
            Assert.True(new GeneralRecordFileNameSpecification().IsSatisfiedBy("R0010GEN_2014-3-31-AAA0FW.REC"));
            Assert.True(new GeneralRecordFileNameSpecification().IsSatisfiedBy("r0010gen.rec"));
            Assert.True(new EventsFileNameSpecification().IsSatisfiedBy("R0003EVT_2024-3-5-AAA0FW.REC"));
            Assert.True(new AlarmsFileNameSpecification().IsSatisfiedBy("R0004ALM_2024-3-5-AAA0FW.REC"));
            Assert.True(new SnapshotRecordFileNameSpecification().IsSatisfiedBy("R0005SNP_2024-3-5-AAA0FW.REC"));
            Assert.True(new SnapshotBmpRecordFileNameSpecification().IsSatisfiedBy("R0005SNP_2024-3-5-AAA0FW.BMP"));

            Assert.False(new EventsFileNameSpecification().IsSatisfiedBy("R0010GEN_2014-3-31-AAA0FW.REC"));
            Assert.False(new GeneralRecordFileNameSpecification().IsSatisfiedBy("R0003EVT_2024-3-5-AAA0FW.REC"));
            Assert.False(new SnapshotRecordFileNameSpecification().IsSatisfiedBy("R0005SNP_2024-3-5-AAA0FW.BMP"));
        }
    }
}
