/*
 * Builds a RecordInfo summary for one PowerMaster record from its PQDataSingleRecord, as groups of
 * labelled values. Build is the entry point: it calls the Create* helpers in a fixed order, and
 * each helper returns an InfoGroup of items whose values are formatted through Localization.
 * Trigger and event-settings groups are added only for certain combinations of the record's main
 * type, sub type and trigger source. The constructor caches the record's properties, the
 * instrument and the settings actually used in readonly fields, and every helper reads from them.
 * Item keys are resource names, some built by the two static Format* helpers, which prepend a
 * group name.
 */
using System;
using System.Text;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;

namespace Elsalix.PowerView.Presentation.V3
{
    using RecordInfo = Elsalix.PowerView.Presentation.RecordInfo.RecordInfo;
    using Elsalix.PowerView.Presentation.RecordInfo;
    /// <summary>
    /// Each Build call creates and returns a new RecordInfo, so one builder can serve repeated
    /// calls on the same record.
    /// </summary>
    public class PowerMasterRecordInfoBuilder : IRecordInfoBuilder
    {
        // Private Const
        private const String MeasurementGroupName = "MeasSettings";
        private const String InstrumentInfoGroupName = "Instrument";
        /// <summary>
        /// Prefix for the threshold item keys in CreateEventSettings; for example "DipLNThreshold"
        /// becomes "EventSettingsDipLNThreshold".
        /// </summary>
        private const string EventSettingsGroupName = "EventSettings";

        //private Member variables
        private readonly PQDataSingleRecord _rec;
        /// <summary>
        /// The three cached fields below come from rec.PQRecordProperties; _pqProps is that same
        /// properties object, and the other two are its ActualInstrumentUsed and
        /// ActualSettingsUsed.
        /// </summary>
        private readonly PQInstrument _pqInst;
        private readonly PQRecordSetting _pqSett;
        private readonly PQRecordProperties _pqProps;

        /// <summary>
        /// Dereferences rec.PQRecordProperties at once, so a null record or a null properties
        /// object throws here rather than later in Build.
        /// </summary>
        public PowerMasterRecordInfoBuilder(PQDataSingleRecord rec)
        {
            _rec = rec;
            _pqInst = _rec.PQRecordProperties.ActualInstrumentUsed;
            _pqSett = _rec.PQRecordProperties.ActualSettingsUsed;
            _pqProps = _rec.PQRecordProperties;
        }

        public RecordInfo Build()
        {
            // Groups are appended in the order of the Add calls below: record properties,
            // measurement settings, any trigger or event groups, instrument, then misc.
            RecordInfo recInfo = new RecordInfo(_pqProps);

            recInfo.Add(CreateRecordProperties());
            recInfo.Add(CreateMeasurementSettings());

            // A transient waveform gets only its trigger group; no event-settings group is added
            // for it.
            if (_pqProps.MainType == RecordMainType.Waveform && _pqProps.SubType == RecordSubType.Transient)
            {
                recInfo.Add(this.CreateTransientTriggerSettings());
            }

            if (_pqProps.MainType == RecordMainType.Waveform && _pqProps.SubType == RecordSubType.Wf)
            {
                recInfo.Add(this.CreateWaveformTriggerSettings());
                // For Wf waveforms, event settings are listed only when a manual or external
                // trigger started the capture.
                if (_pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.MANUAL || _pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.ExternalTrig)
                {
                    recInfo.Add(CreateEventSettings());
                }
            }

            if (_pqProps.MainType == RecordMainType.Inrush && _pqProps.SubType == RecordSubType.FastWaveform)
            {
                recInfo.Add(this.CreateInrushTriggerSettings());
                if (_pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.MANUAL || _pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.ExternalTrig)
                {
                    recInfo.Add(CreateEventSettings());
                }
            }

            recInfo.Add(CreateInstrumentInfo());

            // Timeplot records of type Inrush or PowerMaster list event settings only when event
            // capture was on. Each earlier event-settings branch requires a different sub type, so
            // one Build adds this group at most once.
            if (this._pqProps.EventsCapture)
            {
                if (_pqProps.MainType == RecordMainType.Inrush || _pqProps.MainType == RecordMainType.PowerMaster)
                {
                    if (_pqProps.SubType == RecordSubType.Timeplot)
                    {
                        recInfo.Add(CreateEventSettings());
                    }
                }
            }

            recInfo.Add(CreateMiscInformation());

            return recInfo;
        }

