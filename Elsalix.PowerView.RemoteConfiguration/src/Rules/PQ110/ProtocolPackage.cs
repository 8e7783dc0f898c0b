/*
 * Collects the PQ110 protocol objects for one RemoteData and hands them out in sets by purpose.
 * The query set, the update set and a per-recorder start map are built once in the constructor,
 * and the same objects are returned on each call. The start set is picked by the recorder that
 * RemoteData reports as current. Stop, trigger, recorder status and clear memory sets are created
 * anew on each call. Every protocol gets the same RemoteData, so they all read and write one
 * shared data object.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.RemoteConfiguration.Rules;
using Elsalix.PowerView.RemoteConfiguration.Rules.PQ110;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    internal class ProtocolPackage : IProtocolPackage
    {
        private readonly IEnumerable<IRemoteProtocol> _queryProtocols;
        private readonly IEnumerable<IRemoteProtocol> _updateProtocols;
        /// <summary>
        /// Holds one start set per recorder type. Its keys match _recorders, so GetStartProtocols
        /// finds an entry for every recorder this package reports as supported.
        /// </summary>
        private readonly Dictionary<RecorderType, IEnumerable<IRemoteProtocol>> _startProtocols;

        /// <summary>
        /// Shared by every protocol this package creates, including the ones built on each call.
        /// </summary>
        private readonly RemoteData _remoteData;

        /// <summary>
        /// Recorders listed here must each have an entry in _startProtocols, or GetStartProtocols
        /// will throw for them.
        /// </summary>
        private readonly RecorderType[] _recorders = new[]
        {
            RecorderType.General,
            RecorderType.Inrush,
            RecorderType.Transient,
            RecorderType.Waveform
        };

        /// <summary>
        /// Builds every long-lived set eagerly, so these protocol constructors run once, here.
        /// </summary>
        public ProtocolPackage(RemoteData remoteData)
        {
            // Assigned before the three Create calls because each of them passes _remoteData to
            // every protocol it builds. If this moved later, those protocols would get null.
            _remoteData = remoteData;
            // Every protocol shares one RemoteData instance, so a reply parsed by one protocol is
            // seen by later ones.
            _queryProtocols = CreateQueryProtocols();
            _updateProtocols = CreateUpdateProtocols();
            _startProtocols = CreateStartProtocols();
        }

        /// <summary>
        /// Thirteen entries, one instance each, kept for the life of the package.
        /// </summary>
        private IEnumerable<IRemoteProtocol> CreateQueryProtocols()
        {
            return EnumerableHelper.From<IRemoteProtocol>(new IRemoteProtocol[]
            {
                new RecordStatusQueryProtocol(_remoteData),
                new AlarmSetupQueryProtocol(_remoteData),
                new ClampSetupQueryProtocol(_remoteData),
                new ClampNSetupQueryProtocol(_remoteData),
                new ConnectionSetupQueryProtocol(_remoteData),
                new EventSetupQueryProtocol(_remoteData),
                new ClearMemoryQueryProtocol(_remoteData),
                new SignalingSetupQueryProtocol(_remoteData),
                new VoltageSetupQueryProtocol(_remoteData),
                new GeneralRecorderQueryProtocol(_remoteData),
                new InrushRecorderQueryProtocol(_remoteData),
                new TransientRecorderQueryProtocol(_remoteData),
                new WaveformRecorderQueryProtocol(_remoteData)
            });
        }

        /// <summary>
        /// Eleven entries against thirteen queries: record status and voltage setup have no entry
        /// in this set.
        /// </summary>
        private IEnumerable<IRemoteProtocol> CreateUpdateProtocols()
        {
            // Connection comes before event and transient entries, whose rules depend on the
            // voltage range. The clear memory entry reuses its query class.
            return EnumerableHelper.From<IRemoteProtocol>(new IRemoteProtocol[]
            {
                new AlarmSetupUpdateProtocol(_remoteData),
                new ConnectionSetupUpdateProtocol(_remoteData),
                new ClampSetupUpdateProtocol(_remoteData),
                new ClampNSetupUpdateProtocol(_remoteData),
                new EventSetupUpdateProtocol(_remoteData),
                new ClearMemoryQueryProtocol(_remoteData),
                new SignalingSetupUpdateProtocol(_remoteData),
                new GeneralRecorderUpdateProtocol(_remoteData),
                new InrushRecorderUpdateProtocol(_remoteData),
                new TransientRecorderUpdateProtocol(_remoteData),
                new WaveformRecorderUpdateProtocol(_remoteData)
            });
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key, so each recorder type can
        /// appear only once. Each value is a one-element set.
        /// </summary>
        private Dictionary<RecorderType, IEnumerable<IRemoteProtocol>> CreateStartProtocols()
        {
            var result = new Dictionary<RecorderType, IEnumerable<IRemoteProtocol>>();
            result.Add(RecorderType.General, EnumerableHelper.From<IRemoteProtocol>(new IRemoteProtocol[] { new GeneralRecorderStartProtocol(_remoteData), }));
            result.Add(RecorderType.Inrush, EnumerableHelper.From<IRemoteProtocol>(new IRemoteProtocol[] { new InrushRecorderStartProtocol(_remoteData), }));
            result.Add(RecorderType.Transient, EnumerableHelper.From<IRemoteProtocol>(new IRemoteProtocol[] { new TransientRecorderStartProtocol(_remoteData), }));
            result.Add(RecorderType.Waveform, EnumerableHelper.From<IRemoteProtocol>(new IRemoteProtocol[] { new WaveformRecorderStartProtocol(_remoteData), }));
            return result;
        }

        /// <summary>
        /// The same object given to every protocol in this package.
        /// </summary>
        public RemoteData RemoteData
        {
            get { return _remoteData; }
        }

        /// <summary>
        /// Returns the set built in the constructor, so callers share the same protocol instances
        /// across calls.
        /// </summary>
        public IEnumerable<IRemoteProtocol> GetQueryProtocols()
        {
            return _queryProtocols;
        }

        public IEnumerable<IRemoteProtocol> GetUpdateProtocols()
        {
            return _updateProtocols;
        }

        /// <summary>
        /// Throws KeyNotFoundException when the current recorder has no start entry.
        /// </summary>
        public IEnumerable<IRemoteProtocol> GetStartProtocols()
        {
            // Read at call time, so if the current recorder changes between calls, the next call
            // returns that recorder's start set.
            var recorder = RemoteData.Recorders.CurrentRecorder;
            return _startProtocols[recorder];
        }

        /// <summary>
        /// Stop, trigger, status and clear memory sets are built fresh on each call, unlike the
        /// query, update and start sets.
        /// </summary>
        public IEnumerable<IRemoteProtocol> GetStopProtocols()
        {
            return EnumerableHelper.From<IRemoteProtocol>(new IRemoteProtocol[] { new RecordersStopProtocol(RemoteData) });
        }

        public IEnumerable<IRemoteProtocol> GetTriggerProtocols()
        {
            return EnumerableHelper.From<IRemoteProtocol>(new IRemoteProtocol[] { new TriggerSaveScopeProtocol(RemoteData) });
        }

        public IEnumerable<IRemoteProtocol> GetRecorderStatusProtocols()
        {
            return EnumerableHelper.From<IRemoteProtocol>(new IRemoteProtocol[] { new RecordStatusQueryProtocol(RemoteData) });
        }

        public IEnumerable<IRemoteProtocol> GetClearMemoryProtocols()
        {
            // Uses the update class here, while the query and update sets both hold
            // ClearMemoryQueryProtocol.
            return EnumerableHelper.From<IRemoteProtocol>(new IRemoteProtocol[] { new ClearMemoryUpdateProtocol(RemoteData) });
        }

        /// <summary>
        /// Returns the _recorders array itself on each call, not a new copy.
        /// </summary>
        public IEnumerable<RecorderType> GetSupportedRecorders()
        {
            return _recorders;
        }
    }
}
