/*
 * Assembles the full record information for one power-master record. Build creates the RecordInfo
 * and appends groups from specialised builders in a fixed order: properties, measurement,
 * connection check, transients, waveform trigger, inrush, instrument, general recorder settings,
 * then miscellaneous. Five of these steps add groups only when the record's main type, subtype or
 * settings call for them. The record, its properties and the settings actually used are read once
 * in the constructor and shared by every step. The class also supplies the "MeasSettings" key
 * prefix that other providers use.
 */
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    public class PowerMasterRecordInfoBuilder: IRecordInfoBuilder
    {
        /// <summary>
        /// These are protected, so a subclass that overrides Build can read the same record,
        /// properties and settings.
        /// </summary>
        protected readonly PQDataSingleRecord Record;
        protected readonly PQRecordSetting PqSett;
        protected readonly PQRecordProperties PqProps;

        public PowerMasterRecordInfoBuilder(PQDataSingleRecord record)
        {
            Record = record;
            PqProps = Record.PQRecordProperties;
            // Record.PQRecordProperties must be non-null here, or construction fails.
            PqSett = Record.PQRecordProperties.ActualSettingsUsed;
        }

        /// <summary>
        /// Groups are appended in call order, so reordering these lines changes the sequence of
        /// groups in the result.
        /// </summary>
        public virtual RecordInfo Build()
        {
            var recordInfo =  new RecordInfo(PqProps);
            AddRecordPropertiesInfo(recordInfo);
            AddRecordMeasurementInfo(recordInfo);
            AddConnectionCheckInfo(recordInfo);
            AddTransientInfo(recordInfo);
            AddWaveformInfo(recordInfo);
            AddInrushInfo(recordInfo);
            AddRecorderInstrumentInfo(recordInfo);  
            AddGeneralRecorderInfos(recordInfo);
            AddMiscInfo(recordInfo);
            return recordInfo;
        }

        private void AddRecordMeasurementInfo(RecordInfo recordInfo)
        {
            ISpecificPropertiesBuilder builder = new RecordMeasurementBuilder(Record);
            recordInfo.Add(builder.CreateProperties());
        }

        private void AddRecordPropertiesInfo(RecordInfo recordInfo)
        {
            ISpecificPropertiesBuilder builder = new RecordPropertiesBuilder(Record);
            recordInfo.Add(builder.CreateProperties());
        }

        protected void AddMiscInfo(RecordInfo recordInfo)
        {
            ISpecificPropertiesBuilder builder = new RecordMiscInfoBuilder(Record);
            recordInfo.Add(builder.CreateProperties());
        }

        private void AddGeneralRecorderInfos(RecordInfo recordInfo)
        {
            // Event, RVC, alarm and signalling groups apply only to analysis-subtype records, and
            // each one needs its own setting. For example, CaptureEvents false with an
            // RvcThreshold set yields just the RVC group.
            if (PqProps.SubType == RecordSubType.Analysis)
            {
                if (PqSett.CaptureEvents)
                {
                    recordInfo.Add(CreateEventSettings());
                }
                if (PqSett.RvcThreshold.HasValue)
                {
                    recordInfo.Add(CreateRvcSettings());
                }
                // The null check comes first, so Any is never called on a missing alarm list.
                if (PqSett.AlarmSettings != null && PqSett.AlarmSettings.Any())
                {
                    recordInfo.Add(CreateAlarmsSettings());
                }
                if (PqSett.Signalling1Freq.HasValue)
                {
                    recordInfo.Add(CreateSignallingSettings());
                }
            }
        }

        private void AddRecorderInstrumentInfo(RecordInfo recordInfo)
        {
            ISpecificPropertiesBuilder builder = new RecordInstrumentInfoBuilder(Record);
            recordInfo.Add(builder.CreateProperties());
        }

        private void AddWaveformInfo(RecordInfo recordInfo)
        {
            // SubType is cast to PQRecordSubType so it can be compared with Triggered.
            if (PqProps.MainType == RecordMainType.Waveform && (PQRecordSubType)PqProps.SubType == PQRecordSubType.Triggered)
            {
                // Trigger-condition parsing is chosen by the normalized file version of the
                // instrument that made the record.
                var waveformTriggerInfo = new WaveformTriggerInfoFactory().GetTriggerInfo(PqProps.ActualInstrumentUsed.FileVersionNormalized);
                ISpecificPropertiesBuilder builder = new RecordWaveformTriggerBuilder(Record.PQRecordProperties, waveformTriggerInfo);
                recordInfo.Add(builder.CreateProperties());

                // For Pst or Vthd trigger sources, the event settings group follows the trigger
                // group.
                if (PqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.Pst || PqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.Vthd)
                {
                    recordInfo.Add(CreateEventSettings());
                }
            }   
        }

        private void AddConnectionCheckInfo(RecordInfo recordInfo)
        {
            // At least one connection-check result is required. A connection-check record with
            // none adds no group.
            if (PqProps.MainType == RecordMainType.Waveform && PqProps.SubType == RecordSubType.ConnectionCheck && Record.PQRecord.PQConnectionCheck.Any())
            {
                ISpecificPropertiesBuilder builder = new ConnectionCheck.ConnectionCheckInfoGroupBuilder(Record);
                recordInfo.Add(builder.CreateProperties());
            }
        }

        private void AddInrushInfo(RecordInfo recordInfo)
        {
            // An inrush record gets both properties and settings. An analysis record that also
            // captured inrush gets the settings only.
            if (PqProps.IsRecordInrush)
            {
                var factory = new InrushInfo.InrushRecordInfoFactory();
                var inrushInfo = factory.Get(PqProps);
                inrushInfo.WithProperties();
                inrushInfo.WithSettings();
                recordInfo.Add(inrushInfo.GetInfo());

                if (PqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.Pst || PqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.Vthd)
                {
                    recordInfo.Add(CreateEventSettings());
                }
            }
            else if (PqProps.MainType == RecordMainType.Analysis && PqProps.SubType == RecordSubType.Analysis && PqProps.InrushCapture)
            {
                var factory = new InrushInfo.InrushRecordInfoFactory();
                var inrushInfo = factory.Get(PqProps);
                inrushInfo.WithSettings();
                recordInfo.Add(inrushInfo.GetInfo());
            }
        }

        private InfoGroup CreateRvcSettings()
        {
            return new RecordRvcInfoBuilder(Record).CreateProperties();
        }

        private InfoGroup CreateEventSettings()
        {
            return new RecordEventSettingsInfoBuilder(Record).CreateProperties();
        }

        private void AddTransientInfo(RecordInfo recordInfo)
        {
            // Transient waveform records get both properties and settings. Analysis records with
            // TransientsCapture get the settings only, the same split as the inrush step.
            if (PqProps.MainType == RecordMainType.Waveform && (PQRecordSubType)PqProps.SubType == PQRecordSubType.Transient)
            {
                var factory = new TransientInfo.TransientRecordInfoFactory();
                var transientInfo = factory.Get(PqProps);
                transientInfo.WithProperties();
                transientInfo.WithSettings();
                recordInfo.Add(transientInfo.GetInfo());
            }
            else if (PqProps.MainType == RecordMainType.Analysis && PqProps.SubType == RecordSubType.Analysis && PqProps.TransientsCapture)
            {
                var factory = new TransientInfo.TransientRecordInfoFactory();
                var transientInfo = factory.Get(PqProps);
                transientInfo.WithSettings();
                recordInfo.Add(transientInfo.GetInfo());
            }
        }

        private InfoGroup CreateAlarmsSettings()
        {
            return new RecordAlarmsInfoBuilder(Record).CreateProperties();
        }

        private InfoGroup CreateSignallingSettings()
        {
            return new RecordSignallingInfoBuilder(Record).CreateProperties();
        }

        /// <summary>
        /// Prefixes a key suffix with "MeasSettings", so "Range" becomes "MeasSettingsRange". The
        /// clamp description and RVC builders use it to build localization keys.
        /// </summary>
        internal static string FormatMeasurementGroupName(string suffix)
        {
            return $"MeasSettings{suffix}";
        }
    }
}