        /// <summary>
        /// Lists the inrush trigger setup: the sampling interval, trigger source, condition, value,
        /// slope and trigger time.
        /// </summary>
        private InfoGroup CreateInrushTriggerSettings()
        {
            InfoGroup group = RecordInfo.CreateGroup("Inrush");

            // IntervalDuration is in seconds and is shown in milliseconds; for example, 0.01 s ×
            // 1000 is shown as 10 ms.
            group.Add(RecordInfo.CreateItem("RecPropSMPL", Localization.GetValueWithUnit(_pqSett.IntervalDuration * 1000, new UnitInfo(Unit.Seconds, UnitPrefix.Milli)), false));
            // The calculator uses the clamp at index 1, the same entry shown as I123Clamp. Its
            // result is read only in the level-trigger branch below.
            TriggerValueCalculator valCalc = new TriggerValueCalculator(new TenthsValueTrimmer(), _pqSett.NominalVoltage, new Presentation.RecordInfo.PowerMasterClampDataCalculator(_pqSett.PowerMasterClampData[1]), _pqProps.AdvancedProperties.TriggerValue);
            group.Add(RecordInfo.CreateItem("WfTriggerSource", (_pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.NONE ? Localization.NotAvailable : Localization.GetPVTriggerSource(_pqProps.AdvancedProperties.TriggerSourcePV)), false));
            if (_pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.EVENTS)
            {
                // An EVENTS trigger has no single channel condition, so the condition is shown as
                // not available.
                group.Add(RecordInfo.CreateItem("WfTriggerCondition", Localization.NotAvailable, false)); // nedefiniramo parameter iskanja
            }
            else
            {
                group.Add(RecordInfo.CreateItem("WfTriggerCondition", (_pqProps.AdvancedProperties.TriggerChannel == TrigChannel.None ? Localization.NotAvailable : _pqProps.AdvancedProperties.TriggerChannel.ToString()), false));
            }

            // Manual, instrument-mark, external and event triggers have no level threshold, so
            // value and slope are both shown as not available.
            if (_pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.MANUAL ||
                _pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.MarkFromInstrument ||
                _pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.ExternalTrig ||
                _pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.EVENTS)
            {
                group.Add(RecordInfo.CreateItem("WfTriggerValue", Localization.NotAvailable, false));
                group.Add(RecordInfo.CreateItem("WfTriggerSlope", Localization.NotAvailable, false));
            }
            else
            {
                // The calculator converts the stored TriggerValue for the given source. The unit
                // stays volts unless the source is LEVELI, in which case the clamp's unit is used.
                double curValue = valCalc.Calculate(_pqProps.AdvancedProperties.TriggerSourcePV);

                UnitInfo un = new UnitInfo(Unit.Volts);
                if (_pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.LEVELU)
                    un = new UnitInfo(Unit.Volts);
                else if (_pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.LEVELI)
                    un = valCalc.ClampCalc.UnitInfo;
                group.Add(RecordInfo.CreateItem("WfTriggerValue", Localization.GetValueWithUnit(curValue, un), false));

                group.Add(RecordInfo.CreateItem("WfTriggerSlope", Localization.GetSlopeString(_pqProps.Slope), false));
            }

            // The trigger time is formatted with milliseconds.
            group.Add(RecordInfo.CreateItem("WfTriggerDate", Localization.GetLongDateTimeWithMs(this._pqProps.InrushTriggerTime), false));

            return group;
        }

