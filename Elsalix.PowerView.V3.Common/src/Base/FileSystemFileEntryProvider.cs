/*
 * Reports downloads as finished for records that already sit in a local folder. Each
 * PrepareForDownload method at once reports success for its file kind to the registered user,
 * passing the folder joined with the entry's file name. No bytes are copied or checked, so the
 * user receives a path it can open directly. SetFileEntryProvider must run before any
 * PrepareForDownload call, or the null field causes a NullReferenceException.
 */
using System.IO;
using Elsalix.PowerView.V3.Common.Commands.Batch;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Base
{
	public class FileSystemFileEntryProvider : IFileEntryProvider
	{
		private readonly string _directory;
		/// <summary>
		/// Receives every success notification; stays null until SetFileEntryProvider is called.
		/// </summary>
		private IFileEntryProviderUser _fileEntryProvider;

		public FileSystemFileEntryProvider(string directory)
		{
			_directory = directory;
		}

		public void PrepareForDownloadGeneral(FileEntry fileEntry)
		{
			// Path.Combine joins folder and name, e.g. folder records and name a.bin give
			// records\a.bin on Windows; a rooted file name replaces the folder.
			_fileEntryProvider.DownloadRecordSuccess(Path.Combine(_directory, fileEntry.FileName));
		}
		
		public void PrepareForDownloadAlarms(FileEntry alarmEntry)
		{
			_fileEntryProvider.DownloadAlarmsSuccess(Path.Combine(_directory, alarmEntry.FileName));
		}
		
		public void PrepareForDownloadEvents(FileEntry eventsEntry)
		{
			_fileEntryProvider.DownloadEventsSuccess(Path.Combine(_directory, eventsEntry.FileName));
		}
		
		public void PrepareForDownloadSignallingEvents(FileEntry eventsSignallingEntry)
		{
			_fileEntryProvider.DownloadSignallingEventsSuccess(Path.Combine(_directory, eventsSignallingEntry.FileName));
		}
		
		public void PrepareForDownloadRvc(FileEntry rvcFileEntry)
		{
			_fileEntryProvider.DownloadRvcSuccess(Path.Combine(_directory, rvcFileEntry.FileName));
		}
		
		public void PrepareForDownloadAvg(FileEntry avgEntry)
		{
			_fileEntryProvider.DownloadAvgSuccess(Path.Combine(_directory, avgEntry.FileName));
		}

		
		public void PrepareForDownloadPar(FileEntry parFileEntry)
		{
			_fileEntryProvider.DownloadParSuccess(Path.Combine(_directory, parFileEntry.FileName));
		}
		
		public void PrepareForDownloadInr(FileEntry inrFileEntry)
		{
			_fileEntryProvider.DownloadInrSuccess(Path.Combine(_directory, inrFileEntry.FileName));
		}
		
		public void PrepareForDownloadSel(FileEntry selFileEntry)
		{
			_fileEntryProvider.DownloadSelSuccess(Path.Combine(_directory, selFileEntry.FileName));
		}
		
		public void PrepareForDownloadHarmonics(FileEntry harEntry)
		{
			_fileEntryProvider.DownloadHarmonicsSuccess(Path.Combine(_directory, harEntry.FileName));
		}
		
		public void PrepareForDownloadInterharmonics(FileEntry iHarEntry)
		{
			_fileEntryProvider.DownloadInterharmonicsSuccess(Path.Combine(_directory, iHarEntry.FileName));
		}

		public void PrepareForDownloadTrl(FileEntry trlFileEntry)
        {
            _fileEntryProvider.DownloadTrlSuccess(Path.Combine(_directory, trlFileEntry.FileName));
        }

        /// <summary>
        /// The inl entry is reported through the inrush general list callback, not the inrush one
        /// used for inr files.
        /// </summary>
        public void PrepareForDownloadInrushList(FileEntry inlFileEntry)
        {
            _fileEntryProvider.DownloadInrushGeneralListSuccess(Path.Combine(_directory, inlFileEntry.FileName));
        }

		/// <summary>
		/// Replaces any previous user; later notifications go only to the new one.
		/// </summary>
		public void SetFileEntryProvider(IFileEntryProviderUser fileEntryProvider)
		{
			this._fileEntryProvider = fileEntryProvider;
		}
	}
}
