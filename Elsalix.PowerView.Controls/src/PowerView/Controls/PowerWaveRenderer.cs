/*
 * Fills a DownloadProgressBar panel with the details of one transient record chosen by the factory
 * for the ST10ms subtype. It switches the panel to record-info mode, hides the download progress
 * and lists the destination sites. It then copies name, size and entry number into the panel and
 * builds the title and the start, stop, file-name and file-size labels. All changes run between
 * SuspendLayout and ResumeLayout, so the panel lays out once.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Controls
{
    public class PowerWaveRenderer : IRecordInfoRenderer
    {
        public void Render(DownloadProgressBar downloadProgressBar, IntermediateData pqIntermediateData, string displayedEntryNumber)
        {
            downloadProgressBar.SuspendLayout();
            downloadProgressBar.Mode = DownloadProgressBar.PanelMode.RecordInfo;
            downloadProgressBar.SetProgressDataVisibility(false);
            downloadProgressBar.chkDownload.Visible = false;
            // The items are cleared on every call, so rendering another record does not append
            // duplicate site names.
            downloadProgressBar.cmbSite.Items.Clear();

            if(downloadProgressBar.ListOfSites != null)
            {
                // SelectedIndex 0 is only valid once at least one item has been added, because it
                // would throw on an empty combo box; with no sites, the combo box is not made
                // visible here.
                if (downloadProgressBar.ListOfSites.Count > 0)
                {
                    foreach (ISiteNodeInfo siteInfo in downloadProgressBar.ListOfSites)
                    {
                        downloadProgressBar.cmbSite.Items.Add(siteInfo.FullName);
                    }
                    downloadProgressBar.cmbSite.SelectedIndex = 0;
                    downloadProgressBar.cmbSite.Visible = true;
                }
            }
            
            downloadProgressBar.lblDestinationSite.Visible = true;

            // for file size will display 
            downloadProgressBar.FileName = pqIntermediateData.Name;
            // These values are stored on the panel before the labels are built, because the
            // file-name and file-size labels read them back from the panel.
            downloadProgressBar.FileSize = pqIntermediateData.FileSize;
            downloadProgressBar.EntryNumber = pqIntermediateData.EntryNumber;
            downloadProgressBar.displayedEntryNumber = displayedEntryNumber;

            downloadProgressBar.Title = downloadProgressBar.DisplayedEntryNumber + ". " + Localization.GetRecordDetails(pqIntermediateData.Properties, false);
            downloadProgressBar.BackColor = System.Drawing.Color.White;

            // A displayed entry number that starts with "-", such as "-7", colors the title dark
            // red; otherwise the panel's normal title color is used.
            if (displayedEntryNumber.StartsWith("-"))
                downloadProgressBar.labelFriendlyName.ForeColor = System.Drawing.Color.DarkRed;
            else
                downloadProgressBar.labelFriendlyName.ForeColor = DownloadProgressBar.TextTitleNormalColor;

            downloadProgressBar.labelFriendlyName.Text = downloadProgressBar.Title;
            
            // When the Normal bit is absent from the StopCause flags, the description label turns
            // dark red.
            if ((pqIntermediateData.Properties.StopCause & RecordStopCause.Normal) == 0)
            {
                downloadProgressBar.labelDescription.ForeColor = System.Drawing.Color.DarkRed;
            }
            
            downloadProgressBar.labelInstrumentName.Text = Localization.GetString("InfoItemRecPropStartTime") + ": " + Localization.GetLongDateTimeWithMs(pqIntermediateData.Properties.ActualStartTime);
            downloadProgressBar.labelHwVer.Text = Localization.GetString("InfoItemRecPropStopTime") + ": " + Localization.GetLongDateTimeWithMs(pqIntermediateData.Properties.ActualStopTime);
            downloadProgressBar.labelModel.Text = Localization.GetString("InfoItemRecPropSDFileName") + ": " + downloadProgressBar.FileName;
            // The size is shown in megabytes as converted by BtMb, followed by " MB".
            downloadProgressBar.lblFileSize.Text = Localization.GetString("InfoItemRecPropFileSize") + ": " + BtMb.ConvertBytesToMegabytes(downloadProgressBar.FileSize) + " MB";
            downloadProgressBar.pictureBox.BackgroundImage = Resources.DownloadFolderWave;


            downloadProgressBar.pictureBox.Image = Localization.GetSmallRecordTypeIcon(pqIntermediateData.Properties);
            downloadProgressBar.UpdateProgressBarType(ProgressBarType.RecordInfo);
            // Clearing ActiveControl leaves no child control focused once rendering is done.
            downloadProgressBar.ActiveControl = null;
            downloadProgressBar.ResumeLayout();
        }
    }
}