        /// <summary>
        /// Builds the same items as CreateInrushTriggerSettings under the group "Triggered",
        /// without the sampling-interval item. The trigger date is also read from
        /// InrushTriggerTime.
        /// </summary>
        private InfoGroup CreateWaveformTriggerSettings()
        {
            InfoGroup group = RecordInfo.CreateGroup("Triggered");
            TriggerValueCalculator valCalc = new TriggerValueCalculator(new TenthsValueTrimmer(), _pqSett.NominalVoltage, new Presentation.RecordInfo.PowerMasterClampDataCalculator(_pqSett.PowerMasterClampData[1]), _pqProps.AdvancedProperties.TriggerValue);
            group.Add(RecordInfo.CreateItem("WfTriggerSource", (_pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.NONE ? Localization.NotAvailable : Localization.GetPVTriggerSource(_pqProps.AdvancedProperties.TriggerSourcePV)), false));
            if (_pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.EVENTS)
            {
                group.Add(RecordInfo.CreateItem("WfTriggerCondition", Localization.NotAvailable, false)); // nedefiniramo parameter iskanja
            }
            else
            {
                group.Add(RecordInfo.CreateItem("WfTriggerCondition", (_pqProps.AdvancedProperties.TriggerChannel == TrigChannel.None ? Localization.NotAvailable : _pqProps.AdvancedProperties.TriggerChannel.ToString()), false));
            }

            if (_pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.MANUAL ||
                _pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.MarkFromInstrument ||
                _pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.ExternalTrig ||
                _pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.EVENTS)
            {
                group.Add(RecordInfo.CreateItem("WfTriggerValue", Localization.NotAvailable, false));
                group.Add(RecordInfo.CreateItem("WfTriggerSlope", Localization.NotAvailable, false));
            }
            else
            {
                double curValue = valCalc.Calculate(_pqProps.AdvancedProperties.TriggerSourcePV);

                UnitInfo un = new UnitInfo(Unit.Volts);
                if (_pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.LEVELU)
                    un = new UnitInfo(Unit.Volts);
                else if (_pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.LEVELI)
                    un = valCalc.ClampCalc.UnitInfo;
                group.Add(RecordInfo.CreateItem("WfTriggerValue", Localization.GetValueWithUnit(curValue, un), false));

                group.Add(RecordInfo.CreateItem("WfTriggerSlope", Localization.GetSlopeString(_pqProps.Slope), false));
            }

            group.Add(RecordInfo.CreateItem("WfTriggerDate", Localization.GetLongDateTimeWithMs(this._pqProps.InrushTriggerTime), false));

            return group;
        }

        /// <summary>
        /// Transient triggers show the raw TriggerValue in volts, without the calculator, and have
        /// no slope or date items. The condition is shown even for an EVENTS source.
        /// </summary>
        private InfoGroup CreateTransientTriggerSettings()
        {
            InfoGroup group = RecordInfo.CreateGroup("Transient");

            group.Add(RecordInfo.CreateItem("WfTriggerSource", (_pqProps.AdvancedProperties.TriggerSourcePV == PVTriggerEnum.NONE ? Localization.NotAvailable : Localization.GetPVTriggerSource(_pqProps.AdvancedProperties.TriggerSourcePV)), false));
            group.Add(RecordInfo.CreateItem("WfTriggerCondition", (_pqProps.AdvancedProperties.TriggerChannel == TrigChannel.None ? Localization.NotAvailable : _pqProps.AdvancedProperties.TriggerChannel.ToString()), false));
            group.Add(RecordInfo.CreateItem("WfTriggerValue", Localization.GetValueWithUnit((double)_pqProps.AdvancedProperties.TriggerValue, Unit.Volts), false));

            return group;
        }

