/*
 * Assembles the remote-configuration tree of user controls for one instrument: the measurement
 * setup control first, then the recorder controls the instrument supports. It then wires their
 * events. Frequency changes from the setup control are pushed to every recorder. Each recorder's
 * status and progress events are re-raised from this class, so one listener can follow all of
 * them. GetRecorderTree must run before DetachHandlers, because it fills the fields the handlers
 * use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Extensions;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Commands.Batch;
using Elsalix.PowerView.V3.Common.Logic;
using ErrorEventArgs = System.IO.ErrorEventArgs;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
	internal class RecordersTree
	{
		private readonly WriteSettingsBatch _subWriter;
		private readonly InstrumentProperties _instrumentProperties;
		private readonly IRecorderStatusCommandProvider _recorderStatusCommandProvider;
		private MeasurementSetupUC _measurementSetup;
		private List<RecorderUC> _recorders;

		public event EventHandler<RecorderTextEventArgs> ReceivedStatusSuccess;
		public event EventHandler<RecorderTextEventArgs> ReceivedStatusError;
		public event EventHandler<RecorderTextEventArgs> ProgressStartedCallback;
		public event EventHandler ProgressStoppedCallback;

		public RecordersTree(WriteSettingsBatch subWriter, InstrumentProperties instrumentProperties, IRecorderStatusCommandProvider recorderStatusCommandProvider)
		{
			_subWriter = subWriter;
			_instrumentProperties = instrumentProperties;
			_recorderStatusCommandProvider = recorderStatusCommandProvider;
		}

		public IEnumerable<IRecorderUC> GetRecorderTree()
		{
			var fileVersion = _instrumentProperties.PQInstrumentDefinition.FileVersionNormalized;
			var protocolVersion = _instrumentProperties.PQInstrumentDefinition.ProtocolVersion;
			var dealer = _instrumentProperties.PQInstrumentDefinition.Dealer;
            var instrument = _instrumentProperties.PQInstrumentDefinition.InstrumentModel;
            // The same status container goes to the setup control and, through the factory, to
            // every recorder, so they all share one recorder status.
            var recorderStatus = new RecorderStatusContainer(instrument);
			var supportedSettings = new MeasurementSupportedSettings(fileVersion, protocolVersion, dealer, _instrumentProperties.PQInstrumentDefinition.InstrumentModel);
			var changeVoltageRatioUiController = new ChangeVoltageRatioFactory().Get(fileVersion);
			_measurementSetup = new MeasurementSetupUC(fileVersion, new MeasurementComboboxBuilder(new PhaseWiringSupported(fileVersion), new FrequencySupported(fileVersion), new PhaseWiringLogic(), new SynchronizationLogic()), recorderStatus, supportedSettings, changeVoltageRatioUiController);
			// Places the voltage-ratio controller inside the nominal voltage panel. The cast
			// throws InvalidCastException if the factory returned an object that is not a Control.
			_measurementSetup.ucNominalVoltage.panel1.AddControl((Control)changeVoltageRatioUiController);
			var factory = new RecorderTreeFactory(_subWriter, fileVersion, dealer, instrument, recorderStatus, _recorderStatusCommandProvider);
			// ToList enumerates the lazy factory once. This way the handlers attached below, and
			// later frequency updates, reach the same recorder instances that the returned tree
			// holds.
			_recorders = factory.GetRecorderTree().ToList();
            // The setup control always comes first, and the recorders follow in factory order.
            var tree = new List<IRecorderUC> {_measurementSetup};
			tree.AddRange(_recorders);
            AttachHandlers();
            return tree;
		}

		/// <summary>
		/// Forwards a frequency change from the setup control to each recorder, in list order.
		/// </summary>
		private void MeasurementSetupUcOnFrequencyChanged(object sender, FrequencyEventArgs eventArgs)
		{
			foreach (var r in _recorders)
			{
				r.Update(eventArgs.Frequency);
			}
		}

		private void AttachHandlers()
		{
			_measurementSetup.FrequencyChanged += MeasurementSetupUcOnFrequencyChanged;

			foreach (var r in _recorders)
			{
				r.ReceivedStatusSuccess += WriteSuccessStatus;
				r.ReceivedStatusError += WriteErrorStatus;
				r.ProgressStartedCallback += StartLongRunningTask;
				r.ProgressStoppedCallback += StopLongRunningTask;
			}
		}

		/// <summary>
		/// Removes exactly the handlers AttachHandlers added, on the controls from the latest
		/// GetRecorderTree call. It throws NullReferenceException if that call never ran.
		/// </summary>
		public void DetachHandlers()
		{
			_measurementSetup.FrequencyChanged -= MeasurementSetupUcOnFrequencyChanged;

			foreach (var r in _recorders)
			{
				r.ReceivedStatusSuccess -= WriteSuccessStatus;
				r.ReceivedStatusError -= WriteErrorStatus;
				r.ProgressStartedCallback -= StartLongRunningTask;
				r.ProgressStoppedCallback -= StopLongRunningTask;
			}
		}

		/// <summary>
		/// Re-raised with this tree as the sender; the recorder's own arguments are replaced by
		/// EventArgs.Empty.
		/// </summary>
		protected virtual void StopLongRunningTask(object sender, EventArgs e)
		{
			ProgressStoppedCallback?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void StartLongRunningTask(object sender, RecorderTextEventArgs e)
		{
			ProgressStartedCallback?.Invoke(this, e);
		}

		/// <summary>
		/// Status and progress events are re-raised with this tree as the sender instead of the
		/// recorder, while the text arguments pass through unchanged.
		/// </summary>
		protected virtual void WriteSuccessStatus(object sender, RecorderTextEventArgs e)
		{
			ReceivedStatusSuccess?.Invoke(this, e);
		}

		protected virtual void WriteErrorStatus(object sender, RecorderTextEventArgs e)
		{
			ReceivedStatusError?.Invoke(this, e);
		}
	}

	public class RecorderTextEventArgs : EventArgs
	{
		public string Text { get; set; }

		public RecorderTextEventArgs(string text)
		{
			Text = text;
		}
    }
}
