using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Xunit;

namespace PowerView.Tests.Controls
{
    /// <summary>
    /// The download panel driven through a record download's states, as the instrument windows
    /// drive it.
    /// </summary>
    public class DownloadProgressBarTests
    {
        [Fact]
        public void PanelGoesFromWaitingThroughProgressToDone()
        {
            using var bar = new DownloadProgressBar(ProgressBarType.WaitingForDownload, "1. Record", 100);
            Assert.Equal(DownloadProgressBar.PanelMode.DownloadPending, bar.Mode);

            bar.ShowProgressBar(ProgressBarType.RetrievingRecord, "1. Record", 1000);
            Assert.Equal(DownloadProgressBar.PanelMode.RecordDownloading, bar.Mode);
            Assert.Equal(Localization.GetString("RetrievingDataSize"), bar.labelFirst.Text);

            bar.UpdateProgress(new ProgressData(0f, 1000, 250));
            Assert.NotEqual(Localization.GetString("RetrievingDataSize"), bar.labelFirst.Text);

            bar.UpdateProgressBarType(ProgressBarType.Completed);
            Assert.Equal(Color.LightGreen, bar.BackColor);
        }

        [Fact]
        public void RecordPanelMadeWithoutARendererStillTakesTheDownload()
        {
            using var bar = new DownloadProgressBar(new IntermediateData(), "3", new List<ISiteNodeInfo>());
            bar.UpdateProgressBarType(ProgressBarType.WaitingForDownload);
            Assert.Equal(DownloadProgressBar.PanelMode.DownloadPending, bar.Mode);
        }

        [Fact]
        public void FailedRecordAndErrorsTurnThePanelToTheErrorColours()
        {
            using var bar = new DownloadProgressBar(ProgressBarType.RetrievingRecord, "2. Record", 100);
            bar.UpdateProgressBarType(ProgressBarType.FailedToGetRecord);
            Assert.Equal(DownloadProgressBar.PanelMode.ErrorInfo, bar.Mode);
            Assert.Equal(Color.Salmon, bar.BackColor);

            using var other = new DownloadProgressBar();
            other.ShowError("Timeout", "No answer", "Check the cable", "");
            Assert.Equal("Timeout.", other.labelFriendlyName.Text);
            Assert.Equal(DownloadProgressBar.PanelMode.ErrorInfo, other.Mode);
        }

        [Fact]
        public void TheHeadingShownAfterTheProgressSpansTheStretchedPanel()
        {
            using var form = new Form { Width = 800 };
            using var bar = new DownloadProgressBar(ProgressBarType.DetectingInstrument, "Detecting", 0);
            form.Controls.Add(bar);
            form.Show();
            Application.DoEvents();

            bar.SetProgressDataVisibility(false);
            Application.DoEvents();
            Assert.Equal(bar.Width - 10, bar.labelFriendlyName.Right);

            form.Width = 1100;
            bar.PerformLayout(); // the panel stretches to its parent on its own layout
            Application.DoEvents();
            Assert.True(bar.Width > 1000);
            Assert.Equal(bar.Width - 10, bar.labelFriendlyName.Right);
        }
    }
}