        /// <summary>
        /// Lists the customer from the settings, then who downloaded the record, when, and with
        /// which application and Windows versions.
        /// </summary>
        private InfoGroup CreateMiscInformation()
        {
            InfoGroup group = RecordInfo.CreateGroup("Misc");

            group.Add(RecordInfo.CreateItem("MiscCustomer", _pqSett.Customer, false));
            group.Add(RecordInfo.CreateItem("MiscDownloadTime", Localization.GetLongDateTimeWithMs(_pqProps.DateDownloaded), false));
            group.Add(RecordInfo.CreateItem("MiscDownloadUser", _pqProps.DownloadedBy, false));
            group.Add(RecordInfo.CreateItem("MiscDownloadVersion", _pqProps.DownloadedWith, false));
            group.Add(RecordInfo.CreateItem("MiscWindowsVersion", _pqProps.DownloadedUsingWindowsVersion, false));

            return group;
        }

        /// <summary>
        /// The first four items use labels that are localized directly, while the serial number and
        /// calibration date go through CreateItem. The calibration date is shown without
        /// milliseconds.
        /// </summary>
        private InfoGroup CreateInstrumentInfo()
        {
            InfoGroup group = RecordInfo.CreateGroup(InstrumentInfoGroupName);

            group.Add(new InfoItem(Localization.GetString("InstrumentModel"), this._pqInst.Model));
            group.Add(new InfoItem(Localization.GetString("InstrumentPropertiesInstrumentName"), this._pqInst.Name));
            group.Add(new InfoItem(Localization.GetString("InstrumentHardware"), this._pqInst.HardwareVersionExtended));
            group.Add(new InfoItem(Localization.GetString("InstrumentFirmware"), this._pqInst.FirmwareVersionExtended));
            group.Add(RecordInfo.CreateItem("InstrumentSerial", _pqInst.SerialNumber));
            group.Add(RecordInfo.CreateItem("CalibrationDate", Localization.GetLongDateTimeWithoutMs(_pqInst.CalibrationDate)));

            return group;
        }

