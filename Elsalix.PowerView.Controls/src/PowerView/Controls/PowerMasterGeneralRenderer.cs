/*
 * Fills a DownloadProgressBar panel with the details of one general record. It switches the panel
 * to record-info mode, hides the download progress and lists the destination sites. File name,
 * size and entry number are copied into the panel first, because the file-name label, the size
 * checks and the title read them back from the panel. Compared with the other renderers here, it
 * flags names containing "REC.REC" for the record details text, offers a time-range selector for
 * large files, and shows a not-applicable stop time when the duration is not positive.
 */
using System;
using System.Drawing;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Controls
{
    public class PowerMasterGeneralRenderer : IRecordInfoRenderer
    {
        public void Render(DownloadProgressBar downloadProgressBar, IntermediateData pqIntermediateData, string displayedEntryNumber)
        {
            bool isRec = false;
            // Layout is suspended while many child controls change; the matching ResumeLayout at
            // the end applies a single layout pass.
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
            downloadProgressBar.FileSize = pqIntermediateData.FileSize;
            downloadProgressBar.EntryNumber = pqIntermediateData.EntryNumber;
            downloadProgressBar.displayedEntryNumber = displayedEntryNumber;

            // This is a case-sensitive substring test: a name such as "A_REC.REC" sets isRec,
            // while "a_rec.rec" does not.
            if (pqIntermediateData.Name.Contains("REC.REC"))
            {
                isRec = true;
            }

            // The title joins the displayed entry number, a period and the localized record
            // details, e.g. "3. " followed by the details; the friendly-name label below reuses
            // it.
            downloadProgressBar.Title = downloadProgressBar.DisplayedEntryNumber + ". " + Localization.GetRecordDetails(pqIntermediateData.Properties, isRec);
            downloadProgressBar.BackColor = Color.White;
            // The range selector is made visible only at 20 MB or more; e.g. a file that converts
            // to 19.9 MB leaves its visibility unchanged, but its values are still initialised
            // below.
            if (BtMb.ConvertBytesToMegabytesFloat(downloadProgressBar.FileSize) >= 20)
            {
                downloadProgressBar.lblSelectRange.Visible = true;
                downloadProgressBar.ucRange1.Visible = true;
              
            }
            // int.Parse throws if the "interval" entry is not an integer string, which ends the
            // render before ResumeLayout is reached.
            downloadProgressBar.ucRange1.InitValues(pqIntermediateData.Properties.ActualStartTime, int.Parse(pqIntermediateData.Properties.AdvancedProperties["interval"]), pqIntermediateData.Properties.ActualStopTime);
            // A displayed entry number that starts with "-", such as "-2", colors the title dark
            // red; otherwise the panel's normal title color is used.
            if (displayedEntryNumber.StartsWith("-"))
                downloadProgressBar.labelFriendlyName.ForeColor = Color.DarkRed;
            else
                downloadProgressBar.labelFriendlyName.ForeColor = DownloadProgressBar.TextTitleNormalColor;

            downloadProgressBar.labelFriendlyName.Text = downloadProgressBar.Title;

            // StopCause is a set of flags; when the Normal bit is absent, the description label
            // turns dark red.
            if ((pqIntermediateData.Properties.StopCause & RecordStopCause.Normal) == 0)
            {
                downloadProgressBar.labelDescription.ForeColor = System.Drawing.Color.DarkRed;
            }

            string time;
            // A zero or negative Duration shows the not-applicable text instead of the stop time;
            // e.g. TimeSpan.Zero yields NotApplicable.
            if (pqIntermediateData.Properties.Duration.CompareTo(TimeSpan.Zero) <= 0)
            {
                time = Localization.NotApplicable;
            }
            else
            {
                time = Localization.GetLongDateTimeWithMs(pqIntermediateData.Properties.ActualStopTime);
            }
            downloadProgressBar.labelInstrumentName.Text = Localization.GetString("InfoItemRecPropStartTime") + ": " + Localization.GetLongDateTimeWithMs(pqIntermediateData.Properties.ActualStartTime);
            downloadProgressBar.labelHwVer.Text = Localization.GetString("InfoItemRecPropStopTime") + ": " + time;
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
