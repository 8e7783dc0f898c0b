/*
 * Maps a connected instrument's firmware and build numbers to a concrete set of protocol
 * capabilities and to a device family. Capabilities include block size, length types, command
 * codes and the parser. FromInstrument picks a subclass by firmware version, and by build number
 * for firmware 110 to 119, then attaches the instrument definition to the new object. FriendlyName
 * is built once from that definition and cached. InstrumentDetectedEventArgs wraps either
 * ready-made properties or a raw instrument and stamps its last-connected time when it is created.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.PQ;
using System;

namespace Elsalix.PowerView.Instrument
{
    public class InstrumentDetectedEventArgs : EventArgs
    {
        public InstrumentDetectedEventArgs(InstrumentProperties instrumentModel)
        {
            InstrumentModel = instrumentModel;
            // The passed properties must already carry a PQInstrumentDefinition, or this line
            // throws NullReferenceException; instances obtained from Default have none.
            InstrumentModel.PQInstrumentDefinition.LastConnected = DateTime.Now;
        }

        public InstrumentDetectedEventArgs(PQInstrument pqInstrumentDefinition)
        {
            // Goes through FromInstrument, so a VoltageScanner instrument throws
            // InvalidOperationException here before any timestamp is set.
            InstrumentModel = InstrumentProperties.FromInstrument(pqInstrumentDefinition);
            InstrumentModel.PQInstrumentDefinition.LastConnected = DateTime.Now;
        }

        public InstrumentProperties InstrumentModel { get; }
    }

    public abstract class InstrumentProperties : IInstrumentProperties
    {
        /// <summary>
        /// Each read creates a new PQ92 instance with no PQInstrumentDefinition attached.
        /// </summary>
        public static InstrumentProperties Default => new PQ92InstrumentProperties();

        public abstract IParser GetParser(PortWrapper port);

        public abstract uint BlockSize { get; }

        public abstract TypeCode RecordBlockDataLengthType { get; }

        public abstract bool CanContainMultipleRecords { get; }

        public abstract TypeCode RecordDataLengthType { get; }

        public abstract TypeCode RecordListDataLengthType { get; }

        public abstract bool ReturnsCommandEcho { get; }

        public abstract bool SupportsPartialBlockDownload { get; }

        public abstract bool SupportsVoltageEventGroups { get; }

        public abstract TypeCode GetLengthType(InstrumentCommand instrumentCommand);

        public abstract ushort GetCommandCode(InstrumentCommand instrumentCommand);
        
        public abstract bool SupportsOnlineSnapshot { get; }

        public abstract bool SupportsStopRequest { get; }

        public abstract bool SupportsRemoteConfiguration { get; }

        #region Instrument properties
        /// <summary>
        /// Thresholds are tested from highest down, so the first match wins; for example fw 115
        /// with build 700 gives PQ110_690, fw 115 with build 500 gives PQ110, and fw 95 gives PQ92.
        /// </summary>
        private static InstrumentProperties FromVersion(UInt64 hw, UInt64 fw, Int64 build)
        {
            if (fw >= 120)
            {
                return new PQ120InstrumentProperties();
            }
            else if (fw >= 110)
            {
                if (build >= 690)
                {
                    return new PQ110_690InstrumentProperties();
                }
                else
                {
                    return new PQ110InstrumentProperties();
                }
            }
            else if (fw >= 100)
            {
                return new PQ100InstrumentProperties();
            }
            else if(fw >= 92)
            {
                return new PQ92InstrumentProperties();
            }
            else
            {
                // Firmware below 92 still gets PQ92 properties, by way of Default.
                return Default;
            }
        }

        public static InstrumentProperties FromInstrument(PQInstrument instrument)
        {
            // Rejected before the version lookup, because scanner properties need calibration
            // constants that an instrument definition alone does not provide.
            if (instrument.Family == Family.VoltageScanner)
            {
                throw new InvalidOperationException("Cannot instantiate VoltScanner properties without calib constants");
            }
            
            InstrumentProperties instrumentProperties = FromVersion(instrument.HardwareVersionSimple, instrument.FirmwareVersionSimple, (long)instrument.BuildVersionSimple);
            // FromVersion builds instances through the parameterless constructor, so the
            // definition must be attached here before FriendlyName or the record checks can use
            // it.
            instrumentProperties.PQInstrumentDefinition = instrument;
            return instrumentProperties;
        }
        
        public static Family GetInstrumentFamily(PQInstrument pqDataInstrument)
        {
            return GetInstrumentFamily(pqDataInstrument.HardwareVersionSimple, pqDataInstrument.FirmwareVersionSimple, (long)pqDataInstrument.BuildVersionSimple);
        }

        /// <summary>
        /// These thresholds differ from FromVersion: every firmware of 110 or higher, including
        /// 120, is QualityBox, and build is ignored; fw 100 to 109 is SECULLUM, 92 to 99 is
        /// FieldBox, and below 92 is Unknown even though FromVersion still returns PQ92 properties.
        /// </summary>
        private static Family GetInstrumentFamily(UInt64 hw, UInt64 fw, Int64 build)
        {
            if (fw >= 110)
            {
                return Family.QualityBox;
            }
            else if (fw >= 100)
            {
                return Family.SECULLUM;
            }
            // Previous platform
            if (fw >= 92)
            {
                return Family.FieldBox;
            }
            else
            {
                return Family.Unknown;
            }
        }

        public PQInstrument PQInstrumentDefinition { get; protected set; }

        protected InstrumentProperties()
        {

        }

        public InstrumentProperties(PQInstrument pqInstrumentDefinition)
        {
            PQInstrumentDefinition = pqInstrumentDefinition;
        }
        /// <summary>
        /// With a null Company, family FieldBox and extended firmware "1.2", the result is
        /// "FieldBox Fw1.2"; a non-null Company is prefixed followed by a space.
        /// </summary>
        public static string GetDefaultInstrumentName(PQInstrument pqInstData)
        {
            string name = "";
            if (!(pqInstData.Company is null))
            {
                name = pqInstData.Company + " ";
            }
            name = name + pqInstData.Family.ToString() + " ";
            return name + "Fw" + pqInstData.FirmwareVersionExtended;
        }

        private string _friendlyName = null;

        /// <summary>
        /// Computed on first read and cached, so later changes to PQInstrumentDefinition do not
        /// alter it; a null definition throws on that first read.
        /// </summary>
        public virtual string FriendlyName
        {
            get
            {
                if (_friendlyName is null)
                {
                    _friendlyName = GetDefaultInstrumentName(PQInstrumentDefinition);
                }
                return _friendlyName;
            }
        }

        public abstract bool IsRecordSystem(IntermediateData recordEntry);

        public abstract bool IsRecordSystemValid(IntermediateData recordEntry);

        /// <summary>
        /// Wraps the record properties in a temporary IntermediateData so that the abstract
        /// overload can decide.
        /// </summary>
        public bool IsRecordSystem(PQRecordProperties recProps)
        {
            IntermediateData recordEntry = new IntermediateData();
            recordEntry.EntryNumber = recProps.EntryNumber;
            recordEntry.InstrumentUsed = recProps.ActualInstrumentUsed;
            recordEntry.Properties = recProps;
            // for proper calculations use the actually used settings since recProps.Settings are always connected instrument settings
            recordEntry.Settings = recProps.ActualSettingsUsed;
            return IsRecordSystem(recordEntry);
        }

        public abstract string GetDisplayRecordEntryNumber(IntermediateData recordEntry);
        #endregion
    }
}
