using System;
using Elsalix.PowerView.Controls;
using Xunit;

namespace PowerView.Tests.Controls
{
    /// <summary>
    /// The mapping of a chosen download range to 1-based record intervals (download dialog's range
    /// control).
    /// </summary>
    public class ImportRecordIndexBoundsTests
    {
        private static readonly DateTime Start = new DateTime(2024, 1, 1, 10, 0, 0);

        [Fact]
        public void TimesMapToIntervalIndicesAndAreClampedToTheRecord()
        {
            IImportRecordIndexBounds bounds = new ImportRecordIndexBoundsProvider(Start, Start.AddMinutes(10), 60);

            Assert.Equal(1, bounds.StartIndex(Start.AddHours(-1)));
            Assert.Equal(3, bounds.StartIndex(Start.AddSeconds(150)));
            Assert.Equal(3, bounds.EndIndex(Start.AddSeconds(150)));
            Assert.Equal(2, bounds.EndIndex(Start.AddSeconds(120)));
            Assert.Equal(10, bounds.EndIndex(Start.AddHours(1)));
        }
    }
}
