/*
 * Writes the instrument settings in three steps. Start serializes the current Project to a
 * temporary XML file, an UploadFileBatch sends it with a CRC, and on upload success a
 * ParametersLoadCmd is put on the shared queue. The batch finishes with success only when that
 * command succeeds; an upload failure or a load failure both end it with FinishWithError.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Utils;
using Elsalix.PowerView.V3.Common.Xml.Settings;
using Elsalix.PowerView.V3.Common.Xml.Header;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
	public class WriteSettingsBatch : CommandBatch, IEnqueueCommand
	{
		private readonly Queue<ICommand> _queue;
		private readonly Func<Project> _settingsObjProvider;
		private readonly int _protocolVersion;

		public WriteSettingsBatch(Queue<ICommand> queue, Func<Project> settingsObjProvider, int protocolVersion)
		{
			_queue = queue;
			_settingsObjProvider = settingsObjProvider;
			_protocolVersion = protocolVersion;
		}

		public void Enqueue(ICommand command)
		{
			_queue.Enqueue(command);
		}

		public override void Start()
		{
			var fileLoc = Path.GetTempFileName();
			using (var stream = new StreamWriter(fileLoc))
			{
				// The provider is called here, so the settings written are those current when
				// Start runs, not when the batch was built.
				XmlSerializerCache<Project>.GetInstance().Serialize(stream, _settingsObjProvider());
				stream.Close();
			}

			var uploadFileBatch = new UploadFileBatch(_queue, fileLoc, _protocolVersion, new CrcCalculator())
			{
				FinishedCallbackSuccess = UploadSuccess,
				FinishedCallbackError = UploadError
			};
			
			uploadFileBatch.Start();
		}

		/// <summary>
		/// The transfer error type is not passed on; callers only learn that the write failed.
		/// </summary>
		private void UploadError(TransferErrorType transferErrorType)
		{
			FinishWithError();
		}

		private void UploadSuccess(string s)
		{
			var loadParamsCmd = new ParametersLoadCmd()
			{
				FinishedCallbackSuccess = ParametersLoad_Success,
				FinishedCallbackError = ParametersLoad_Error
			};

			// The load command is queued, not run here; its callbacks decide how this batch
			// finishes.
			_queue.Enqueue(loadParamsCmd);
		}

		private void ParametersLoad_Success()
		{
			FinishWithSuccess();
		}

		private void ParametersLoad_Error()
		{
			FinishWithError();
		}
	}
}
