/*
 * Shows a record whose properties are not parsed yet in a DownloadProgressBar panel. The panel is
 * switched to record-info mode, its site list is refilled, and its labels are set from the
 * record's name, size and entry number. Render does this in one pass between SuspendLayout and
 * ResumeLayout, so the panel lays itself out once, at the end.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// Renderer for MI2399 records stored as XML files. Their record properties are known only
    /// after the file is read, so the panel shows the file name and size.
    /// </summary>
    public class XmlFileRenderer : IRecordInfoRenderer
    {
        public void Render(DownloadProgressBar downloadProgressBar, IntermediateData pqIntermediateData, string displayedEntryNumber)
        {
            downloadProgressBar.SuspendLayout();
            downloadProgressBar.Mode = DownloadProgressBar.PanelMode.RecordInfo;
            downloadProgressBar.SetProgressDataVisibility(false);
            downloadProgressBar.chkDownload.Visible = false;
            // The site list is rebuilt on every call, so no sites from an earlier render remain.
            downloadProgressBar.cmbSite.Items.Clear();

            if (downloadProgressBar.ListOfSites != null && downloadProgressBar.ListOfSites.Count > 0)
            {
                foreach (ISiteNodeInfo siteInfo in downloadProgressBar.ListOfSites)
                {
                    downloadProgressBar.cmbSite.Items.Add(siteInfo.FullName);
                }
                // When the panel has sites, the first one is preselected. With none, the combo
                // stays empty and keeps whatever visibility it had before.
                downloadProgressBar.cmbSite.SelectedIndex = 0;
                downloadProgressBar.cmbSite.Visible = true;
            }

            downloadProgressBar.lblDestinationSite.Visible = true;

            downloadProgressBar.FileName = pqIntermediateData.Name;
            downloadProgressBar.FileSize = pqIntermediateData.FileSize;
            downloadProgressBar.EntryNumber = pqIntermediateData.EntryNumber;
            // The field is set before Title is built below, because Title reads it back through
            // DisplayedEntryNumber.
            downloadProgressBar.displayedEntryNumber = displayedEntryNumber;

            downloadProgressBar.Title = downloadProgressBar.DisplayedEntryNumber + ". " + downloadProgressBar.FileName;
            downloadProgressBar.BackColor = System.Drawing.Color.White;
            // A displayed entry number that begins with "-" gets a dark red title; all others get
            // the normal title colour.
            downloadProgressBar.labelFriendlyName.ForeColor = displayedEntryNumber.StartsWith("-")
                ? System.Drawing.Color.DarkRed
                : DownloadProgressBar.TextTitleNormalColor;
            downloadProgressBar.labelFriendlyName.Text = downloadProgressBar.Title;

            // Instrument name and hardware version are blanked. The model label is reused for the
            // file name, and the size label shows the byte count converted by
            // BtMb.ConvertBytesToMegabytes.
            downloadProgressBar.labelInstrumentName.Text = string.Empty;
            downloadProgressBar.labelHwVer.Text = string.Empty;
            downloadProgressBar.labelModel.Text = Localization.GetString("InfoItemRecPropSDFileName") + ": " + downloadProgressBar.FileName;
            downloadProgressBar.lblFileSize.Text = Localization.GetString("InfoItemRecPropFileSize") + ": " + BtMb.ConvertBytesToMegabytes(downloadProgressBar.FileSize) + " MB";
            downloadProgressBar.pictureBox.BackgroundImage = Resources.DownloadFolderWave;
            downloadProgressBar.pictureBox.Image = null;
            downloadProgressBar.UpdateProgressBarType(ProgressBarType.RecordInfo);
            // Clearing ActiveControl leaves no child control of the panel focused.
            downloadProgressBar.ActiveControl = null;
            downloadProgressBar.ResumeLayout();
        }
    }
}
