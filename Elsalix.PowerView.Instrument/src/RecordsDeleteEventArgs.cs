/*
 * Event data naming a record, how many files are to be deleted, and the downloaded record index;
 * all three fields are set once in the constructor.
 */
using System;

namespace Elsalix.PowerView.Instrument
{
	public class RecordsDeleteEventArgs : EventArgs
	{
		public readonly int FilesToDelete;

		public readonly int RecIndexDownloaded;

		public readonly string RecName;

		public RecordsDeleteEventArgs(string recName, int filesToDelete, int recIndexDownloaded)
		{
			FilesToDelete = filesToDelete;
			RecIndexDownloaded = recIndexDownloaded;
			RecName = recName;
		}
	}
}
