/*
 * Checks how record files are picked out by name and how lines of the instrument's directory
 * listing become file entries. Each name specification is tried on names of its own type and on
 * names of other types. Listings go through the usable-entry filter and then
 * StringEntry2FileEntry, in the same order a real listing does. Listing times are also parsed
 * under a culture with a different calendar, to show they stay Gregorian.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Elsalix.PowerView.V3.Common.ChainOfResponsibility;
using Elsalix.PowerView.V3.Common.Specification;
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
            // A bare lower-case name, with no date or firmware part, is still taken as a general
            // record.
            Assert.True(new GeneralRecordFileNameSpecification().IsSatisfiedBy("r0010gen.rec"));
            Assert.True(new EventsFileNameSpecification().IsSatisfiedBy("R0003EVT_2024-3-5-AAA0FW.REC"));
            Assert.True(new AlarmsFileNameSpecification().IsSatisfiedBy("R0004ALM_2024-3-5-AAA0FW.REC"));
            Assert.True(new SnapshotRecordFileNameSpecification().IsSatisfiedBy("R0005SNP_2024-3-5-AAA0FW.REC"));
            Assert.True(new SnapshotBmpRecordFileNameSpecification().IsSatisfiedBy("R0005SNP_2024-3-5-AAA0FW.BMP"));

            Assert.False(new EventsFileNameSpecification().IsSatisfiedBy("R0010GEN_2014-3-31-AAA0FW.REC"));
            Assert.False(new GeneralRecordFileNameSpecification().IsSatisfiedBy("R0003EVT_2024-3-5-AAA0FW.REC"));
            // The same snapshot name ending in .BMP is claimed only by the BMP specification, so
            // the two specifications never both take one file.
            Assert.False(new SnapshotRecordFileNameSpecification().IsSatisfiedBy("R0005SNP_2024-3-5-AAA0FW.BMP"));
        }

        [Fact]
        public void ListingLinesShortOfFieldsAreLeftOutAndAGeneralRecordWithADashIsListed()
        {
            // A dash in the third field marks a general record with one time only.
            var listing = new[]
            {
                "R0004ALM_2024-3-5-AAA0FW.REC",
                "R0010GEN_2024-3-5-AAA0FW.REC 40 1 '2024-03-05 10:00:00'",
                "R0011GEN_2024-3-5-AAA0FW.REC 40 - '2024-03-05 11:00:00'",
            };

            // The filter runs before Create, as it does on a real listing; the first line holds a
            // name only. The single result expected shows that the GEN line with a count of 1 and
            // one time is left out too, while the dash line with one time is kept.
            var entry = new StringEntry2FileEntry().Create(listing.Where(new UsableFileEntrySpecification().IsSatisfiedBy)).Single();
            Assert.Equal("R0011GEN_2024-3-5-AAA0FW.REC", entry.FileName);
            // With only one time on the line, that time becomes Stop: 11:00.
            Assert.Equal(new DateTime(2024, 3, 5, 11, 0, 0), entry.Stop);
        }

        [Fact]
        public void ListingTimesDoNotDependOnTheMachinesCulture()
        {
            // The thread's culture is saved here and put back in finally, so the change does not
            // outlast this test.
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // The Thai culture counts years in the Buddhist era.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("th-TH");
                var entries = new StringEntry2FileEntry().Create(new[]
                {
                    "R0001INC_2024-3-5-AAA0FW.REC 40 3 '2024-03-05 10:00:00' '2024-03-05 10:30:00'",
                    "R0002WAV_2024-3-5-AAA0FW.REC 40 2 '2024-03-05 10:00:00' '2024-03-05 10:30:00'",
                });
                // Both lines carry two times and give entries, and each Stop is the second time,
                // 10:30, read in the Gregorian calendar whatever the thread's culture.
                Assert.Equal(2, entries.Count);
                Assert.All(entries, e => Assert.Equal(new DateTime(2024, 3, 5, 10, 30, 0), e.Stop));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