        /// <summary>
        /// Each threshold is stored as a fraction of nominal voltage and is shown both as a
        /// percentage and as an absolute voltage. For example, with 230 V nominal and DipTreshold
        /// 0.9, the dip line reads 90 % followed by 207 V in parentheses.
        /// </summary>
        private InfoGroup CreateEventSettings()
        {
            InfoGroup group = RecordInfo.CreateGroup(PowerMasterRecordInfoBuilder.EventSettingsGroupName);

            // This item's key uses the measurement prefix, so it is "MeasSettingsNominalVoltage"
            // like the one in CreateMeasurementSettings, not an EventSettings key.
            group.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("NominalVoltage"), Localization.GetValueWithUnit(this._pqSett.NominalVoltage, Unit.Volts)));
            group.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatEventSettingsGroupName("DipLNThreshold"), Localization.GetValueWithUnit(this._pqSett.DipTreshold * 100, Unit.Percent) + " (" + Localization.GetValueWithUnit(this._pqSett.NominalVoltage * this._pqSett.DipTreshold, Unit.Volts) + ")"));
            group.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatEventSettingsGroupName("SwellLNThreshold"), Localization.GetValueWithUnit(this._pqSett.SwellTreshold * 100, Unit.Percent) + " (" + Localization.GetValueWithUnit(this._pqSett.NominalVoltage * this._pqSett.SwellTreshold, Unit.Volts) + ")"));
            group.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatEventSettingsGroupName("InterruptionThreshold"), Localization.GetValueWithUnit(this._pqSett.InterruptTreshold * 100, Unit.Percent) + " (" + Localization.GetValueWithUnit(this._pqSett.NominalVoltage * this._pqSett.InterruptTreshold, Unit.Volts) + ")"));

            return group;
        }

        /// <summary>
        /// Lists the profile, start and stop times, record length, stop cause, and, when present,
        /// the SD file name, clock source and file version.
        /// </summary>
        private InfoGroup CreateRecordProperties()
        {
            PQRecordProperties pqProps = this._pqProps;

            InfoGroup group = RecordInfo.CreateGroup("RecProp");

            PowerMasterProfileDescriptionProvider profDescProvider = new PowerMasterProfileDescriptionProvider();
            group.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("Profile"), profDescProvider.GetDescription(this._pqSett.Profile.ToString())));

            group.Add(RecordInfo.CreateItem("RecPropStartTime", Localization.GetLongDateTimeWithMs(pqProps.ActualStartTime)));
            group.Add(RecordInfo.CreateItem("RecPropStopTime", Localization.GetLongDateTimeWithMs(pqProps.ActualStopTime)));
            // Snapshot-type records show their length from the time axis. Logged records show the
            // total duration; for example, 1440 intervals × 60 s gives 86400 s. With neither kind
            // and zero intervals, no length item is added.
            if (this._rec.IsRecordWaveformSnapshot || _rec.IsRecordTransient || _rec.IsRecordFastWaveform)
            {
                group.Add(RecordInfo.CreateItem("RecPropSnapshotLen", Localization.GetDurationSnapshot(this._rec.PQTimeAxis.SnapshotLengthMs, this._rec.PQTimeAxis.NumberOfSamples)));
            }
            else if (pqProps.NumberOfIntervals > 0)
            {
                group.Add(RecordInfo.CreateItem("RecPropDuration", Localization.GetDurationLogging(TimeSpan.FromSeconds(pqProps.NumberOfIntervals * pqProps.ActualSettingsUsed.IntervalDuration), (ulong)pqProps.NumberOfIntervals, TimeSpan.FromSeconds(pqProps.ActualSettingsUsed.IntervalDuration))));
            }

            group.Add(RecordInfo.CreateItem("RecPropStopCause", Localization.GetRecordStopCause(pqProps.StopCause)));

            // SD record file name
            if (!String.IsNullOrEmpty(this._pqProps.SDFileName))
            {
                // Path.ChangeExtension replaces the extension, or appends one if there is none;
                // for example, "DATA.BIN" is shown as "DATA.REC".
                group.Add(RecordInfo.CreateItem("RecPropSDFileName", System.IO.Path.ChangeExtension(this._pqProps.SDFileName, "REC")));
            }


            //Clock Synchronization
            if (_pqProps.ClockType == "0")
            {
                // ClockType "0" is listed as RTC and "1" as GPS; any other value adds no clock
                // item.
                group.Add(RecordInfo.CreateItem("ClockSynchronisation", Localization.GetString("RTC")));
            }
            else if (_pqProps.ClockType == "1")
            {
                group.Add(RecordInfo.CreateItem("ClockSynchronisation", Localization.GetString("GPS")));
            }

            // A FileVersion of zero or less adds no item.
            if (this._rec.PQRecordProperties.FileVersion > 0)
            {
                group.Add(new InfoItem(Localization.GetString("FileVersion"), this._rec.PQRecordProperties.FileVersion.ToString()));
            }


            return group;
        }

        /// <summary>
        /// Lists nominal voltage, transformer details, clamps, frequency, sync, wiring, and finally
        /// the three capture flags.
        /// </summary>
        private InfoGroup CreateMeasurementSettings()
        {
            InfoGroup group = RecordInfo.CreateGroup(MeasurementGroupName);

            string uRange = Localization.GetURangeWithLL(this._pqSett.PhaseWiring);
            // The range text depends on the phase wiring and is appended after the voltage with a
            // space.
            group.Add(RecordInfo.CreateItem(FormatMeasurementGroupName("NominalVoltage"), Localization.GetValueWithUnit(this._pqSett.NominalVoltage, Unit.Volts) + " " + uRange));

            // A ratio of exactly 1 adds no item. Otherwise the ratio is shown against one; for
            // example, 100 is shown as "100:1".
            if (this._pqSett.VoltageRatio != 1)
                group.Add(RecordInfo.CreateItem(FormatMeasurementGroupName("PTransformer"), this._pqSett.VoltageRatio + ":1"));

            // Id 1 and id 2 each map to a bracketed tag; any other nonzero id still adds the item,
            // with an empty description.
            if (this._pqSett.TrikotStarFactorId != 0)
            {
                string strFactorDesc = string.Empty;
                if (this._pqSett.TrikotStarFactorId == 1)
                {
                    strFactorDesc = "[trikotnikzvezda]";
                }
                if (this._pqSett.TrikotStarFactorId == 2)
                {
                    strFactorDesc = "[zvezdatrikotnik]";
                }

                group.Add(RecordInfo.CreateItem(FormatMeasurementGroupName("PTransformerConn"), strFactorDesc));
            }

            //PowerMaster ClampInformation          
            PowerMasterClampDataDescriptionProvider descProvider = new PowerMasterClampDataDescriptionProvider();
            // Index 1 holds the phase clamps and index 0 the neutral clamp, so
            // PowerMasterClampData needs at least two entries.
            group.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("I123Clamp"), descProvider.GetDescription(_pqSett.PowerMasterClampData[1]), true));
            group.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("InClamp"), descProvider.GetDescription(_pqSett.PowerMasterClampData[0]), true));

            //Nominal Frequency, Frequency Sync, Wiring
            PowerMasterFrequencyDescriptionProvider freqProv = new PowerMasterFrequencyDescriptionProvider();
            group.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("Frequency"), freqProv.GetDescription(_pqSett.NominalFrequency), false));
            group.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("FrequencySync"), Localization.GetSymbolPhase(_pqSett.FrequencySyncQuantity), false));
            group.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("Connection"), Localization.GetPhaseWiring(_pqSett.PhaseWiring), false));

            // The harmonics, alarm and event capture items are appended last, in that order.
            group.Add(this.SetHarmCapture());
            group.Add(this.SetAlarmCapture());
            group.Add(this.SetEventsCapture());

            return group;
        }

        /// <summary>
        /// A harmonics capture type not matched by the switch leaves captureDesc null, and that
        /// null is passed on to CreateItem.
        /// </summary>
        private InfoItem SetHarmCapture()
        {
            RecHarmonicsIncluded harmCapture = this._pqProps.HarmonicsCaptureType;
            string captureDesc = null;

            switch (harmCapture)
            {
                case RecHarmonicsIncluded.Limited:
                    captureDesc = Localization.GetString("InfoItemHarmLimited");
                    break;
                case RecHarmonicsIncluded.HarmonicsAll:
                    captureDesc = Localization.GetString("InfoItemHarmAll");
                    break;
                case RecHarmonicsIncluded.HarmonicsInterharmonicsAll:
                    captureDesc = Localization.GetString("InfoItemHarmIharmAll");
                    break;
            }

            return RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("HarmCapture"), captureDesc);
        }

        /// <summary>
        /// Shows whether event capture was enabled; this is the same flag that Build uses to decide
        /// on the timeplot event-settings group.
        /// </summary>
        private InfoItem SetEventsCapture()
        {
            string text = Localization.GetString(this._pqProps.EventsCapture ? "EventsTypeEventEnabled" : "EventsTypeEventDisabled");
            return RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("EventsCapture"), text);
        }

        /// <summary>
        /// Shows whether alarm capture was enabled for the record.
        /// </summary>
        private InfoItem SetAlarmCapture()
        {
            string text = Localization.GetString(this._pqProps.AlarmCapture ? "AlarmTypeAlarmsEnabled" : "AlarmTypeAlarmsDisabled");
            return RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("AlarmCapture"), text);
        }

        /// <summary>
        /// Concatenates the prefix and suffix with no separator, producing the resource keys used
        /// for this group's items.
        /// </summary>
        public static string FormatMeasurementGroupName(string suffix)
        {
            return $"{MeasurementGroupName}{suffix}";
        }

        /// <summary>
        /// Works like FormatMeasurementGroupName but with the "EventSettings" prefix.
        /// </summary>
        public static string FormatEventSettingsGroupName(string suffix)
        {
            return $"{EventSettingsGroupName}{suffix}";
        }
    }
}
