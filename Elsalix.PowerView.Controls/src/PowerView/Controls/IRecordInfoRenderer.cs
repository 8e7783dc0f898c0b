using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// Fills a download panel with the details of one record of the instrument's memory.
    /// </summary>
    public interface IRecordInfoRenderer
    {
        void Render(DownloadProgressBar downloadProgressBar, IntermediateData pqIntermediateData, string displayedEntryNumber);
    }
}
