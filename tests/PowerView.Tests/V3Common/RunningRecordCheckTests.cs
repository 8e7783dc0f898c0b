using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.ChainOfResponsibility;
using Xunit;

namespace PowerView.Tests.V3Common
{
    /// <summary>
    /// The running-record check the main window's download picks by instrument and firmware:
    /// older firmware knows only the record named REC; newer firmware also needs a running session.
    /// </summary>
    public class RunningRecordCheckTests
    {
        [Fact]
        public void CheckerFollowsInstrumentAndFirmware()
        {
            const string session = "__A1b2C3__";
            var provider = new RunningRecordCheckerProvider();

            var legacy = provider.Get(new FileVersion(1, 10));
            Assert.True(legacy.IsRecordRunning("REC", "anything"));
            Assert.False(legacy.IsSessionRunning(session));

            var current = provider.Get(new FileVersion(1, 11));
            Assert.True(current.IsRecordRunning("REC", session));
            Assert.False(current.IsRecordRunning("REC", "session"));

            // Instrument 5 uses the current checker whatever its firmware; an unknown instrument the legacy one.
            Assert.True(provider.Get(new FileVersion(5, 0)).IsSessionRunning(session));
            Assert.False(provider.Get(new FileVersion(7, 20)).IsSessionRunning(session));
        }
    }
}
