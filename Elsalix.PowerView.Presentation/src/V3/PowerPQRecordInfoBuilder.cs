/*
 * Builds the information display for one record as an ordered series of groups: record properties,
 * measurement settings, then inrush, waveform trigger and event settings when they apply, then
 * instrument and misc. All values come from the record's PQRecordProperties: the instrument used,
 * its settings and its advanced properties. Many groups branch on whether the instrument family is
 * PowerQ. Groups appear in the order they are added to the RecordInfo.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.V3
{
    using RecordInfo = Elsalix.PowerView.Presentation.RecordInfo.RecordInfo;
    using Elsalix.PowerView.Presentation.RecordInfo;
    public class PowerPQRecordInfoBuilder : IRecordInfoBuilder
    {
        private readonly PQDataSingleRecord _rec;

        public PowerPQRecordInfoBuilder(PQDataSingleRecord rec)
        {
            _rec = rec;
        }

        public RecordInfo Build()
        {
            // instr, ss and props all come from the same PQRecordProperties; props is only a
            // shorter alias.
            var instr = _rec.PQRecordProperties.ActualInstrumentUsed;
            var ss = _rec.PQRecordProperties.ActualSettingsUsed;
            var props = _rec.PQRecordProperties;

            var infoData = new RecordInfo(_rec.PQRecordProperties);
            InfoGroup grp;

            // Record Properties
            grp = RecordInfo.CreateRecordPropertiesGroup(_rec);
            infoData.Add(grp);
            
            // Measurement Settings
            grp = RecordInfo.CreateGroup("MeasSettings");
            // For PowerQ, the record type label comes from the key "VSMemory" joined with the
            // advanced property of the same name, e.g. a value X gives the key VSMemoryX.
            if (instr.Family == Family.PowerQ)
            {
                grp.Add(RecordInfo.CreateItem("MeasSettingsUrange",
                        Localization.GetValueWithUnit(ss.NominalVoltage, Unit.Volts)));
                grp.Add(RecordInfo.CreateItem("MeasSettingsFrequency",
                        Localization.GetValueWithUnit(ss.NominalFrequency, Unit.Hertz)));
                grp.Add(RecordInfo.CreateItem("MeasSettingsVSRecordType",
                        Localization.GetString("VSMemory" + props.AdvancedProperties["VSMemory"])));
            }
            else
            {
                PQChannelRatio vr;
                // Other families read voltage ratio index 1, or index 0 when it is the only entry,
                // as the inrush group below does.
                if (ss.VoltageRatios.Count == 1)
                {
                    vr = ss.VoltageRatios[0];
                }
                else
                {
                    vr = ss.VoltageRatios[1];
                }
                string voltageRange;
                // For FirmwareVersionSimple 120u the text is range, volt unit and an LL or LN
                // label, LL only for the two delta wirings tested; e.g. range 400 with
                // P2_2w_DELTA_UL12 gives "400 V" followed by the LL label.
                if (instr.FirmwareVersionSimple == 120u)
                {
                    var voltagePhaseString = ss.PhaseWiring == PhaseWiring.P3_4w_DELTA_IT_UL12_UL31
                            || ss.PhaseWiring == PhaseWiring.P2_2w_DELTA_UL12
                            ? Localization.GetString("VoltagePhaseLL")
                            : Localization.GetString("VoltagePhaseLN");
                    voltageRange = String.Format("{0} {1} {2}", vr.Range,
                        Localization.GetUnit(Unit.Volts), voltagePhaseString);
                }
                else
                {
                    // The ratio prefix appears only when the ratio is not 1, e.g. ratio 100 gives
                    // "100 x " before the range text.
                    voltageRange = (vr.Ratio != 1d ? vr.Ratio + " x " : "")
                            + Localization.GetVoltageRangeFromNominal(vr.Range);
                }

                grp.Add(RecordInfo.CreateItem("MeasSettingsUrange", voltageRange));
            }

            // Scans phases 1 to 3 and stops at the first that has clamp data, e.g. none on phase 1
            // but data on phase 2 uses phase 2; phase 0 is the neutral and is read separately.
            var phaseClamp = (PQClampData) null;
            for (var i = 1; phaseClamp == null && i < 4; i++)
            {
                phaseClamp = ss.GetClampDataByPhaseNumber(i);
            }
            if (phaseClamp != null)
            {
                var phaseClampString = Localization.GetClampData(phaseClamp);
                grp.Add(RecordInfo.CreateItem("MeasSettingsI123Clamp", phaseClampString));
            }

            var neutralClamp = ss.GetClampDataByPhaseNumber(0);
            if (neutralClamp != null)
            {
                var neutralClampString = Localization.GetClampData(neutralClamp);
                grp.Add(RecordInfo.CreateItem("MeasSettingsInClamp", neutralClampString));
            }
            // Frequency sync is listed only when its quantity type is known.
            if (ss.FrequencySyncQuantity.QuantityType != QuantityType.Unknown)
            {
                grp.Add(RecordInfo.CreateItem("MeasSettingsFrequencySync",
                        Localization.GetSymbolPhase(ss.FrequencySyncQuantity)));
            }

            grp.Add(RecordInfo.CreateItem("MeasSettingsConnection",
                    Localization.GetPhaseWiring(ss.PhaseWiring)));
            
            infoData.Add(grp);
            
            // Inrush
            if (_rec.PQRecordProperties.SubType == RecordSubType.Inrush)
            {
                // Find inrush sources.
                var voltageExists = ss.InrushTriggerSources.Find(q => q.QuantityType == QuantityType.Voltage) != null;
                // currentExists matches any source with a positive phase number and currentNExists
                // any with phase number 0; neither checks the quantity type.
                var currentExists = ss.InrushTriggerSources.Find(q => q.PhaseNumber > 0) != null;
                var currentNExists = ss.InrushTriggerSources.Find(q => q.PhaseNumber == 0) != null;

                grp = RecordInfo.CreateGroup("Inrush");
                grp.Add(RecordInfo.CreateItem("InrushInterval",
                    Localization.GetValueWithUnitScaled(ss.IntervalDuration, Unit.Seconds)));
                // A voltage source takes precedence: the level is then shown as voltage only and
                // no current levels are listed, even if current sources are present too.
                if (voltageExists)
                {
                    grp.Add(RecordInfo.CreateItem("InrushTriggerLevel",
                        Localization.GetTriggerLevel(ss.InrushTriggerLevel, QuantityType.Voltage)));
                    // The full scale here is ratio times range of voltage ratio index 1, or index 0
                    // when it is the only entry, for example 100 x 230 gives 23000 V.
                    var ratio = ss.VoltageRatios[ss.VoltageRatios.Count == 1 ? 0 : 1];
                    grp.Add(RecordInfo.CreateInrushLevelInfo("InrushTriggerLevelU",
                        ratio.Ratio * ratio.Range, ss.InrushTriggerLevel, Unit.Volts));
                }
                else
                {
                    grp.Add(RecordInfo.CreateItem("InrushTriggerLevel",
                        Localization.GetTriggerLevel(ss.InrushTriggerLevel, QuantityType.Current)));
                    if (currentExists)
                    {
                        // Phase current full scale is the nominal current of the clamp found by
                        // the phase 1 to 3 scan; the neutral uses the phase 0 clamp.
                        grp.Add(RecordInfo.CreateInrushLevelInfo("InrushTriggerLevelI123", phaseClamp.NominalCurrent,
                            ss.InrushTriggerLevel, Unit.Amps));
                    }
                    if (currentNExists)
                    {
                        grp.Add(RecordInfo.CreateInrushLevelInfo(
                                "InrushTriggerLevelIN", neutralClamp.NominalCurrent, ss.InrushTriggerLevel, Unit.Amps));
                    }
                }
                // Direction, sources and detected quantities are added whichever trigger branch
                // ran.
                grp.Add(RecordInfo.CreateItem("InrushTriggerDirection",
                    Localization.GetTriggerDirection(ss.InrushTriggerDirection)));
                grp.Add(RecordInfo.CreateItem("InrushTriggerSource",
                    Localization.GetCommaSeparatedQuantities(ss.InrushTriggerSources)));
                grp.Add(RecordInfo.CreateItem("InrushTriggerDetected",
                    Localization.GetCommaSeparatedQuantities(ss.InrushTriggerDetected)));
                
                infoData.Add(grp);
            }
            
            // Waveform Trigger
            if (_rec.PQRecordProperties.MainType == RecordMainType.WaveformSnapshotSignaling)
            {
                // The group exists only for WaveformSnapshotSignaling records of subtype Triggered
                // or Transient, and its title follows that subtype.
                if (_rec.PQRecordProperties.SubType == RecordSubType.Triggered
                        || _rec.PQRecordProperties.SubType == RecordSubType.Transient)
                {
                    var grpTitle = _rec.PQRecordProperties.SubType == RecordSubType.Triggered
                            ? "Triggered" : "Transient";
                    grp = RecordInfo.CreateGroup(grpTitle);
                    var customProps = _rec.PQRecordProperties.AdvancedProperties;
                    // unknown is true when the trigger quantity type is not Unknown; only then is
                    // a default unit looked up, otherwise threshold, condition and value show
                    // NotAvailable.
                    var unknown = customProps.TriggerQuantity.QuantityType != QuantityType.Unknown;
                    var unit = unknown ? PQConversion.GetDefaultUnit(customProps.TriggerQuantity.QuantityType) : Unit.Unknown;

                    // A TriggerSource of None is shown as NotAvailable.
                    grp.Add(RecordInfo.CreateItem("WfTriggerSource", customProps.TriggerSource != TriggerSource.None
                        ? Localization.GetTriggerSource(customProps.TriggerSource) : Localization.NotAvailable));
                    // The threshold row is added only for spectrum triggers.
                    if (customProps.TriggerSource == TriggerSource.Spectrum)
                    {
                        grp.Add(RecordInfo.CreateItem("WfTriggerThreshold", unknown
                            ? Localization.GetValueWithUnit(customProps.TriggerThresholdValue, unit)
                                    : Localization.NotAvailable));
                    }
                    grp.Add(RecordInfo.CreateItem("WfTriggerCondition", unknown
                        ? Localization.GetSymbolPhase(customProps.TriggerQuantity, DisplayFormatting.PlainText, null)
                                : Localization.NotAvailable));
                    // The value label is assembled here, with the spectrum source name in
                    // parentheses for spectrum triggers, and passed to InfoItem directly.
                    var trigLevelLabel = Localization.GetString("InfoItemWfTriggerValue");
                    if (customProps.TriggerSource == TriggerSource.Spectrum)
                    {
                        trigLevelLabel += " (" + Localization.GetTriggerSource(TriggerSource.Spectrum) + ")";
                    }
                    grp.Add(new InfoItem(
                            trigLevelLabel, unknown
                                    ? Localization.GetValueWithUnit(customProps.TriggerValue, unit)
                                    : Localization.NotAvailable));
                    
                    infoData.Add(grp);
                }
            }
            
            // Default event settings
            if (ss.SwellPercentage > 0 || ss.DipPercentage > 0 || ss.InterruptPercentage > 0)
            {
                // Added only when at least one of the swell, dip or interrupt percentages is
                // positive.
                grp = RecordInfo.CreateGroup("EventSettings");
                grp.Add(RecordInfo.CreateItem("EventSettingsNominalVoltage",
                        Localization.GetValueWithUnit(ss.NominalVoltage, Unit.Volts)));
                if (instr.Family == Family.PowerQ)
                {
                    // PowerQ thresholds are read from advanced properties by key.
                    grp.Add(RecordInfo.CreateItem("EventSettingsDipLNThreshold", RecordInfo.GetAdvancedProperties(props, "VSDipLN", Unit.Volts)));
                    grp.Add(RecordInfo.CreateItem("EventSettingsSwellLNThreshold", RecordInfo.GetAdvancedProperties(props, "VSSwellLN", Unit.Volts)));
                    grp.Add(RecordInfo.CreateItem("EventSettingsTransLNThreshold", RecordInfo.GetAdvancedProperties(props, "VSTransLN", Unit.Volts)));
                    grp.Add(RecordInfo.CreateItem("EventSettingsSwellNGThreshold", RecordInfo.GetAdvancedProperties(props, "VSSwellNG", Unit.Volts)));
                    grp.Add(RecordInfo.CreateItem("EventSettingsTransNGThreshold", RecordInfo.GetAdvancedProperties(props, "VSTransNG", Unit.Volts)));
                    grp.Add(RecordInfo.CreateItem("EventSettingsHighFreqThreshold", RecordInfo.GetAdvancedProperties(props, "VSHFreq", Unit.Hertz)));
                    grp.Add(RecordInfo.CreateItem("EventSettingsLowFreqThreshold", RecordInfo.GetAdvancedProperties(props, "VSLFreq", Unit.Hertz)));
                }
                else
                {
                    // Other families pass thresholds as percentages of nominal voltage: dip 10
                    // gives 90, swell 10 gives 110, and interrupt 5 stays 5, each with the nominal
                    // voltage, e.g. 230 V.
                    grp.Add(RecordInfo.CreateItem("EventSettingsDipThreshold", RecordInfo.FormatThreshold(100 - ss.DipPercentage, ss.NominalVoltage, Unit.Volts)));
                    grp.Add(RecordInfo.CreateItem("EventSettingsSwellThreshold", RecordInfo.FormatThreshold(100 + ss.SwellPercentage, ss.NominalVoltage, Unit.Volts)));
                    grp.Add(RecordInfo.CreateItem("EventSettingsInterruptionThreshold", RecordInfo.FormatThreshold(ss.InterruptPercentage, ss.NominalVoltage, Unit.Volts)));
                }
                infoData.Add(grp);
            }
            
            // Instrument
            grp = RecordInfo.CreateGroup("Instrument");
            grp.Add(RecordInfo.CreateItem("InstrumentModel", instr.Name));
            // PowerQ instruments show only the model name.
            if (instr.Family != Family.PowerQ)
            {
                grp.Add(RecordInfo.CreateItem("InstrumentVersion", Localization.GetInstrumentHwFw(instr)));    
                grp.Add(RecordInfo.CreateItem("InstrumentSerial", instr.SerialNumber));
                grp.Add(RecordInfo.CreateItem("InstrumentUserData", instr.UserData));
            }
            infoData.Add(grp);
            
            // Misc
            grp = RecordInfo.CreateGroup("Misc");
            // Download details are always added, as the last group.
            grp.Add(RecordInfo.CreateItem("MiscDownloadTime", Localization.GetLongDateTimeWithMs(props.DateDownloaded)));
            grp.Add(RecordInfo.CreateItem("MiscDownloadUser", props.DownloadedBy));
            grp.Add(RecordInfo.CreateItem("MiscDownloadVersion", props.DownloadedWith));
            grp.Add(RecordInfo.CreateItem("MiscWindowsVersion", props.DownloadedUsingWindowsVersion));
            infoData.Add(grp);
            
            return infoData;
        }
    }
}
