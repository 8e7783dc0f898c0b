/*
 * Serves as the common base for instrument parsers. Subclasses implement downloading the record
 * list, downloading records and deleting them, and report results by calling the protected On
 * helpers, which raise the matching event only when a handler is attached. Convert, read,
 * normalize and analyze progress is turned into ProgressUpdatedEventArgs tagged with its stage.
 * Disposal follows the standard pattern, with a virtual Dispose(bool) for subclasses to override.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel;
using Elsalix.PowerView.V3.Common.Xml;
using System.Xml.Linq;

namespace Elsalix.PowerView.V3.Common.Base
{
	public abstract class ParserBase : IParser, IDisposable
	{
		public event EventHandler<ParsingErrorEventArgs> ParsingError;
		public event EventHandler<ProgressUpdatedEventArgs> ProgressChanged;
		public event EventHandler<PQDataEventArgs> RecordDownloaded;
		public event EventHandler<RecordListDownloadedEventArgs> RecordListDownloaded;
		public event EventHandler<RecordsDeleteEventArgs> RecordErased;
		public event EventHandler<EventArgs> RecordErasedError;

		/// <summary>
		/// Always true, and not virtual, so subclasses cannot change it.
		/// </summary>
		public bool ReadyToStartParser {
			get { return true; }
		}

		public virtual void StartFlashDownload()
		{
		}

		public abstract void StartRecordDownload(IRecordEntryInfo recordEntry);

		public abstract void StartRecordListDownload();

		public virtual void StartRecordListSingleEntryDownload(IRecordEntryInfo recordEntry)
		{
		}

		public abstract void StartDeleteRecords(IList<IRecordEntryInfo> recordsToDelete);

		public virtual void Standby()
		{

		}

		protected void OnRecordDownloaded(PQDataEventArgs args)
		{
			if (RecordDownloaded != null) {
				RecordDownloaded(this, args);
			}
		}

		protected void OnProgressChanged(ProgressUpdatedEventArgs args)
		{
			if (ProgressChanged != null) {
				ProgressChanged(this, args);
			}
		}

		protected void OnRecordListDownloaded(RecordListDownloadedEventArgs args)
		{
			if (RecordListDownloaded != null) {
				RecordListDownloaded(this, args);
			}
		}

		protected void OnRecordErased(RecordsDeleteEventArgs args)
		{
			if (RecordErased != null) {
				RecordErased(this, args);
			}
		}

		protected void OnRecordErasedError(EventArgs args)
		{
			if (RecordErasedError != null) {
				RecordErasedError(this, args);
			}
		}

		protected void OnParsingError(ParsingErrorEventArgs args)
		{
			if (ParsingError != null) {
				ParsingError(this, args);
			}
		}

		protected int ConvertProgressCallback(float v)
		{
			// The value v is scaled into a total of 100, so 0.25 reports a total of 100 and a
			// current value of 25.
			OnProgressChanged(new ProgressUpdatedEventArgs(v, 100, (long)(100f * v), ConvertStepInfo.ConvertOfflineRecord));
			// The converter calling back receives InstrumentDataProvider.ShouldStop, which lets a
			// stop request reach it.
			return InstrumentDataProvider.ShouldStop;
		}

		protected void ReadProgressCallback(CallbackDecorator<XStreamingElement>.ProgressInfo progressInfo)
		{
			// The fraction is Current divided by Total in float, so 30 of 120 gives 0.25; a Total
			// of 0 gives NaN or infinity rather than throwing.
			OnProgressChanged(new ProgressUpdatedEventArgs(progressInfo.Current / (float)progressInfo.Total, progressInfo.Total, progressInfo.Current, ConvertStepInfo.ReadOfflineRecord));
		}

		protected void NormalizeProgressCallback(CallbackDecorator<XRecordResultsWrapper>.ProgressInfo progressInfo)
		{
			OnProgressChanged(new ProgressUpdatedEventArgs(progressInfo.Current / (float)progressInfo.Total, progressInfo.Total, progressInfo.Current, ConvertStepInfo.NormalizeOfflineRecord));
		}

		protected void AnalyzeProgressCallback(CallbackDecorator<XRecordResultsWrapper>.ProgressInfo progressInfo)
		{
			// Reports zeros with only the analyze stage set, so listeners see the stage change
			// without any measured progress.
			OnProgressChanged(new ProgressUpdatedEventArgs(0, 0, 0, ConvertStepInfo.AnalyzeOfflineRecord));
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Does nothing here; subclasses override it to release resources, receiving true when
		/// called from Dispose().
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{

		}
	}
}
