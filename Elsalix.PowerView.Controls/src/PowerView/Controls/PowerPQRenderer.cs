/*
 * Fills a DownloadProgressBar panel with the details of one record from a non-MI2399 instrument.
 * It switches the panel to record-info mode, hides the download progress and lists the destination
 * sites. Unlike the file-oriented renderers, it writes the localized stop cause into the
 * description label and the channel count into the model label, and it shows neither the file name
 * nor the file size. All changes run between SuspendLayout and ResumeLayout, so the panel lays out
 * once.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Controls
{
    public class PowerPQRenderer : IRecordInfoRenderer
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

            if (downloadProgressBar.ListOfSites != null)
            {
                // SelectedIndex 0 is only valid once at least one item has been added, because it
                // would throw on an empty combo box.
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
            downloadProgressBar.FileSize = pqIntermediateData.FileSize;
            downloadProgressBar.EntryNumber = pqIntermediateData.EntryNumber;
            downloadProgressBar.displayedEntryNumber = displayedEntryNumber;

            // The title is the displayed entry number, a period and the record details, with the
            // details flag always false here.
            downloadProgressBar.Title = downloadProgressBar.DisplayedEntryNumber + ". " + Localization.GetRecordDetails(pqIntermediateData.Properties, false);
            downloadProgressBar.BackColor = System.Drawing.Color.White;
            // A displayed entry number that starts with "-", such as "-5", colors the title dark
            // red; otherwise the panel's normal title color is used.
            if (displayedEntryNumber.StartsWith("-"))
                downloadProgressBar.labelFriendlyName.ForeColor = System.Drawing.Color.DarkRed;
            else
                downloadProgressBar.labelFriendlyName.ForeColor = DownloadProgressBar.TextTitleNormalColor;
            downloadProgressBar.labelFriendlyName.Text = downloadProgressBar.Title;

            // When the Normal bit is missing from the StopCause flags, the description turns dark
            // red; the text set next names the actual stop cause.
            if ((pqIntermediateData.Properties.StopCause & RecordStopCause.Normal) == 0)
            {
                downloadProgressBar.labelDescription.ForeColor = System.Drawing.Color.DarkRed;
            }

            downloadProgressBar.labelDescription.Text = Localization.GetString("RecordPropertiesStopCause") + ": " + Localization.GetRecordStopCause(pqIntermediateData.Properties.StopCause);
            downloadProgressBar.labelInstrumentName.Text = Localization.GetString("InfoItemRecPropStartTime") + ": " + Localization.GetLongDateTimeWithMs(pqIntermediateData.Properties.ActualStartTime);
            downloadProgressBar.labelHwVer.Text = Localization.GetString("InfoItemRecPropStopTime") + ": " + Localization.GetLongDateTimeWithMs(pqIntermediateData.Properties.ActualStopTime);
            // A null channel array shows the no-channels message instead of a count; e.g. an array
            // of 4 definitions shows the count label followed by ": 4".
            if (pqIntermediateData.ChannelDefinitions != null)
            {
                downloadProgressBar.labelModel.Text = Localization.GetString("InfoItemRecPropNumberOfChannels") + ": " + pqIntermediateData.ChannelDefinitions.Length.ToString();
            }
            else
            {
                downloadProgressBar.labelModel.Text = Localization.GetString("NoChannelsInRecord");
            }
            downloadProgressBar.pictureBox.BackgroundImage = Resources.DownloadFolderWave;


            downloadProgressBar.pictureBox.Image = Localization.GetSmallRecordTypeIcon(pqIntermediateData.Properties);
            downloadProgressBar.UpdateProgressBarType(ProgressBarType.RecordInfo);
            // Clearing ActiveControl leaves no child control focused once rendering is done.
            downloadProgressBar.ActiveControl = null;
            downloadProgressBar.ResumeLayout();
        }
    }
}
