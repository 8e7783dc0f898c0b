/*
 * Produces the recorder controls for one instrument from a fixed list of per-recorder factories,
 * in the order general, waveform, transient, emeter. Each factory reports whether it supports the
 * instrument, and a control is created from each one that does. Every control gets the same write
 * batch and the shared recorder status container.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Analyzer.RemoteConfiguration;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Commands.Batch;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    internal class RecorderTreeFactory : IRecorderTreeFactory
	{
		private readonly WriteSettingsBatch _subWriter;
		private readonly FileVersion _fileVersion;
        private readonly Dealer _dealer;
        private readonly PVInstrument _instrument;
        private readonly IRecorderStatusContainer _recorderStatus;
        private readonly IRecorderStatusCommandProvider _recorderStatusCommandProvider;

        public RecorderTreeFactory(WriteSettingsBatch subWriter, FileVersion fileVersion, Dealer dealer, PVInstrument instrument, IRecorderStatusContainer recorderStatus, IRecorderStatusCommandProvider recorderStatusCommandProvider)
        {
            _recorderStatus = recorderStatus;
            _recorderStatusCommandProvider = recorderStatusCommandProvider;
            _subWriter = subWriter;
			_fileVersion = fileVersion;
            _dealer = dealer;
            _instrument = instrument;
        }

        /// <summary>
        /// This is an iterator, so nothing is built until the sequence is enumerated. Each new
        /// enumeration creates new factories and new controls, so callers should materialize the
        /// sequence once.
        /// </summary>
        public IEnumerable<RecorderUC> GetRecorderTree()
        {
            var factories = new List<IRecorderUcFactory>
            {
                new GeneralRecorderUcFactory(_fileVersion, _instrument, _dealer, _recorderStatusCommandProvider),
                new WaveformRecorderUcFactory(_fileVersion, _instrument, _recorderStatusCommandProvider),
                new TransientRecorderUcFactory(_fileVersion, _instrument, _recorderStatusCommandProvider),
                new EmeterRecorderUcFactory(_fileVersion, _instrument, _recorderStatusCommandProvider)
            };

            // Unsupported factories are skipped; if none supports the instrument, the sequence is
            // empty.
            foreach (var ucFactory in factories.Where(rec => rec.IsInstrumentSupported))
            {
                yield return ucFactory.Create(_subWriter, _recorderStatus);
            }
        }
    }
}
