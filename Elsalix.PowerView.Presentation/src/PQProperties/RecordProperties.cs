/*
 * Presents one PQDataSingleRecord as a set of properties for a property grid, grouped by
 * GlobalizedCategory and turned into display text through Localization. The constructor accepts
 * any object but only uses a PQDataSingleRecord. From it, it keeps the record, its
 * PQRecordProperties and its time axis, rewrites the stop time when the stored duration is
 * negative, and wraps each clamp entry of the settings actually used. Almost every getter then
 * reads through pqRecProperties, either directly or via the instrument and settings it reports as
 * actually used, so values are fetched on each read rather than copied in. Name, RecordedBy and
 * Description are the only setters, and they write straight into the record. Callers should test
 * IsValidData before reading anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.PQProperties
{
    /// <summary>
    /// Grid view of a single record, combining its properties, the instrument, settings and site
    /// actually used, its time axis and its clamp data.
    /// </summary>
    public class RecordProperties : GlobalizedProperties
    {
        /// <summary>
        /// Set only by the constructor, and only when its input is a PQDataSingleRecord; otherwise
        /// it stays null.
        /// </summary>
        private PQDataSingleRecord pqSingleRec;
        /// <summary>
        /// Source for nearly every getter and the target of the three setters; whether it is null
        /// is exactly what IsValidData reports.
        /// </summary>
        private PQRecordProperties pqRecProperties;
        /// <summary>
        /// Never null after a successful construction from a record, because a missing axis is
        /// replaced by an empty PQTimeAxis.
        /// </summary>
        private PQTimeAxis pqCommonAxis;
        /// <summary>
        /// Filled once in the constructor, so clamp entries added to or removed from the settings
        /// afterwards do not show up here.
        /// </summary>
        private List<ClampDataProperties> _clampDataList;

        #region Property getters

        /// <summary>
        /// Shared by SiteID and SubSiteID; the comparison is ordinal and case-sensitive, and any ID
        /// that differs from the placeholder is returned as it stands.
        /// </summary>
        private string idWrapper(string id)
        {
            // The placeholder ID of PQInstrument.Unknown is shown as localized "unknown" text
            // instead of the raw ID.
            return id == PQInstrument.Unknown.ID ? Localization.GetString("IdUnknown") : id;
        }
        
        /// <summary>
        /// Resolved on every read, so the grid always reflects the instrument the record currently
        /// references.
        /// </summary>
        private PQInstrument pqInstDefinition
        {
            get { return pqRecProperties.ActualInstrumentUsed; }
        }

        /// <summary>
        /// Read through on every access in the same way as pqInstDefinition; it feeds the
        /// MeasurementSettings and EventSettings categories.
        /// </summary>
        private PQRecordSetting pqMeasSettings
        {
            get { return pqRecProperties.ActualSettingsUsed; }
        }

        private PQSite pqSiteDefinition
        {
            get { return pqRecProperties.ActualSiteUsed; }
        }

        /// <summary>
        /// Has no setter, so the grid shows it read-only, like every property here except Name,
        /// RecordedBy and Description.
        /// </summary>
        [GlobalizedCategory("BasicInfo")]
        public string ID
        {
            get { return pqRecProperties.ID; }
        }

        [GlobalizedCategory("BasicInfo")]
        public string Name
        {
            // A grid edit goes through the setter below straight into the wrapped record's
            // properties, so it changes the record itself, not a copy held here.
            get { return pqRecProperties.Name; }
            set { pqRecProperties.Name = value; }
        }

        [GlobalizedCategory("BasicTypeInfo")]
        public string MainType
        {
            // The stored type is not shown raw; Localization maps it to text in the current
            // language, as it also does for SubType, RecordComplexity and StopCause.
            get { return Localization.GetRecordMainType(pqRecProperties.MainType); }
        }

        [GlobalizedCategory("BasicTypeInfo")]
        public string SubType
        {
            get { return Localization.GetRecordSubType(pqRecProperties.SubType); }
        }

        [GlobalizedCategory("BasicTypeInfo")]
        public string RecordComplexity
        {
            get { return Localization.GetRecordComplexity(pqRecProperties.RecordComplexity); }
        }
        
        /// <summary>
        /// DateConverter decides how each of the DateTime properties that carry it is turned into
        /// grid text.
        /// </summary>
        [GlobalizedCategory("RecordTimes")]
        [System.ComponentModel.TypeConverter(typeof(DateConverter))]
        public DateTime ProgramStartTime
        {
            get
            {
                return pqRecProperties.ProgramStartTime;
            }
        }

        [GlobalizedCategory("RecordTimes")]
        [System.ComponentModel.TypeConverter(typeof(DateConverter))]
        public DateTime ProgramStopTime
        {
            get
            {
                return pqRecProperties.ProgramStopTime;
            }
        }

        [GlobalizedCategory("RecordTimes")]
        [System.ComponentModel.TypeConverter(typeof(DateConverter))]
        public DateTime ActualStartTime
        {
            get
            {
                return pqRecProperties.ActualStartTime;
            }
        }

        [GlobalizedCategory("RecordTimes")]
        [System.ComponentModel.TypeConverter(typeof(DateConverter))]
        public DateTime ActualStopTime
        {
            // This may be the value the constructor wrote when the stored duration was negative,
            // taken from the last time-axis timestamp instead of the original stop time.
            get { return pqRecProperties.ActualStopTime; }
        }

        [GlobalizedCategory("RecordTimes")]
        [System.ComponentModel.TypeConverter(typeof(DateConverter))]
        public DateTime DateCreated
        {
            get { return pqRecProperties.DateCreated; }
        }

        [GlobalizedCategory("RecordTimes")]
        [System.ComponentModel.TypeConverter(typeof(DateConverter))]
        public DateTime DateDownloaded
        {
            get { return pqRecProperties.DateDownloaded; }
        }

        [GlobalizedCategory("RecordTimes")]
        [System.ComponentModel.TypeConverter(typeof(DateConverter))]
        public DateTime InrushTriggerTime
        {
            get
            {
                return pqRecProperties.InrushTriggerTime;
            }
        }

        [GlobalizedCategory("Misc")]
        public string RecordedBy
        {
            get { return pqRecProperties.RecordedBy; }
            // Like Name, the setter writes directly into the record's properties.
            set { pqRecProperties.RecordedBy = value; }
        }

        [GlobalizedCategory("Misc")]
        public string DownloadedBy
        {
            get { return pqRecProperties.DownloadedBy; }
        }

        [GlobalizedCategory("Misc")]
        public string DownloadedWith
        {
            get { return pqRecProperties.DownloadedWith; }
        }

        [GlobalizedCategory("Misc")]
        public string DownloadedUsingWindowsVersion
        {
            get 
            {
                return pqRecProperties.DownloadedUsingWindowsVersion;
            }
        }

        /// <summary>
        /// Customer belongs to the settings but is grouped under Misc instead of
        /// MeasurementSettings.
        /// </summary>
        [GlobalizedCategory("Misc")]
        public string Customer
        {
            // Reads the settings directly, with the same source as the private pqMeasSettings
            // getter.
            get { return pqRecProperties.ActualSettingsUsed.Customer; }
        }

        [GlobalizedCategory("Misc")]
        public string Description
        {
            get { return pqRecProperties.Description; }
            set { pqRecProperties.Description = value; }
        }

        [GlobalizedCategory("Misc")]
        public ulong NumberOfEvents
        {
            // The cast gives the grid an unsigned value whatever numeric type the record stores;
            // NumberOfIntervals and NumberOfSamples do the same.
            get { return (ulong)pqRecProperties.NumberOfEvents; }
        }

        [GlobalizedCategory("Misc")]
        public ulong NumberOfIntervals
        {
            get { return (ulong)pqRecProperties.NumberOfIntervals; }
        }

        [GlobalizedCategory("Misc")]
        public string DownloadedAsEntryNo
        {
            get
            {
                // The system-record tag is added only for display; the stored entry number is not
                // changed.
                var entryNo = pqRecProperties.DownloadedAsEntryNo;

                // For system records, display downloaded from number and System Record text (MPW2-1033)
                if (pqRecProperties.IsRecordSystem)
                    entryNo += " " + Localization.SystemRecordTag;

                return entryNo;
            }
        }

        [GlobalizedCategory("Misc")]
        public string StandardEntryNo
        {
            get
            {
                // Always the plain number, unlike DownloadedAsEntryNo, which can carry an appended
                // tag.
                return pqRecProperties.EntryNumber.ToString();
            }
        }

        [GlobalizedCategory("Misc")]
        public string CircularRecordFirstIpNumber
        {
            get
            {
                // Non-circular records show "not applicable", because their first-IP number has no
                // meaning.
                return
                    pqRecProperties.IsRecordCircular
                    ? pqRecProperties.CircularRecordFirstIpNumber.ToString()
                    : Localization.NotApplicable;
            }
        }

        [GlobalizedCategory("Misc")]
        public string StopCause
        {
            get { return Localization.GetRecordStopCause(pqRecProperties.StopCause); }
        }

        [GlobalizedCategory("Misc")]
        public string SiteID
        {
            // Both site IDs pass through idWrapper, so the unknown placeholder is shown as
            // localized text rather than as the raw ID.
            get { return idWrapper(pqRecProperties.SiteID); }
        }

        [GlobalizedCategory("Misc")]
        public string SubSiteID
        {
            get { return idWrapper(pqRecProperties.SubSiteID); }
        }

        [GlobalizedCategory("Misc")]
        public IList<NameValuePair<string>> InternalProperties
        {
            // Returns whatever list AdvancedProperties exposes, with no copy made here.
            get { return pqRecProperties.AdvancedProperties.Properties; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string InstrumentID
        {
            // Taken from the record itself, while the rest of this category comes from the
            // instrument the record reports as actually used.
            get { return pqRecProperties.InstrumentID; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string InstrumentName
        {
            // Reads through pqInstDefinition, so it reflects the instrument referenced at the time
            // the grid asks.
            get { return pqInstDefinition.Name; }
        }
        
        [GlobalizedCategory("InstrumentDefinition")]
        public string Model
        {
            get { return pqInstDefinition.Model; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string Company
        {
            get { return pqInstDefinition.Company; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string SerialNumber
        {
            get { return pqInstDefinition.SerialNumber; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public ulong HardwareVersionSimple
        {
            get { return pqInstDefinition.HardwareVersionSimple; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public ulong FirmwareVersionSimple
        {
            get { return pqInstDefinition.FirmwareVersionSimple; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string HardwareVersionExtended
        {
            get { return pqInstDefinition.HardwareVersionExtended; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string FirmwareVersionExtended
        {
            get { return pqInstDefinition.FirmwareVersionExtended; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string BuildNumber
        {
            // Shown as BuildNumber but read from BuildVersionExtended.
            get { return pqInstDefinition.BuildVersionExtended; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string FunctionCode
        {
            get
            {
                // When the instrument has no function code, localized "not available" text is
                // shown instead of a formatted zero.
                if (pqInstDefinition.FunctionCodeSpecified)
                {
                    // X4 gives upper-case hex padded to at least four digits, so a code of 26
                    // shows as "001A" and 74565 shows as "12345".
                    return String.Format("{0:X4}", pqInstDefinition.FunctionCode);
                }
                return Localization.NotAvailable;
            }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string UserData
        {
            get { return pqInstDefinition.UserData; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        [System.ComponentModel.TypeConverter(typeof(DateConverter))]
        public DateTime DateManufactured
        {
            get { return pqInstDefinition.DateManufactured; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        [System.ComponentModel.TypeConverter(typeof(DateConverter))]
        public DateTime LastConnected
        {
            get { return pqInstDefinition.LastConnected; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string LastConnectionType
        {
            get { return pqInstDefinition.LastConnectionType; }
        }

        [GlobalizedCategory("InstrumentDefinition")]
        public string InstrumentDescription
        {
            get { return pqInstDefinition.Description; }
        }

        [GlobalizedCategory("MeasurementSettings")]
        public string SettingsID
        {
            // Like InstrumentID, this ID comes from the record itself, while the other settings
            // values come from the settings actually used.
            get { return pqRecProperties.SettingsID; }
        }

        [GlobalizedCategory("MeasurementSettings")]
        public string MeasurementType
        {
            // This and most of the following values come from pqMeasSettings, so each read
            // resolves the settings actually used.
            get { return pqMeasSettings.MeasurementType; }
        }

        [GlobalizedCategory("MeasurementSettings")]
        public IList<PQChannelRatio> VoltageRatios
        {
            get { return pqMeasSettings.VoltageRatios; }
        }

        [GlobalizedCategory("MeasurementSettings")]
        public IList<PQChannelRatio> CurrentRatios
        {
            get { return pqMeasSettings.CurrentRatios; }
        }

        [GlobalizedCategory("MeasurementSettings")]
        public Double NominalVoltage
        {
            get { return pqMeasSettings.NominalVoltage; }
        }

        [GlobalizedCategory("MeasurementSettings")]
        public Double NominalCurrent
        {
            get { return pqMeasSettings.NominalCurrent; }
        }

        [GlobalizedCategory("MeasurementSettings")]
        public Double NominalFrequency
        {
            get { return pqMeasSettings.NominalFrequency; }
        }

        [GlobalizedCategory("MeasurementSettings")]
        public string SnapshotFrequency
        {
            // The frequency is read from the record's properties, not from pqMeasSettings. Any
            // value of 1 Hz or less, such as 0.25, shows the empty-table placeholder. Above that,
            // "#.###" prints at most three decimals and no trailing zeros, so 50 gives "50" and
            // 12.5 gives "12.5", each followed by the localized hertz unit.
            get
            {
                // p10: Time base. Possible values are:
                //    0.25 Hz (4s ) - snapshot frequency is not configurable
                //    12.5 Hz (80ms) - snapshot frequency is not configurable
                //    50.0 Hz (20ms) - snapshot frequency is configurable

                return pqRecProperties.SnapshotFrequencyHz > 1
                    ? String.Format("{0:#.###} {1}", pqRecProperties.SnapshotFrequencyHz, Localization.GetUnit(Elsalix.PowerView.PQ.Unit.Hertz))
                    : Localization.EmptyRmsTableEntry;
            }
        }


        [GlobalizedCategory("MeasurementSettings")]
        public string WiringConfiguration
        {
            get { return Localization.GetWiringConfiguration(pqMeasSettings.WiringConfiguration); }
        }

        [GlobalizedCategory("MeasurementSettings")]
        public string PhaseWiring
        {
            get { return Localization.GetPhaseWiring(pqMeasSettings.PhaseWiring); }
        }

        [GlobalizedCategory("MeasurementSettings")]
        public string SyncType
        {
            get { return Localization.GetRecordSyncType(pqMeasSettings.SyncType); }
        }

        [GlobalizedCategory("MeasurementSettings")]
        public string Profile
        {
            // The profile value from the record's properties is shown through its own ToString,
            // with no localization.
            get { return pqRecProperties.Profile.ToString(); }
        }
        
        [GlobalizedCategory("MeasurementSettings")]
        public ulong InrushPretriggerIntervals
        {
            // Both inrush interval counts are passed on unchanged from the settings actually used.
            get { return pqMeasSettings.InrushPretriggerIntervals; }
        }

        [GlobalizedCategory("MeasurementSettings")]
        public ulong InrushTotalIntervals
        {
            get { return pqMeasSettings.InrushTotalIntervals; }
        }

        [GlobalizedCategory("MeasurementSettings")]
        public Double IntervalDuration
        {
            get { return pqMeasSettings.IntervalDuration; }
        }

        [GlobalizedCategory("EventSettings")]
        public string SwellThreshold
        {
            // The setting holds the excess above nominal, so a SwellPercentage of 10 shows as 110
            // %.
            get { return Localization.GetValueWithUnit(100 + pqMeasSettings.SwellPercentage, Elsalix.PowerView.PQ.Unit.Percent); }
        }
        
        [GlobalizedCategory("EventSettings")]
        public string DipThreshold
        {
            // The setting holds the drop below nominal, so a DipPercentage of 10 shows as 90 %.
            get { return Localization.GetValueWithUnit(100 - pqMeasSettings.DipPercentage, Elsalix.PowerView.PQ.Unit.Percent); }
        }

        [GlobalizedCategory("EventSettings")]
        public string InterruptionThreshold
        {
            // Unlike swell and dip, this percentage is shown as stored, with no offset from 100.
            get { return Localization.GetValueWithUnit(pqMeasSettings.InterruptPercentage, Elsalix.PowerView.PQ.Unit.Percent); }
        }

        [GlobalizedCategory("Misc")]
        public List<ClampDataProperties> ClampData
        {
            // Null when the settings carry no clamp data, and also when the constructor received
            // something that is not a record.
            get { return _clampDataList; }
        }

        [GlobalizedCategory("TimeAxisData")]
        public string QuantityType
        {
            // When the record had no time axis, this and the other TimeAxisData getters show
            // whatever a new PQTimeAxis holds by default.
            get { return Localization.GetQuantityType(pqCommonAxis.QuantityType); }
        }

        [GlobalizedCategory("TimeAxisData")]
        public string Unit
        {
            get { return Localization.GetUnitName(pqCommonAxis.Unit); }
        }

        [GlobalizedCategory("TimeAxisData")]
        public string UnitPrefix
        {
            get { return Localization.GetUnitPrefixName(pqCommonAxis.UnitPrefix); }
        }
        
        [GlobalizedCategory("TimeAxisData")]
        public ulong NumberOfSamples
        {
            get { return (ulong)pqCommonAxis.NumberOfSamples; }
        }

        [GlobalizedCategory("TimeAxisData")]
        public Double SnapshotLengthMs
        {
            // Shown as the raw number from the axis, without a unit string.
            get { return pqCommonAxis.SnapshotLengthMs; }
        }

        [GlobalizedCategory("TimeAxisData")]
        public string Representation
        {
            get { return Localization.GetRepresentation(pqCommonAxis.Representation); }
        }

        #endregion

        /// <summary>
        /// Anything but a PQDataSingleRecord leaves every field null, so IsValidData returns false
        /// and no getter may be read.
        /// </summary>
        public RecordProperties(object pqRecProps)
        {
            // The logging call runs before the type check, so it happens even when the input is
            // rejected.
            Log.ConstructorStarted(this);
            
            // Any other input, null included, skips the whole body and leaves every field null.
            if (pqRecProps != null && (pqRecProps is PQDataSingleRecord))
            {
                pqSingleRec = (PQDataSingleRecord)pqRecProps;
                // The steps below dereference this without a check, so a record without properties
                // throws during construction instead of yielding an invalid object.
                pqRecProperties = pqSingleRec.PQRecordProperties;

                // A negative duration means the stored stop time is before the start. The stop
                // time is then replaced with the last time-axis timestamp, and this changes the
                // record itself, not just the display.
                if (pqRecProperties.Duration.CompareTo(System.TimeSpan.Zero) < 0 && pqSingleRec.PQTimeAxis != null)
                {
                    // Update stop time
                    pqRecProperties.ActualStopTime = pqSingleRec.PQTimeAxis.ActualDateTime.LastOrDefault();
                }

                if (pqSingleRec != null)
                {
                    // The axis is taken after the stop-time step; when the axis is null here, the
                    // next step replaces it with an empty one.
                    pqCommonAxis = pqSingleRec.PQTimeAxis;
                }

                // An empty time axis stands in for a missing one so the TimeAxisData getters don't
                // dereference null.
                if (pqCommonAxis == null)
                {
                    pqCommonAxis = new PQTimeAxis();
                }

                // Null clamp data in the settings leaves _clampDataList null, while an empty
                // collection gives an empty list that is not null.
                if (pqRecProperties.ActualSettingsUsed.ClampData != null)
                {
                    _clampDataList = new List<ClampDataProperties>();
                    foreach (var clampData in pqRecProperties.ActualSettingsUsed.ClampData)
                    {
                        // One wrapper per clamp entry, in the order the settings enumerate them.
                        _clampDataList.Add(new ClampDataProperties(clampData));
                    }
                }
            }
        }

        /// <summary>
        /// Because a record without properties throws earlier in the constructor, this is true
        /// exactly when the constructor received a PQDataSingleRecord.
        /// </summary>
        public override bool IsValidData()
        {
            return pqRecProperties != null;
        }
    }
}
