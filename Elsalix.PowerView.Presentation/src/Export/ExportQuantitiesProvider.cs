/*
 * Lists the quantity types offered for export, each mapped to its display name in the form
 * "[symbol] - name". The parameterless Get builds the map from every member of the enum. It then
 * strips a fixed set of quantities and caches the result in a field. Get with a filter reuses that
 * cache, building it first if needed, and returns a new dictionary with only the entries whose
 * name contains the filter text. Callers of the parameterless Get receive the cached instance
 * itself. Any change they make to it therefore also shows up in later filtered lookups.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Export
{
    public class ExportQuantitiesProvider : IProvideExportQuantities
    {
        /// <summary>
        /// Stays null until the first Get call. After that it holds the reduced map shared by both
        /// Get overloads.
        /// </summary>
        private Dictionary<QuantityType, string> _allChannelsDict;

        /// <summary>
        /// Each call rebuilds the map from scratch and replaces the cached instance. Earlier
        /// changes made through a returned dictionary are lost on the next call.
        /// </summary>
        public Dictionary<QuantityType, string> Get()
        {
            // Each enum member becomes a key, and its value comes from the shared name provider.
            // ToDictionary throws if two members produce the same key.
            _allChannelsDict = ((QuantityType[])
                System.Enum.GetValues(typeof(QuantityType))).Cast<QuantityType>()
                .ToDictionary(t => t, ExportQuantityNameProvider.GetExportName);

            // The removal has to run after the map is built. Without it, the excluded quantities
            // would appear in both Get results.
            FilterChannels();

            return _allChannelsDict;
        }

        public Dictionary<QuantityType, string> Get(string filter)
        {
            // The parameterless Get stores the map itself, so this check only builds it on the
            // first filtered call.
            if (_allChannelsDict == null)
            {
                _allChannelsDict = Get();
            }

            // The match is a case-insensitive substring test under the current culture. An empty
            // filter matches every entry, because IndexOf returns 0 for it. A filter of "[" also
            // matches every entry, since each name starts with that bracket. A null filter makes
            // IndexOf throw.
            var filteredDictionary = _allChannelsDict.Where(
                x => x.Value.IndexOf(filter, System.StringComparison.CurrentCultureIgnoreCase) >= 0).
                ToDictionary(x => x.Key, y => y.Value);


            return filteredDictionary;
        }

        /// <summary>
        /// Removing a key that is not present only returns false. Adding a member to this list
        /// hides that quantity from both Get overloads.
        /// </summary>
        private void FilterChannels()
        {
            _allChannelsDict.Remove(QuantityType.FrequencyRange);
            _allChannelsDict.Remove(QuantityType.PrimarySlaveIndication);
            _allChannelsDict.Remove(QuantityType.Ripples);
            _allChannelsDict.Remove(QuantityType.SystemIndicationGTP);
            _allChannelsDict.Remove(QuantityType.SystemType);
            _allChannelsDict.Remove(QuantityType.SystemSupplyRate);
            _allChannelsDict.Remove(QuantityType.FlickerVAS);
            _allChannelsDict.Remove(QuantityType.FlickerLIWL);
            _allChannelsDict.Remove(QuantityType.SoagValue);
            _allChannelsDict.Remove(QuantityType.PushValue);
            _allChannelsDict.Remove(QuantityType.SteadyStateIndication);
            _allChannelsDict.Remove(QuantityType.None);
            _allChannelsDict.Remove(QuantityType.FlickerIndication);
            _allChannelsDict.Remove(QuantityType.Frequency);
            _allChannelsDict.Remove(QuantityType.SocketTest);
            _allChannelsDict.Remove(QuantityType.RefVoltageLLch);
            _allChannelsDict.Remove(QuantityType.ChannelBusySpectrum);
            _allChannelsDict.Remove(QuantityType.Markers);
            _allChannelsDict.Remove(QuantityType.CommunicationError);
            _allChannelsDict.Remove(QuantityType.DeviceError);
            _allChannelsDict.Remove(QuantityType.PositiveActivePowerLimiter);
            _allChannelsDict.Remove(QuantityType.PositiveActivePowerLimiterChanged);
            _allChannelsDict.Remove(QuantityType.NegativeActivePowerLimiter);
            _allChannelsDict.Remove(QuantityType.NegativeActivePowerLimiterChanged);
            _allChannelsDict.Remove(QuantityType.SessionRecord);
            _allChannelsDict.Remove(QuantityType.ConductedInterferenceDeviceSetup);
            _allChannelsDict.Remove(QuantityType.ConductedCaptureSetup);
            _allChannelsDict.Remove(QuantityType.ConductedCaptureUser);
            _allChannelsDict.Remove(QuantityType.ConductedCaptureMeasurement);
            _allChannelsDict.Remove(QuantityType.FlagCode);
            _allChannelsDict.Remove(QuantityType.ConnectionType);
            _allChannelsDict.Remove(QuantityType.MeasuringType);
            _allChannelsDict.Remove(QuantityType.EventType);
            _allChannelsDict.Remove(QuantityType.IntegrationTime);
            _allChannelsDict.Remove(QuantityType.RemovalThreshold);
            _allChannelsDict.Remove(QuantityType.ObservationPeriod);
            _allChannelsDict.Remove(QuantityType.AlarmLevel);
            _allChannelsDict.Remove(QuantityType.VoltageVariationClass);
            _allChannelsDict.Remove(QuantityType.NoiseCategory);
            _allChannelsDict.Remove(QuantityType.RelativeFluctuationSeverityDexVAS);
            _allChannelsDict.Remove(QuantityType.RelativeFluctuationSeveritygrightLIWL);
            _allChannelsDict.Remove(QuantityType.HighestMinuteValue);
            _allChannelsDict.Remove(QuantityType.AddBinsLocation);
            _allChannelsDict.Remove(QuantityType.FaultLocation);
            _allChannelsDict.Remove(QuantityType.MeasurementMode);
            _allChannelsDict.Remove(QuantityType.OverVoltage);
            _allChannelsDict.Remove(QuantityType.TransientAlarm);
            _allChannelsDict.Remove(QuantityType.TransientAlarmSM);
            _allChannelsDict.Remove(QuantityType.MainsSignallingDetectionMethod);
            _allChannelsDict.Remove(QuantityType.MainsSignallingMaxDetectionMethod);
            _allChannelsDict.Remove(QuantityType.MainsSignallingMeasurementMode);
            _allChannelsDict.Remove(QuantityType.MainsSignallingMaxFilterMethod);
            _allChannelsDict.Remove(QuantityType.MainsSignallingFrequencyRange);
            _allChannelsDict.Remove(QuantityType.MainsSignallingHighFrequencyCenterOffset);
            _allChannelsDict.Remove(QuantityType.MainsSignallingAggregationMode);
            _allChannelsDict.Remove(QuantityType.MainsSignallingAggregationInterval);
            _allChannelsDict.Remove(QuantityType.MainsSignallingFrequencyCount);
            _allChannelsDict.Remove(QuantityType.MainsSignallingHighFrequency);
        }

    }
}
