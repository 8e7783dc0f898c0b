/*
 * Opens the Korean report window the way ReportFormBuilder builds it, on an STA thread with its
 * own message loop. A WinForms timer polls until the window holds a report or 60 s pass, then
 * records the report and closes the window. The test thread joins and checks the report
 * afterwards. The WinForms collection keeps this test from running in parallel with the other
 * tests in that collection.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Korean.Korean;
using Stimulsoft.Report;
using Xunit;

namespace PowerView.Tests.Reporting
{
    /// <summary>
    /// A report as the data tree's report commands open it: Analyzer's ReportFormBuilder picks the window and generator of
    /// the standard, and the window shows the generated report once it is shown.
    /// </summary>
    [Collection("WinForms")]
    public class ReportWindowTests
    {
        [Fact]
        public void KoreanReportWindowShowsTheReportOfTheRecord()
        {
            var record = KoreanReportTests.Record();
            // Written on the window thread and read only after Join, which makes the write visible
            // to the test thread.
            StiReport shown = null;
            var thread = new Thread(() =>
            {
                var form = (ReportForm)new ReportFormBuilder(new SimpleReportRecordProvider(record),
                    new KoreanReportSettings { TransformerCapacity = 500 }, PQStandard.KOREAN).GetForm();
                // After the deadline the tick closes the form even when no report arrived, so the
                // test fails on NotNull instead of hanging.
                var deadline = DateTime.Now.AddSeconds(60);
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    if (form.Report == null && DateTime.Now < deadline) return;
                    shown = form.Report;
                    timer.Stop();
                    form.Close();
                };
                // Polling starts only once the form is shown, because the window shows the
                // generated report once it is shown.
                form.Shown += (s, e) => timer.Start();
                // The context is set on this thread before Application.Run starts its loop.
                SynchronizationContext.SetSynchronizationContext(new FormThreadContext(form));
                Application.Run(form);
            });
            // WinForms windows need a single-threaded apartment thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // 90 s exceeds the 60 s deadline, so the timer gets the chance to close the form
            // before Join gives up.
            Assert.True(thread.Join(90000), "the report window did not close");

            Assert.NotNull(shown);
            Assert.Contains("Precautionary", shown.Dictionary.Variables["Pt1PhCurrUnbal"].ValueObject.ToString());
            Assert.NotEmpty(shown.RenderedPages);
        }
    }
}
