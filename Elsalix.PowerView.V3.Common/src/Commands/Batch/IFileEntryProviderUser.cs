/*
 * Declares one success callback for each downloaded file kind, and each callback receives the path
 * of the binary file. Finish and ForceFinish close the sequence; ForceFinish takes an untyped
 * object argument.
 */
namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
	public interface IFileEntryProviderUser
	{
		void DownloadRecordSuccess(string binaryPath);
        void DownloadAlarmsSuccess(string binaryPath);
        void DownloadEventsSuccess(string binaryPath);
        void DownloadParSuccess(string binaryPath);
        void DownloadSelSuccess(string binaryPath);
        void DownloadInrSuccess(string binaryPath);
        void DownloadSignallingEventsSuccess(string binaryPath);
        void DownloadRvcSuccess(string binaryPath);
        void DownloadInterharmonicsSuccess(string binaryPath);
        void DownloadHarmonicsSuccess(string binaryPath);
        void DownloadAvgSuccess(string binaryPath);
        void DownloadTrlSuccess(string binaryPath);
        void DownloadInrushGeneralListSuccess(string binaryPath);
        void Finish();
        void ForceFinish(object obj);
    }
}
