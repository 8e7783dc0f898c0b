/*
 * Declares one preparation method for each kind of instrument file, and each method takes the
 * FileEntry to download. A caller picks the method that matches the entry's kind, so adding a file
 * kind means adding a method here and in every implementation.
 */
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
	public interface IFileEntryProvider   
	{
		void PrepareForDownloadGeneral(FileEntry fileEntry);
		void PrepareForDownloadAlarms(FileEntry alarmEntry);
	    void PrepareForDownloadEvents(FileEntry eventsEntry);
		void PrepareForDownloadPar(FileEntry parFileEntry);
		void PrepareForDownloadInr(FileEntry inrFileEntry);
        void PrepareForDownloadSel(FileEntry selFileEntry);
        void PrepareForDownloadSignallingEvents(FileEntry signallingEventsEntry);
        void PrepareForDownloadRvc(FileEntry rvcFileEntry);
        void PrepareForDownloadAvg(FileEntry avgEntry);
        void PrepareForDownloadHarmonics(FileEntry harFileEntry);
        void PrepareForDownloadInterharmonics(FileEntry iHarFileEntry);
        void PrepareForDownloadTrl(FileEntry trlFileEntry);
        void PrepareForDownloadInrushList(FileEntry inlFileEntry);
    }
}
