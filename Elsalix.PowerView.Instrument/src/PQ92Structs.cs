/*
 * Converts structs read from instruments with firmware below 10 into IntermediateData and
 * PQDataSingleRecord objects. PQ92Structs hands out a new nested wrapper for each struct kind.
 * Each wrapper stores one PQ92Native struct in AcceptRawObject and converts it in ReturnPqData for
 * record headers or in ReturnPqRecord for recorded data. A header is parsed as REC_ENTRY first,
 * which sets main type, subtype, wiring, ratios and nominal frequency, and then as REC_SPEC, which
 * reads those values to build channel definitions and interval settings. In the data stream,
 * REC_START resets the shared stateData channel and event counters; each interval or event struct
 * then uses those counters, the channel definitions and stateData.Scaling to place its values.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// This combines the structures retrieved from the instrument prior to firmware 10.
    /// </summary>
    class PQ92Structs : BaseStructs 
    {
        #region NativeData accessors
        /// <summary>
        /// Every accessor builds a new wrapper on each call, so a caller never gets a struct value
        /// left over from an earlier read. The nested classes are protected, so types deriving from
        /// PQ92Structs can extend them.
        /// </summary>
        public override NativeData GetRecEntry()
        {
            return new BaseRecEntry();
        }
        public override NativeData GetRecSpec()
        {
            return new BaseRecSpec();
        }
        public override NativeData GetRecStart()
        {
            return new BaseRecStart();
        }
        public override NativeData GetRecEnd()
        {
            return new BaseRecEnd();
        }
        public override NativeData GetRecVEvent()
        {
            return new BaseRecVEvent();
        }
        public override NativeData GetIpStart()
        {
            return new BaseIpStart();
        }
        public override NativeData GetIpStartExt()
        {
            return new BaseIpStartExt();
        }
        public override NativeData GetIpStartEN50160()
        {
            return new BaseIpStartEN50160();
        }
        public override NativeData GetIpRec()
        {
            return new BaseIpRec();
        }
        public override NativeData GetIpRecExt()
        {
            return new BaseIpRecExt();
        }
        public override NativeData GetIpRecEN50160()
        {
            return new BaseIpRecEN50160();
        }
        public override NativeData GetInstData()
        {
            return new BaseInstData();
        }

        /// <summary>
        /// Throws NotImplementedException on every call, so callers must not request extended
        /// instrument data from this struct set.
        /// </summary>
        public override NativeData GetInstDataExt()
        {
            throw new NotImplementedException("Extended inst. data is not supported for firmware under 10.");
        }

        public override NativeData GetWfStart()
        {
            return new BaseWfStart();
        }

        public override NativeData GetPowLogEn()
        {
            return new BasePowLogEn();
        }

        /// <summary>
        /// Marshal.SizeOf on a default instance gives each struct's unmanaged, marshalled size, and
        /// the two sizes are added to give the length of one record-list item. The sum is cast to
        /// ushort, so a total above 65535 would wrap instead of failing.
        /// </summary>
        public override ushort GetSingleRecordListItemLength()
        {
            var recEntry = new PQ92Native.REC_ENTRY();
            var recSpec = new PQ92Native.REC_SPEC();
            return (ushort)(Marshal.SizeOf(recEntry) + Marshal.SizeOf(recSpec));
        }

        /// <summary>
        /// Both circular interval accessors throw NotImplementedException, unlike the accessors
        /// above, which all return a wrapper.
        /// </summary>
        public override INativeData GetCircularIpMiddleRecEnd()
        {
            throw new NotImplementedException("Circular ip not implemented for fw versions under 11.");
        }

        public override INativeData GetCircularEN50160IpMiddleRecEnd()
        {
            throw new NotImplementedException("Circular ip not implemented for fw versions under 11.");
        }
        #endregion

        #region Base struct classes
        /// <summary>
        /// Wraps INSTDATA for header reads: ReturnPqData turns the stored struct into a
        /// PQInstrument on the intermediate data, while ReturnPqRecord throws
        /// NotImplementedException, so this wrapper must not be used on the record stream.
        /// </summary>
        protected class BaseInstData : NativeData
        {
            PQ92Native.INSTDATA INSTDATA;
            protected override Type GetNativeType()
            {
                return typeof(PQ92Native.INSTDATA);
            }

            /// <summary>
            /// The unboxing cast throws InvalidCastException unless rawObject is a boxed INSTDATA,
            /// the type that GetNativeType reports.
            /// </summary>
            protected override void AcceptRawObject(object rawObject)
            {
                INSTDATA = (PQ92Native.INSTDATA)rawObject;
            }

            protected override void ReturnPqData(IntermediateData pqIntermediateData)
            {
                pqIntermediateData.InstrumentUsed = GetInstrumentData(INSTDATA);
            }

            protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                throw new NotImplementedException();
            }

            protected override ushort Cookie()
            {
                return 0;
            }

            #region Helpers
            /// <summary>
            /// Public and virtual so that BaseRecEntry can reuse it by passing an INSTDATA built
            /// from REC_ENTRY fields. Version numbers are split into tens and units: a hw_version
            /// of 23 becomes "2.3" and 105 becomes "10.5", while the simple fields keep the raw
            /// number. LastConnected is stamped with the local time of the call.
            /// </summary>
            public virtual PQInstrument GetInstrumentData(PQ92Native.INSTDATA INSTDATA)
            {
                var instrumentUsed = new PQInstrument()
                {
                    Model = INSTDATA.instrument,
                    Company = INSTDATA.firm_data,
                    SerialNumber = INSTDATA.serial_no,
                    UserData = INSTDATA.user_data,
                    LastConnected = DateTime.Now,
                    HardwareVersionSimple = INSTDATA.hw_version,
                    FirmwareVersionSimple = INSTDATA.fw_version,
                    HardwareVersionExtended = $"{INSTDATA.hw_version / 10:D}.{INSTDATA.hw_version % 10:D}",
                    FirmwareVersionExtended = $"{INSTDATA.fw_version / 10:D}.{INSTDATA.fw_version % 10:D}",
                    DateManufactured = INSTDATA.production_date.GetDateTime(),
                    Description = ""
                };
                // Family is assigned before Name is computed, so GetDefaultInstrumentName receives
                // an instrument whose Family is already set.
                instrumentUsed.Family = InstrumentProperties.GetInstrumentFamily(instrumentUsed);
                instrumentUsed.Name = InstrumentProperties.GetDefaultInstrumentName(instrumentUsed);
                return instrumentUsed;
            }
            #endregion
        }
        /// <summary>
        /// Parses one record's REC_ENTRY header into fresh Settings and Properties on the
        /// intermediate data. The helpers are virtual, so later struct sets can change single steps
        /// while GetPQIntermediateData keeps their order.
        /// </summary>
        protected class BaseRecEntry : NativeData
        {
            protected PQ92Native.REC_ENTRY REC_ENTRY;

            protected override Type GetNativeType()
            {
                return typeof(PQ92Native.REC_ENTRY);
            }

            protected override void AcceptRawObject(object rawObject)
            {
                REC_ENTRY = (PQ92Native.REC_ENTRY)rawObject;
            }

            /// <summary>
            /// stateData.CurrentRecordNo becomes the EntryNumber of the parsed record, so it must
            /// already hold the number of the record being read.
            /// </summary>
            protected override void ReturnPqData(IntermediateData pqIntermediateData)
            {
                GetPQIntermediateData(pqIntermediateData, stateData.CurrentRecordNo);
            }
            #region Unused
            protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                throw new NotImplementedException();
            }
            #endregion
            protected override ushort Cookie()
            {
                return 0;
            }

            #region Helpers
            /// <summary>
            /// Traced through the mask: rec_type 0x0501 masks to 0x0500 and maps to IP; 0x0351
            /// masks to 0x0300 and maps to IPEn50160Standard; 0x1100 masks to 0x0100 and maps to
            /// IP. Bit 12 lies outside 0xEF00 and is read only by GetRecordSubType.
            /// </summary>
            protected RecordMainType GetRecordMainType()
            {
                // Only the bits in 0xEF00 take part, and the masked value must equal one listed
                // key exactly. Any other combination maps to no main type.
                return FlagsMapper.MapSingleExact<RecordMainType>(REC_ENTRY.rec_type & 0b1110_1111_0000_0000,
                    Fmap.Get<RecordMainType>(0b0000_0001_0000_0000, RecordMainType.IP),
                    Fmap.Get<RecordMainType>(0b0000_0101_0000_0000, RecordMainType.IP),
                    Fmap.Get<RecordMainType>(0b0000_0010_0000_0000, RecordMainType.Transient),
                    Fmap.Get<RecordMainType>(0b0000_0011_0000_0000, RecordMainType.IPEn50160Standard),
                    Fmap.Get<RecordMainType>(0b0000_0111_0000_0000, RecordMainType.IPStandardPLT),
                    Fmap.Get<RecordMainType>(0b1000_0000_0000_0000, RecordMainType.EnergyAndLog),
                    Fmap.Get<RecordMainType>(0b0010_0000_0000_0000, RecordMainType.VoltageEventTable),
                    Fmap.Get<RecordMainType>(0b0100_0000_0000_0000, RecordMainType.AlarmTable));
            }
            protected virtual RecordSubType GetRecordSubType(IntermediateData pqIntermediateData)
            {
                // The key keeps bit 12 and bits 4 to 7. For example, rec_type 0x0351 gives key
                // 0x0050, which is not in the first table, so the second lookup runs and, because
                // the main type is not Transient, the result is RmsU. A key of zero gives Rms for
                // Transient records and Continuous for all others.
                uint key = (uint)(REC_ENTRY.rec_type & 0b0001_0000_1111_0000);
                var flags =
                    FlagsMapper.MapSingleExact<RecordSubType>(key,
                    Fmap.Get<RecordSubType>(0b0000_0000_0001_0000, RecordSubType.Ip),
                    Fmap.Get<RecordSubType>(0b0000_0000_0010_0000, RecordSubType.Wf),
                    Fmap.Get<RecordSubType>(0b0000_0000_0011_0000, RecordSubType.RmsCont),
                    Fmap.Get<RecordSubType>(0b0000_0000_0110_0000, RecordSubType.WfEvent));
                // A result of 0 from the first lookup means the key matched none of its four
                // entries, and only then is the table for the main type consulted. MainType must
                // already be set on Properties; GetPQIntermediateData sets it before calling this
                // method.
                if (flags == 0)
                {
                    if(pqIntermediateData.Properties.MainType == RecordMainType.Transient)
                    {
                        // For Transient records the same key bits mean different subtypes: 0x0040
                        // is Events, 0x0050 is DeltaU and 0x1000 is EN50160. The OR in the DeltaU
                        // key evaluates to 0x0050, because the bit of 0x0040 is already part of
                        // 0x0050.
                        flags = FlagsMapper.MapSingleExact<RecordSubType>(key,
                        Fmap.Get<RecordSubType>(0b0000_0000_0100_0000, RecordSubType.Events),
                        Fmap.Get<RecordSubType>(0b0000_0000_0100_0000 | 0b0101_0000, RecordSubType.DeltaU),
                        Fmap.Get<RecordSubType>(0b0001_0000_0000_0000, RecordSubType.EN50160),
                        Fmap.Get<RecordSubType>(0b0000_0000_0000_0000, RecordSubType.Rms));
                    }
                    else
                    {
                        // Non-Transient records use 0x0040 and 0x0050 for Inrush and RmsU. Bit 12
                        // is listed only in the Transient table, so a key with bit 12 set on any
                        // other main type matches no entry here.
                        flags = FlagsMapper.MapSingleExact<RecordSubType>(key,
                        Fmap.Get<RecordSubType>(0b0000_0000_0100_0000, RecordSubType.Inrush),
                        Fmap.Get<RecordSubType>(0b0000_0000_0100_0000 | 0b0101_0000, RecordSubType.RmsU),
                        Fmap.Get<RecordSubType>(0b0000_0000_0000_0000, RecordSubType.Continuous));
                    }
                }
                return flags;
            }
            /// <summary>
            /// Maps stopType through FlagsMapper.Map against nine single-bit keys: bits 15, 14 and
            /// 13 and bits 0 to 5. Bits 6 to 12 have no entry. The raw word is logged as four hex
            /// digits beside the mapped result.
            /// </summary>
            protected virtual RecordStopCause GetStopCause(IntermediateData pqIntermediateData)
            {
                var stopCause = FlagsMapper.Map(REC_ENTRY.stopType,
                    Fmap.Get<RecordStopCause>(0b1000_0000_0000_0000, RecordStopCause.ManualStop),
                    Fmap.Get<RecordStopCause>(0b0100_0000_0000_0000, RecordStopCause.SchedulerAbort),
                    Fmap.Get<RecordStopCause>(0b0010_0000_0000_0000, RecordStopCause.LowVoltage),
                    Fmap.Get<RecordStopCause>(0b0000_0000_0000_0010, RecordStopCause.FaultLeadVoltages),
                    Fmap.Get<RecordStopCause>(0b0000_0000_0000_0001, RecordStopCause.FaultGround),
                    Fmap.Get<RecordStopCause>(0b0000_0000_0000_0100, RecordStopCause.FaultLeadCurrents),
                    Fmap.Get<RecordStopCause>(0b0000_0000_0000_1000, RecordStopCause.DataMemoryFull),
                    Fmap.Get<RecordStopCause>(0b0000_0000_0001_0000, RecordStopCause.EventMemoryFull),
                    Fmap.Get<RecordStopCause>(0b0000_0000_0010_0000, RecordStopCause.ProgrammedStop));
                Log.WriteLine(this, string.Format("STOP CAUSE: {0:X4}, {1}", REC_ENTRY.stopType, stopCause.ToString()));
                return stopCause;
            }
            /// <summary>
            /// Transient records always report EnergyAndLog, whatever their low bits. For all other
            /// records, bits 0 and 1 of rec_type decide: 00 gives Normal, 01 gives Quick, 11 gives
            /// Extended and 10 gives NotApplicable. For example, rec_type 0x0351 has low bits 01,
            /// so it is Quick.
            /// </summary>
            protected virtual RecordComplexity GetRecordComplexity(IntermediateData pqIntermediateData)
            {
                if(pqIntermediateData.Properties.MainType == RecordMainType.Transient)
                {
                    return RecordComplexity.EnergyAndLog;
                }
                switch (REC_ENTRY.rec_type & 0b0_0000_0000_0000_0011)
                {
                    case 0:
                        return RecordComplexity.Normal;
                    case 1:
                        return RecordComplexity.Quick;
                    case 3:
                        return RecordComplexity.Extended;
                    default:
                        return RecordComplexity.NotApplicable;
                }
            }
            /// <summary>
            /// Reads only bit 0, the same bit that separates Quick from Normal: 0x0351 and 0x0353
            /// both give PLL, while 0x0350 gives Frequency.
            /// </summary>
            protected virtual RecordSyncType GetRecordSyncType(IntermediateData pqIntermediateData)
            {
                if ((REC_ENTRY.rec_type & 0b0_0000_0000_0000_0001) == 1)
                {
                    return RecordSyncType.PLL;
                }
                return RecordSyncType.Frequency;
            }
            /// <summary>
            /// Adds three current ratios and three voltage ratios, for phases 1 to 3, built from
            /// the entry's meastype, ct and vt. After each Add, the variable is replaced by the
            /// result of GetUniqueDeepCopy, so the next PhaseNumber is written to that returned
            /// object and not to the one just added. GenerateClampDataList reads these current
            /// ratios back by phase number, so this method must run first.
            /// </summary>
            protected virtual void GenerateRangesAndRatios(IntermediateData pqIntermediateData)
            {
                var vChannelRatio = GetVoltageChannelRatio(REC_ENTRY);
                var cChannelRatio = GetCurrentChannelRatio(REC_ENTRY);
                for (int phaseNo = 1; phaseNo <= 3; phaseNo++)
                {
                    cChannelRatio.PhaseNumber = phaseNo;
                    pqIntermediateData.Settings.CurrentRatios.Add(cChannelRatio);
                    cChannelRatio = cChannelRatio.GetUniqueDeepCopy();

                    vChannelRatio.PhaseNumber = phaseNo;
                    pqIntermediateData.Settings.VoltageRatios.Add(vChannelRatio);
                    vChannelRatio = vChannelRatio.GetUniqueDeepCopy();
                }
            }

            private PQChannelRatio GetCurrentChannelRatio(PQ92Native.REC_ENTRY REC_ENTRY)
            {
                PQChannelRatio cChannelRatio;
                cChannelRatio = new PQChannelRatio
                {
                    Range = stateData.Scaling.GetCurrentRangeFromMeastype(REC_ENTRY.meastype),
                    Ratio = stateData.Scaling.GetCurrentRatio(REC_ENTRY.ct)
                };
                return cChannelRatio;
            }

            private PQChannelRatio GetVoltageChannelRatio(PQ92Native.REC_ENTRY REC_ENTRY)
            {
                PQChannelRatio vChannelRatio;
                vChannelRatio = new PQChannelRatio
                {
                    Range = stateData.Scaling.GetVoltageRangeFromMeastype(REC_ENTRY.meastype),
                    Ratio = stateData.Scaling.GetVoltageRatio(REC_ENTRY.vt)
                };
                return vChannelRatio;
            }
            /// <summary>
            /// Bit 15 of meastype picks the frequency: 0x8000, or any value with that bit set,
            /// gives 60, and every other value gives 50. GenerateInrushData later reads the result
            /// from Settings to scale interval lengths.
            /// </summary>
            protected virtual double GetNominalFrequency(IntermediateData pqIntermediateData)
            {
                return (REC_ENTRY.meastype & 0b1000_0000_0000_0000) > 0 ? 60 : 50;
            }
            /// <summary>
            /// Builds one clamp entry for each phase 1 to 3 from the entry's Iclamp, ct and
            /// hw_version fields plus that phase's current range. GetCurrentRatioByPhaseNumber
            /// relies on GenerateRangesAndRatios having filled CurrentRatios for all three phases.
            /// </summary>
            protected virtual void GenerateClampDataList(IntermediateData pqIntermediateData)
            {
                for (int phaseNo = 1; phaseNo <= 3; phaseNo++)
                {
                    var clampData = stateData.Scaling.ClampDataCalculator.GetSingleClampData(
                        REC_ENTRY.Iclamp,
                        REC_ENTRY.ct,
                        REC_ENTRY.hw_version,
                        pqIntermediateData.Settings
                        .GetCurrentRatioByPhaseNumber(phaseNo).Range);
                    clampData.PhaseNumber = phaseNo;
                    pqIntermediateData.Settings.ClampData.Add(clampData);
                }
            }
            /// <summary>
            /// Builds the PQInstrument without a separate INSTDATA read: it converts REC_ENTRY
            /// fields and reuses BaseInstData's conversion on a temporary instance.
            /// </summary>
            protected virtual PQ.PQInstrument GetInstrumentData()
            {
                var INSTDATA = GetNativeInstData();
                return new BaseInstData().GetInstrumentData(INSTDATA);
            }
            /// <summary>
            /// Copies six identity fields from REC_ENTRY. production_date is a new PROD_DATE rather
            /// than a value from the entry, so DateManufactured is computed from that new struct.
            /// </summary>
            protected virtual PQ92Native.INSTDATA GetNativeInstData()
            {
                PQ92Native.INSTDATA INSTDATA = new PQ92Native.INSTDATA();
                INSTDATA.production_date = new PQ92Native.PROD_DATE();
                INSTDATA.firm_data = REC_ENTRY.firm_data;
                INSTDATA.fw_version = REC_ENTRY.fw_version;
                INSTDATA.hw_version = REC_ENTRY.hw_version;
                INSTDATA.instrument = REC_ENTRY.instrument;
                INSTDATA.serial_no = REC_ENTRY.serial_no;
                INSTDATA.user_data = REC_ENTRY.user_data;
                return INSTDATA;
            }
            /// <summary>
            /// Runs the header conversion in a fixed order. InitializeSettingsAndProperties comes
            /// first because it replaces Settings and Properties. MainType must precede complexity
            /// and subtype, which both read it. WiringConfiguration must precede GetPhaseWiring,
            /// and ratios must precede clamp data. The downloaded times and DateCreated copy the
            /// actual times, and EntryNumber is kept both on the intermediate data and on
            /// Properties.
            /// </summary>
            protected virtual void GetPQIntermediateData(IntermediateData pqIntermediateData, int recordNo)
            {
                InitializeSettingsAndProperties(pqIntermediateData);
                Log.DebugWriteLine(this, "Trying to parse single record entry");
                pqIntermediateData.Properties.MainType = GetRecordMainType();
                pqIntermediateData.EntryNumber = recordNo;
                pqIntermediateData.Properties.RecordComplexity = GetRecordComplexity(pqIntermediateData);
                pqIntermediateData.Properties.SubType = GetRecordSubType(pqIntermediateData);
                pqIntermediateData.Settings.SyncType = GetRecordSyncType(pqIntermediateData);
                pqIntermediateData.Properties.StopCause = GetStopCause(pqIntermediateData);
                // The programmed times are converted with 0 milliseconds, while the actual times
                // carry the entry's millisecond fields.
                pqIntermediateData.Properties.ProgramStartTime = UnixTime.ConvertToDateTime(REC_ENTRY.prgStartTime, 0);
                pqIntermediateData.Properties.ProgramStopTime = UnixTime.ConvertToDateTime(REC_ENTRY.prgStopTime, 0);
                pqIntermediateData.Properties.ActualStartTime = UnixTime.ConvertToDateTime(REC_ENTRY.actStartTime, REC_ENTRY.actStartMs);
                pqIntermediateData.Properties.ActualStopTime = UnixTime.ConvertToDateTime(REC_ENTRY.actStopTime, REC_ENTRY.actStopMs);             
                pqIntermediateData.Properties.DownloadedStartTime = pqIntermediateData.Properties.ActualStartTime;
                pqIntermediateData.Properties.DownloadedStopTime = pqIntermediateData.Properties.ActualStopTime;
                // TotalRecordSize is the span from the entry's start data pointer to its end data
                // pointer, cast to ulong.
                pqIntermediateData.TotalRecordSize = (ulong)(REC_ENTRY.dptrEnd - REC_ENTRY.dptrStart);
                pqIntermediateData.Settings.WiringConfiguration = stateData.Scaling.GetWiringConfigurationFromMeastype(REC_ENTRY.meastype);
                pqIntermediateData.Settings.PhaseWiring = GetPhaseWiring(pqIntermediateData);
                GenerateRangesAndRatios(pqIntermediateData);
                pqIntermediateData.Settings.NominalFrequency = GetNominalFrequency(pqIntermediateData);
                pqIntermediateData.Properties.DateCreated = pqIntermediateData.Properties.ActualStartTime;
                pqIntermediateData.InstrumentUsed = GetInstrumentData();
                pqIntermediateData.Properties.ActualInstrumentUsed = pqIntermediateData.InstrumentUsed;
                // DownloadedAsEntryNo comes from the instrument properties selected by
                // InstrumentUsed, so InstrumentUsed must be assigned first.
                pqIntermediateData.Properties.DownloadedAsEntryNo = InstrumentProperties.FromInstrument(pqIntermediateData.InstrumentUsed).GetDisplayRecordEntryNumber(pqIntermediateData);
                pqIntermediateData.Properties.EntryNumber = pqIntermediateData.EntryNumber;
                Log.DebugWriteLine(this, "GetPQIntermediateData6");
                GenerateClampDataList(pqIntermediateData);
                GetMiscProperties(pqIntermediateData);
            }
            /// <summary>
            /// Only the Wye wiring configuration gives Wye; every other configuration is reported
            /// as Delta.
            /// </summary>
            protected virtual Elsalix.PowerView.PQ.PhaseWiring GetPhaseWiring(IntermediateData pqIntermediateData)
            {
                if (pqIntermediateData.Settings.WiringConfiguration == WiringConfiguration.Wye)
                {
                    return PhaseWiring.Wye;
                }

                return PhaseWiring.Delta;
            }
            /// <summary>
            /// For the sole purpose of reading additional header props in the extended header, if present
            /// </summary>
            /// <param name="pqIntermediateData"></param>
            protected virtual void GetMiscProperties(IntermediateData pqIntermediateData)
            {
            }
            /// <summary>
            /// Replacing both objects discards anything an earlier entry left on the intermediate
            /// data, which is why this step runs before all the others in GetPQIntermediateData.
            /// </summary>
            protected virtual void InitializeSettingsAndProperties(IntermediateData pqIntermediateData)
            {
                pqIntermediateData.Settings = new PQRecordSetting();
                pqIntermediateData.Properties = new PQRecordProperties();
            }
            #endregion
        }
        /// <summary>
        /// Parses the REC_SPEC of a record. It reads MainType, SubType, WiringConfiguration and
        /// NominalFrequency from the same intermediate data, so BaseRecEntry must already have
        /// processed that record's entry.
        /// </summary>
        protected class BaseRecSpec : NativeData
        {
            PQ92Native.REC_SPEC REC_SPEC;
            protected override Type GetNativeType()
            {
                return typeof(PQ92Native.REC_SPEC);
            }

            protected override void AcceptRawObject(object rawObject)
            {
                REC_SPEC = (PQ92Native.REC_SPEC)rawObject;
            }
            #region Base Struct
            /// <summary>
            /// The order matters: channel definitions and spec settings come before
            /// GetNumberOfIntervals, and EstimateRecordEndTimeIfNeeded runs last because it needs
            /// both the interval count and IntervalDuration.
            /// </summary>
            protected override void ReturnPqData(IntermediateData pqIntermediateData)
            {
                Log.WriteLine(this, "Rec.no.=", stateData.CurrentRecordNo.ToString());
                GenerateChannelDefinitions(pqIntermediateData);
                GenerateSpecData(pqIntermediateData);
                GetNumberOfIntervals(pqIntermediateData);
                EstimateRecordEndTimeIfNeeded(pqIntermediateData);
            }



            #region Unused
            protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                throw new NotImplementedException();
            }
            #endregion
            protected override ushort Cookie()
            {
                return 0;
            }
            #endregion
            #region Helpers
            /// <summary>
            /// Inrush interval lengths, indexed by inRec.interval. GenerateInrushData divides the
            /// chosen value by 1000, so index 2 gives 0.1. An index outside 0 to 3 throws
            /// IndexOutOfRangeException.
            /// </summary>
            private readonly double[] IntervalDurations = { 10.0, 20.0, 100.0, 200.0 };
            /// <summary>
            /// Transient records take their interval count from wfRec.len, Inrush subtypes from
            /// inRec.ipnumber, and every other record from ipRec.ipnumber.
            /// </summary>
            protected virtual void GetNumberOfIntervals(IntermediateData pqIntermediateData)
            {
                if (pqIntermediateData.Properties.MainType == RecordMainType.Transient)
                    pqIntermediateData.Properties.NumberOfIntervals = (int)REC_SPEC.wfRec.len;
                else if (pqIntermediateData.Properties.SubType == RecordSubType.Inrush)
                    pqIntermediateData.Properties.NumberOfIntervals = (int)REC_SPEC.inRec.ipnumber;
                else
                    pqIntermediateData.Properties.NumberOfIntervals = (int)REC_SPEC.ipRec.ipnumber;
            }
            /// <summary>
            /// Waveform channels come from the low byte of wfRec.sel: bits 0 to 3 are voltage
            /// channels 1 to 4 and bits 4 to 7 are current channels 1 to 4. Slots are filled in
            /// that order, voltages first, so each set bit's slot index equals the number of set
            /// bits below it. The array is sized by wfRec.chNum, so the number of set bits must not
            /// exceed that count.
            /// </summary>
            protected virtual PQChannelDefinition[] GetWfChannelDefinitions(IntermediateData pqIntermediateData)
            {
                if (Log.DebuggingEnabled)
                {
                    Log.LogStruct(this, REC_SPEC.wfRec.GetType(), REC_SPEC.wfRec);
                }
                var chanDef = new PQChannelDefinition[REC_SPEC.wfRec.chNum];
                pqIntermediateData.Properties.NumberOfChannels = chanDef.Length;
                pqIntermediateData.Properties.NumberOfConsecutiveWf = 1;
                for (int i = 0; i < chanDef.Length; i++) { chanDef[i] = CreateNewChannelDefinition(); }
                ushort[] vConvGain = REC_SPEC.wfRec.GetVoltageGains();
                ushort[] vConvOff = REC_SPEC.wfRec.GetVoltageOffsets();
                ushort[] vConvNoise = REC_SPEC.wfRec.GetVoltageNoiseThresholds();
                ushort[] cConvGain = REC_SPEC.wfRec.GetCurrentGains();
                ushort[] cConvOff = REC_SPEC.wfRec.GetCurrentOffsets();
                ushort[] cConvNoise = REC_SPEC.wfRec.GetCurrentNoiseThresholds();
                ushort mask1 = (ushort)(REC_SPEC.wfRec.sel & 255);
                // mask2 keeps only bits 4 to 7 of mask1, shifted down. For sel 0x77, (0x07 | 0x77)
                // >> 4 is 0x07, so the phase loop counts 3.
                ushort mask2 = (ushort)((mask1 >> 4 | mask1) >> 4);
                int nChannels = 0;
                byte phaseCount = 0;
                PhaseType phaseType;
                // Voltage channels are tagged Line for Wye wiring and Phase for every other
                // configuration; current channels are always tagged Phase.
                if (pqIntermediateData.Settings.WiringConfiguration == WiringConfiguration.Wye)
                    phaseType = PhaseType.Line;
                else
                    phaseType = PhaseType.Phase;
                // Each pass shifts mask1 right by one, so after four passes bits 4 to 7 sit at
                // bits 0 to 3, ready for the current loop below.
                for (byte iChannel = 1; iChannel <= 4; iChannel++)
                {
                    if ((mask1 & 1) > 0)
                    {
                        var qInfo = new QuantityInfo(QuantityType.Voltage, phaseType);
                        // Channels 1 to 3 take conversion constants from index channel minus one.
                        // A set fourth bit still fills a slot but only logs a warning, leaving
                        // that slot's constants as CreateNewChannelDefinition set them.
                        if (iChannel < 4)
                        {
                            qInfo = qInfo.SetPhaseNumber(iChannel);
                            chanDef[nChannels].ConversionConstants.Gain = vConvGain[iChannel - 1];
                            chanDef[nChannels].ConversionConstants.Offset = vConvOff[iChannel - 1];
                            chanDef[nChannels].ConversionConstants.NoiseCorrection = vConvNoise[iChannel - 1];
                        }
                        else
                        {
                            Log.WriteLine(this, "Warning! Un channel in PQ+ ???");
                        }
                        chanDef[nChannels].QuantityInfo = qInfo;
                        nChannels++;
                    }
                    mask1 >>= 1;
                }
                Log.DebugWriteLine(this, String.Format("Conv.Consts: GainU({0},{1},{2}), GainI({3},{4},{5})", vConvGain[0], vConvGain[1], vConvGain[2], cConvGain[0], cConvGain[1], cConvGain[2]));
                for (byte iChannel = 1; iChannel <= 4; iChannel++)
                {
                    if ((mask1 & 1) > 0)
                    {
                        var qInfo = new QuantityInfo(QuantityType.Current, PhaseType.Phase);
                        if (iChannel < 4)
                        {
                            qInfo = qInfo.SetPhaseNumber(iChannel);
                            chanDef[nChannels].ConversionConstants.Gain = cConvGain[iChannel - 1];
                            chanDef[nChannels].ConversionConstants.Offset = cConvOff[iChannel - 1];
                            chanDef[nChannels].ConversionConstants.NoiseCorrection = cConvNoise[iChannel - 1];
                        }
                        else
                        {
                            Log.WriteLine(this, "Warning! In channel in PQ+ ???");
                        }
                        chanDef[nChannels].QuantityInfo = qInfo;
                        nChannels++;
                    }
                    mask1 >>= 1;
                }
                for (byte iPhase = 1; iPhase <= 4; iPhase++)
                {
                    if ((mask2 & 1) > 0)
                    {
                        phaseCount++;
                    }
                    mask2 >>= 1;
                }
                // Units are set only after the loops above have assigned QuantityInfo to each slot
                // that a set bit filled.
                for (int i = 0; i < chanDef.Length; i++)
                {
                    chanDef[i].SetDefaultUnit(pqIntermediateData);
                }
                pqIntermediateData.NumberOfPhases = phaseCount;
                return chanDef;
            }
            protected PQChannelDefinition CreateNewChannelDefinition(QuantityInfo qInfo)
            {
                var chanDef = CreateNewChannelDefinition();
                chanDef.QuantityInfo = qInfo;
                return chanDef;
                
            }
            protected PQChannelDefinition CreateNewChannelDefinition(QuantityInfo qInfo, UnitInfo uInfo)
            {
                var chanDef = CreateNewChannelDefinition();
                chanDef.QuantityInfo = qInfo;
                chanDef.UnitInfo = uInfo;
                return chanDef;
            }
            /// <summary>
            /// Virtual so that other struct sets can supply other tables; GetIpChannelDefinitions
            /// passes the result to the parser.
            /// </summary>
            protected virtual IQuantityLookupTables GetQuantityLookupTables()
            {
                return PQ92Constants.QuantityLookupTables;
            }
            /// <summary>
            /// Instantiates a new Channel Definition. To be overriden by later firmware versions.
            /// </summary>
            /// <returns></returns>
            protected virtual PQChannelDefinition CreateNewChannelDefinition()
            {
                return new PQ92ChannelDefinition();
            }
            protected virtual IChannelDefinitionParser CreateChannelDefinitionParser(IntermediateData pqIntermediateData, IQuantityLookupTables lookupTables)
            {
                return new BaseChannelDefinitionParser(pqIntermediateData.Settings, lookupTables);
            }
            /// <summary>
            /// Parses channel definitions for Ip, Inrush, EN50160, and Flicker records.
            /// </summary>
            /// <param name="pqIntermediateData"></param>
            /// <returns></returns>
            protected virtual PQChannelDefinition[] GetIpChannelDefinitions(IntermediateData pqIntermediateData)
            {
                // Slots are filled in a fixed order that gives each quantity its channel index.
                // First come totals from rms words 0 and 1, then the first part of each phase's
                // rms words for phases 1 to 3, then, phase by phase, the rest of rms word 0
                // followed by that phase's voltage and current harmonics. BaseIpRec and
                // BaseIpRecExt store incoming values at ChannelDefinitions[CurrentChannelNo] and
                // then advance by one, so this order is the order in which values are matched to
                // quantities.
                PQChannelDefinition[] chanDef;
                ushort[] rms, harm;
                int nChannels;
                nChannels = 0;

                // Inrush records take their sizes and selection flags from inRec, all others from
                // ipRec. The array length is harmChSel plus rmsChSel, and the number of set
                // selection bits must not exceed it, or filling a slot throws
                // IndexOutOfRangeException.
                if (pqIntermediateData.Properties.SubType == RecordSubType.Inrush)
                {
                    chanDef = new PQChannelDefinition[REC_SPEC.inRec.harmChSel + REC_SPEC.inRec.rmsChSel];
                    rms = REC_SPEC.inRec.ipsel.GetRmsChannelFlags();
                    harm = REC_SPEC.inRec.ipsel.GetHarmChannelFlags();
                    if (Log.DebuggingEnabled)
                    {
                        Log.LogStruct(this, REC_SPEC.inRec.GetType(), REC_SPEC.inRec);
                    }
                    Log.DebugWriteLine(this, "Number of Ip channels: ", REC_SPEC.inRec.ipnumber.ToString());
                }
                else
                {
                    chanDef = new PQChannelDefinition[REC_SPEC.ipRec.harmChSel + REC_SPEC.ipRec.rmsChSel];
                    rms = REC_SPEC.ipRec.ipsel.GetRmsChannelFlags();
                    harm = REC_SPEC.ipRec.ipsel.GetHarmChannelFlags();
                    if (Log.DebuggingEnabled)
                    {
                        Log.LogStruct(this, REC_SPEC.ipRec.GetType(), REC_SPEC.ipRec);
                    }
                    Log.DebugWriteLine(this, "Number of Ip channels: ", REC_SPEC.ipRec.ipnumber.ToString());
                }
                if(Log.DebuggingEnabled)
                {
                    Log.DisplayHexAndBits(this, "Rms", rms);
                    Log.DisplayHexAndBits(this, "Harm", harm);
                }
                
                pqIntermediateData.Properties.NumberOfChannels = chanDef.Length;
                // Slots are constructed as PQ92ChannelDefinition directly, so an override of
                // CreateNewChannelDefinition does not change them.
                for (int i = 0; i < chanDef.Length; i++) { chanDef[i] = new PQ92ChannelDefinition(); }

                IChannelDefinitionParser channelDefinitionParser;
                channelDefinitionParser = CreateChannelDefinitionParser(pqIntermediateData, GetQuantityLookupTables());

                // Totals treat rms words 0 and 1 as one 32-bit set: bit n of word 1 is passed as
                // bit number 16 + n. The while loop stops as soon as no set bits remain, so a zero
                // word adds no channels.
                for (uint wordNo = 0; wordNo < 2; wordNo++)
                {
                    ushort mask = rms[wordNo];
                    int bitNo = (int)wordNo * 16;
                    while (mask > 0)
                    {
                        if ((mask & 1) > 0)
                        {
                            chanDef[nChannels].QuantityInfo = channelDefinitionParser.GetTotalsQuantityInfo(bitNo);
                            nChannels++;
                        }
                        mask >>= 1;
                        bitNo++;
                    }
                }

                // Phase p reads rms words 2p and 2p + 1, so phases 1 to 3 use words 2 to 7 and rms
                // must hold at least eight words.
                for (byte iPhase = 1; iPhase <= 3; iPhase++)
                {
                    for (uint wordNo = 0; wordNo < 2; wordNo++)
                    {
                        ushort mask = rms[iPhase * 2 + wordNo];
                        // Word 0 of each phase is masked with 0xF903 here and with 0x06FC in the
                        // later pass. The two masks share no bit and together cover all sixteen
                        // bits, so each set bit yields exactly one channel, and the pass that
                        // claims it decides its position. Bits 0, 1, 8 and 11 to 15 are placed in
                        // this block; bits 2 to 7, 9 and 10 are placed later, next to the
                        // harmonics.
                        if (wordNo == 0)
                            mask = (ushort)(mask & 0b1111_1001_0000_0011); // error correction - clears bits in case of carrying "misinformation" - data is correct, zeros are equally weighted
                        int bitNo = (int)wordNo * 16;
                        while (mask > 0)
                        {
                            if ((mask & 1) > 0)
                            {
                                chanDef[nChannels].QuantityInfo = channelDefinitionParser.GetPhaseQuantityInfo(bitNo, iPhase);
                                nChannels++;
                            }
                            mask >>= 1;
                            bitNo++;
                        }
                    }
                }
                // This second per-phase pass groups channels phase by phase: the remaining bits of
                // word 0, then that phase's voltage and current harmonics. The block above, by
                // contrast, lists the first part of all three phases before any of these.
                for (byte iPhase = 1; iPhase <= 3; iPhase++)
                {
                    for (uint wordNo = 0; wordNo < 1; wordNo++)
                    {
                        ushort mask = rms[iPhase * 2];
                        mask = (ushort)(mask & 0b0000_0110_1111_1100); // error correction - clears bits in case of carrying "misinformation" - data is correct, zeros are equally weighted
                        int bitNo = 0;
                        while (mask > 0)
                        {
                            if ((mask & 1) > 0)
                            {
                                chanDef[nChannels].QuantityInfo = channelDefinitionParser.GetPhaseQuantityInfo( bitNo, iPhase);
                                nChannels++;
                            }
                            mask >>= 1;
                            bitNo++;
                        }
                    }
                    int nBit = 0;
                    for (uint wordPair = 0; wordPair < 4; wordPair++)
                    {
                        // Harmonic flags use eight words per phase: phase p reads harm words
                        // 8(p-1) to 8(p-1)+7, the first four for voltage and the last four for
                        // current, so harm must hold 24 words. Within each group the bit number
                        // runs from 0 to 63 across the four words. For example, bit 3 of phase 2's
                        // second voltage word is harm[9] and gives bit number 19.
                        ushort mask = harm[(iPhase - 1) * 8 + wordPair];
                        nBit = (int)wordPair * 16;
                        while (mask > 0)
                        {
                            if ((mask & 1) > 0)
                            {
                                chanDef[nChannels].QuantityInfo = channelDefinitionParser.GetVoltageHarmonicQuantityInfo(iPhase, nBit);
                                nChannels++;
                            }
                            mask >>= 1;
                            nBit++;
                        }
                    }
                    nBit = 0;
                    // Subtracting 4 from the word index restarts the bit number at 0, so current
                    // harmonic bit numbers also run from 0 to 63.
                    for (uint wordPair = 4; wordPair < 8; wordPair++)
                    {
                        ushort mask = harm[(iPhase - 1) * 8 + wordPair];
                        nBit = ((int)wordPair - 4) * 16;
                        while (mask > 0)
                        {
                            if ((mask & 1) > 0)
                            {
                                chanDef[nChannels].QuantityInfo = channelDefinitionParser.GetCurrentHarmonicQuantityInfo(iPhase, nBit);
                                nChannels++;
                            }
                            mask >>= 1;
                            nBit++;
                        }
                    }
                }
                CheckChannelDefinitionsIntegrity(pqIntermediateData, chanDef, REC_SPEC.ipRec, REC_SPEC.inRec, rms, harm);
                return chanDef;
            }

            /// <summary>
            /// Logs a warning for each slot whose quantity type is None or Error. It changes
            /// nothing and throws nothing, so the definitions are returned as they are.
            /// </summary>
            protected void CheckChannelDefinitionsIntegrity(IntermediateData pqIntermediateData, PQChannelDefinition[] chanDefs, object IP_REC, object IN_REC, ushort[] rms, ushort[] harm)
            {
                for (int i = 0; i < chanDefs.Length; i++)
                {
                    if (chanDefs[i].QuantityInfo.QuantityType == QuantityType.None || chanDefs[i].QuantityInfo.QuantityType == QuantityType.Error)
                    {
                        Log.WriteLine(this, "WARNING! Quantity type not recognized while parsing REC_SPEC: channel no. ", i.ToString());
                    }
                }
            }
            /// <summary>
            /// Every main type other than Transient goes through the interval channel parser,
            /// including EnergyAndLog and unmapped types.
            /// </summary>
            protected virtual void GenerateChannelDefinitions(IntermediateData pqIntermediateData)
            {
                if (pqIntermediateData.Properties.MainType != RecordMainType.Transient)
                    pqIntermediateData.ChannelDefinitions = GetIpChannelDefinitions(pqIntermediateData);
                else
                    pqIntermediateData.ChannelDefinitions = GetWfChannelDefinitions(pqIntermediateData);
            }
            /// <summary>
            /// IP, IPEn50160Standard, IPStandardPLT and VoltageEventTable share one rule: Inrush
            /// subtypes read inRec and all others read ipRec. Transient, EnergyAndLog and any other
            /// type leave the interval settings untouched.
            /// </summary>
            protected virtual void GenerateSpecData(IntermediateData pqIntermediateData)
            {
                switch (pqIntermediateData.Properties.MainType)
                {
                    case RecordMainType.IP:
                        if (pqIntermediateData.Properties.SubType == RecordSubType.Inrush)
                            GenerateInrushData(pqIntermediateData);
                        else
                            GenerateIpData(pqIntermediateData);
                        break;
                    case RecordMainType.Transient:
                        break;
                    case RecordMainType.IPEn50160Standard:
                        if (pqIntermediateData.Properties.SubType == RecordSubType.Inrush)
                            GenerateInrushData(pqIntermediateData);
                        else
                            GenerateIpData(pqIntermediateData);
                        break;
                    case RecordMainType.IPStandardPLT:
                        if (pqIntermediateData.Properties.SubType == RecordSubType.Inrush)
                            GenerateInrushData(pqIntermediateData);
                        else
                            GenerateIpData(pqIntermediateData);
                        break;
                    case RecordMainType.EnergyAndLog:
                        break;
                    case RecordMainType.VoltageEventTable:
                        if (pqIntermediateData.Properties.SubType == RecordSubType.Inrush)
                            GenerateInrushData(pqIntermediateData);
                        else
                            GenerateIpData(pqIntermediateData);
                        break;
                    default:
                        break;
                }
            }
            protected virtual void GenerateIpData(IntermediateData pqIntermediateData)
            {
                // iplen is divided by 1000 and rounded to a whole number. For example, 600000
                // gives 600, and 1500 gives 2 because Math.Round rounds halves to even by default,
                // which also turns 2500 into 2.
                pqIntermediateData.Settings.IntervalDuration = Math.Round(REC_SPEC.ipRec.iplen / 1000.0);
                // The three thresholds and the nominal voltage are stored in tenths: swellPerc
                // 1100 becomes 110, dipPerc 900 becomes 90 and unom 2300 becomes 230.
                pqIntermediateData.Settings.SwellPercentage = REC_SPEC.ipRec.swellPerc / 10.0;
                pqIntermediateData.Settings.DipPercentage = REC_SPEC.ipRec.dipPerc / 10.0;
                pqIntermediateData.Settings.InterruptPercentage = REC_SPEC.ipRec.interPerc / 10.0;
                pqIntermediateData.Settings.NominalVoltage = REC_SPEC.ipRec.unom / 10.0f;
            }
            /// <summary>
            /// Acts only when the actual stop time is unset, that is, equal to
            /// UnixTime.MinUnixDateTime or to DateTime.MinValue. For example, 144 intervals of 600
            /// give TimeSpan.FromSeconds(86400), a stop time one day after the start, and
            /// Incomplete is OR-ed into the stop cause.
            /// </summary>
            protected virtual void EstimateRecordEndTimeIfNeeded(IntermediateData pqIntermediateData)
            {
                if ((pqIntermediateData.Properties.ActualStopTime == UnixTime.MinUnixDateTime || pqIntermediateData.Properties.ActualStopTime == DateTime.MinValue))
                {
                    // No estimate is made if the interval count is zero, the duration is zero or
                    // the start time is unset. In that case the start is cleared to
                    // DateTime.MinValue and the stop is set to the local time of the call.
                    var duration = pqIntermediateData.Properties.NumberOfIntervals == 0 ||
                        pqIntermediateData.Settings.IntervalDuration == 0 ||
                        pqIntermediateData.Properties.ActualStartTime == UnixTime.MinUnixDateTime;
                    if (duration)
                    {
                        Log.DebugWriteLine(this, "Current record: ", pqIntermediateData.EntryNumber.ToString(), ", type = ", pqIntermediateData.Properties.MainType.ToString());

                        Log.DebugWriteLine(this, "Skipped estimating record end time");
                        Log.DebugWriteLine(this, "Number of intervals: ", pqIntermediateData.Properties.NumberOfIntervals.ToString());
                        Log.DebugWriteLine(this, "IntervalDuration: ", pqIntermediateData.Settings.IntervalDuration.ToString());
                        Log.DebugWriteLine(this, "ActualStartTime", pqIntermediateData.Properties.ActualStartTime.ToString());
                        Log.DebugWriteLine(this, "ActualStopTime", pqIntermediateData.Properties.ActualStopTime.ToString());
                        pqIntermediateData.Properties.ActualStartTime = DateTime.MinValue;
                        pqIntermediateData.Properties.ActualStopTime = DateTime.Now;
                        return;
                    }
                    TimeSpan timeSpan = TimeSpan.FromSeconds(pqIntermediateData.Properties.NumberOfIntervals * pqIntermediateData.Settings.IntervalDuration);
                    pqIntermediateData.Properties.ActualStopTime = pqIntermediateData.Properties.ActualStartTime.Add(timeSpan);
                    pqIntermediateData.Properties.StopCause |= RecordStopCause.Incomplete;
                }
            }
            /// <summary>
            /// Reads the pretrigger and total interval counts, the interval length, and the trigger
            /// sources, level and direction from inRec. For example, interval index 1 gives 20 /
            /// 1000 = 0.02, which at 60 Hz is scaled by 5/6 to about 0.0167. The entry parse must
            /// already have set NominalFrequency for this scaling to apply.
            /// </summary>
            protected virtual void GenerateInrushData(IntermediateData pqIntermediateData)
            {
                pqIntermediateData.Settings.InrushPretriggerIntervals = REC_SPEC.inRec.pretrig_len;
                pqIntermediateData.Settings.IntervalDuration = IntervalDurations[REC_SPEC.inRec.interval] / 1000.0;
                if(pqIntermediateData.Settings.NominalFrequency == 60)
                {
                    pqIntermediateData.Settings.IntervalDuration *= 5 / 6.0;
                }
                pqIntermediateData.Settings.InrushTotalIntervals = REC_SPEC.inRec.ipnumber;
                // Sources are added before GetInrushTriggerLevel runs, because that method looks
                // for a voltage source among them.
                pqIntermediateData.Settings.InrushTriggerSources.AddRange(GetTriggerSources(pqIntermediateData, REC_SPEC.inRec.trig_sel));
                pqIntermediateData.Settings.InrushTriggerLevel = GetInrushTriggerLevel(pqIntermediateData, REC_SPEC.inRec.trig_level);
                // Bit 15 of trig_sel gives the direction: 0x8001 is Rise and 0x0001 is Fall.
                pqIntermediateData.Settings.InrushTriggerDirection = (REC_SPEC.inRec.trig_sel & 0b1000000000000000) == 0b1000000000000000 ? TriggerDirection.Rise : TriggerDirection.Fall;
            }
            /// <summary>
            /// Yields an empty sequence, so AddRange in GenerateInrushData adds nothing unless a
            /// derived class overrides this method.
            /// </summary>
            protected virtual IEnumerable<QuantityInfo> GetTriggerSources(IntermediateData pqIntermediateData, ushort trigSel)
            {
                yield break;
            }
            /// <summary>
            /// Returns volts for voltage based trigger level for firmare until USB1.20, APL2.00. For later versions refer to inheriting classes.
            /// It is assumed the value is divided by 100;
            /// </summary>
            /// <param name="intermediateData"></param>
            /// <param name="value"></param>
            /// <returns></returns>
            protected virtual double GetInrushTriggerLevel(IntermediateData intermediateData, ushort value)
            {
                // With a voltage source, the level is scaled by the range of VoltageRatios[1], the
                // entry GenerateRangesAndRatios stamps as phase 2. Range 600 gives a gain of
                // 10/600, so a value of 3000 becomes 50. Range 150 gives 10/150, further divided
                // by 10, so 3000 becomes 20. Without a voltage source the value is divided by 100,
                // so 3000 becomes 30.
                var settings = intermediateData.Settings;
                var voltageTrigger = settings.InrushTriggerSources.Find(q => q.QuantityType == QuantityType.Voltage);
                if(voltageTrigger != null)
                {
                    PQChannelRatio vRatio = settings.VoltageRatios[1];
                    double vGain = 10.0 / vRatio.Range;
                    if(vRatio.Range == 150)
                    {
                        vGain = vGain / 10;
                    }
                    return value * vGain;
                }
                return value / 100.0;
            }
            #endregion
        }
        /// <summary>
        /// Handles the record-start struct. It picks the time representation, allocates channels
        /// and resets the channel and event counters that BaseIpRec, BaseIpRecExt and BaseRecVEvent
        /// advance. For Inrush records it also builds the whole common time axis from the trigger
        /// time.
        /// </summary>
        protected class BaseRecStart : NativeData
        {
            PQ92Native.REC_START REC_START;
            protected override Type GetNativeType()
            {
                return typeof(PQ92Native.REC_START);
            }

            protected override void AcceptRawObject(object rawObject)
            {
                REC_START = (PQ92Native.REC_START)rawObject;
            }

            protected override void ReturnPqData(IntermediateData pqIntermediateData)
            {
                throw new NotImplementedException();
            }

            protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                GetPqIntermediateData(pqIntermediateData, pqDataSingleRecord);
            }
            protected override ushort Cookie()
            {
                return 0xDAD0;
            }

            #region Helpers
            protected virtual void GetPqIntermediateData(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                // Only a Transient record that is not triggered uses relative time; every other
                // record, including a triggered Transient, uses absolute time.
                if (pqIntermediateData.Properties.MainType == RecordMainType.Transient
                    && pqIntermediateData.Properties.IsRecordTriggered == false)
                {
                    pqIntermediateData.DateTimeRepresentation = Representation.Relative; //Time representation is different for WF data
                }
                else
                {
                    pqIntermediateData.DateTimeRepresentation = Representation.Absolute; //Time representation is different for WF data
                }
                AllocateChannels(pqIntermediateData, pqDataSingleRecord);
                // The counters restart here, so the first interval value of this record goes to
                // channel 0 and event counting starts again from zero.
                stateData.CurrentChannelNo = 0;
                stateData.CurrentEventNo = 0;
                if(pqIntermediateData.Properties.SubType == RecordSubType.Inrush)
                {
                    pqIntermediateData.Properties.InrushTriggerTime = UnixTime.ConvertToDateTime(REC_START.time, REC_START.ms);
                    pqDataSingleRecord.PQRecordProperties.InrushTriggerTime = pqIntermediateData.Properties.InrushTriggerTime;

                    double intervalDuration = pqIntermediateData.Settings.IntervalDuration;
                    int ipCount = (int)pqIntermediateData.Settings.InrushTotalIntervals;
                    int pretriggerInterval = (int)pqIntermediateData.Settings.InrushPretriggerIntervals;
                    DateTime triggerTime = pqIntermediateData.Properties.InrushTriggerTime;
                    // Each interval is placed relative to the trigger, at (interval - pretrigger +
                    // 1) * duration seconds. With 10 pretrigger intervals of 0.1, interval 0 sits
                    // 0.9 before the trigger, interval 9 at the trigger and interval 10 at 0.1
                    // after it. BaseIpStart adds no axis points of its own for Inrush records, so
                    // this loop is their only source of time points.
                    for (int interval = 0; interval < ipCount; interval++)
                    {
                        double timeSpan = (interval-(double)pretriggerInterval+1) * intervalDuration;
                        pqDataSingleRecord.AddSingleIpCommonAxisDataItem(interval, triggerTime.AddSeconds(timeSpan));
                    }
                }
            }
            protected virtual void AllocateChannels(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                pqDataSingleRecord.AllocateChannels(pqIntermediateData);
            }
            #endregion

        }
        /// <summary>
        /// Both conversion methods are empty, so reading a REC_END only consumes the struct.
        /// </summary>
        protected class BaseRecEnd : NativeData
        {
            PQ92Native.REC_END REC_END;
            protected override Type GetNativeType()
            {
                return typeof(PQ92Native.REC_END);
            }
            protected override void AcceptRawObject(object rawObject)
            {
                REC_END = (PQ92Native.REC_END)rawObject;
            }

            protected override void ReturnPqData(IntermediateData pqIntermediateData)
            {
            }

            protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
 
            }

            protected override ushort Cookie()
            {
                return 0xB1BA;
            }
        }
        /// <summary>
        /// Each REC_VEVENT becomes one PQEvent appended to ListOfVEvents. ReturnPqData does
        /// nothing, so events are produced only on the record stream.
        /// </summary>
        protected class BaseRecVEvent : NativeData
        {
            protected PQ92Native.REC_VEVENT REC_VEVENT;

            protected override Type GetNativeType()
            {
                return typeof(PQ92Native.REC_VEVENT);
            }

            protected override void AcceptRawObject(object rawObject)
            {
                REC_VEVENT = (PQ92Native.REC_VEVENT)rawObject;
            }

            protected override void ReturnPqData(IntermediateData pqIntermediateData)
            {
            }

            protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                GetVEvents(pqIntermediateData, pqDataSingleRecord);
            }
            protected override ushort Cookie()
            {
                return 0xCAFE;
            }

            #region Helpers
            protected virtual void GetVEvents(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                PQEvent singleEV = GetSingleEvent(pqIntermediateData);
                pqIntermediateData.ListOfVEvents.Add(singleEV);
            }
            /// <summary>
            /// For example, type 0x8001 has top bits 0x8000, so it is a Dip, and low bits 1, so it
            /// is phase 2 when the event type is a phase event. An end time equal to
            /// UnixTime.MinUnixDateTime is replaced by DateTime.MaxValue, and a val of 2155 is
            /// recorded as 215.5.
            /// </summary>
            protected virtual PQEvent GetSingleEvent(IntermediateData pqIntermediateData)
            {
                PQEvent singleEV = new PQEvent();
                ushort VEVENT_TYPE = REC_VEVENT.type;
                singleEV.TypeCode = VEVENT_TYPE;
                singleEV.IsSingleHarmonic = false;
                singleEV.Type = GetEventType(VEVENT_TYPE);
                if (singleEV.IsEventTypePhase)
                {
                    singleEV.PhaseNo = GetPhaseNo(VEVENT_TYPE);
                    singleEV.PhaseType = PhaseType.Phase;
                }
                else
                {
                    singleEV.PhaseNo = 0;
                    singleEV.PhaseType = PhaseType.BackBone;
                }
                singleEV.StartTime = UnixTime.ConvertToDateTime(REC_VEVENT.start_time, REC_VEVENT.start_ms);
                singleEV.EndTime = UnixTime.ConvertToDateTime(REC_VEVENT.end_time, REC_VEVENT.end_ms);
                if (singleEV.EndTime == UnixTime.MinUnixDateTime)
                {
                    singleEV.EndTime = DateTime.MaxValue;
                }
                singleEV.RecordedValue = GetRecordedValue(REC_VEVENT.val);
                singleEV.Name = EnumHelper<QuantityType>.ToString(singleEV.QuantityType) + EnumHelper<EventType>.ToString(singleEV.Type);
                singleEV.Number = REC_VEVENT.no;
                // Counts events within the current record; BaseRecStart resets it to 0.
                stateData.CurrentEventNo++;
                return singleEV;
            }
            protected virtual double GetRecordedValue(ushort val)
            {
                return val / 10.0;
            }
            /// <summary>
            /// The phase is the low three bits plus one: 0 to 2 give phases 1 to 3, while 3 to 7
            /// would give 4 to 8 and are folded to 0.
            /// </summary>
            protected virtual byte GetPhaseNo(ushort vevent_type)
            {
                byte phaseNo = (byte)((vevent_type & 0b00000111) + 1);
                if (phaseNo >= 4)
                {
                    phaseNo = 0;
                }
                return phaseNo;
            }
            /// <summary>
            /// Only the top three bits are compared, and exactly one of them must be set: 0x2000 is
            /// Swell, 0x4000 is Interruption and 0x8000 is Dip. Combinations such as 0xA000, and a
            /// top field of zero, give Unknown.
            /// </summary>
            protected virtual EventType GetEventType(ushort VEVENT_TYPE)
            {

                switch (VEVENT_TYPE & 0b1110_0000_0000_0000)
                {
                    case 0b0010000000000000:
                        return EventType.Swell;
                    case 0b0100000000000000:
                        return EventType.Interruption;
                    case 0b1000000000000000:
                        return EventType.Dip;
                    default:
                        return EventType.Unknown;
                }
            }
            #endregion

        }
        /// <summary>
        /// Adds one time axis point per interval at CurrentSampleNo, using the struct's time with
        /// the millisecond part passed as 0. For Inrush records BaseRecStart has already filled the
        /// axis from the trigger time, so this class adds nothing for them.
        /// </summary>
        protected class BaseIpStart : NativeData
        {
            PQ92Native.IP_START IP_START;
            protected override Type GetNativeType()
            {
                return typeof(PQ92Native.IP_START);
            }

            protected override void AcceptRawObject(object rawObject)
            {
                IP_START = (PQ92Native.IP_START)rawObject;
            }

            protected override void ReturnPqData(IntermediateData pqIntermediateData)
            {
                throw new NotImplementedException();
            }

            protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                // Inrush Data does not contain Absolute time points
                if(pqIntermediateData.Properties.SubType != RecordSubType.Inrush)
                {
                    pqDataSingleRecord.AddSingleIpCommonAxisDataItem(stateData.CurrentSampleNo, IP_START.time, 0);
                }
            }

            protected override ushort Cookie()
            {
                return 0xDEAD;
            }
        }
        /// <summary>
        /// Works like BaseIpStart, except that it keeps the struct's millisecond field and makes no
        /// subtype check, so Inrush records also get a point here.
        /// </summary>
        protected class BaseIpStartExt : NativeData
        {
            protected PQ92Native.IP_START_EXT IP_START_EXT;
            protected override Type GetNativeType()
            {
                return typeof(PQ92Native.IP_START_EXT);
            }

            protected override void AcceptRawObject(object rawObject)
            {
                IP_START_EXT = (PQ92Native.IP_START_EXT)rawObject;
            }

            protected override void ReturnPqData(IntermediateData pqIntermediateData)
            {
                throw new NotImplementedException();
            }

            protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                pqDataSingleRecord.AddSingleIpCommonAxisDataItem(stateData.CurrentSampleNo, IP_START_EXT.time, IP_START_EXT.ms);
            }

            protected override ushort Cookie()
            {
                return 0xBEEF;
            }
        }
        /// <summary>
        /// Reads the same IP_START_EXT struct as BaseIpStartExt, adds the same axis point and
        /// returns the same cookie value.
        /// </summary>
        protected class BaseIpStartEN50160 : NativeData
        {
            PQ92Native.IP_START_EXT IP_START_EXT;
            protected override Type GetNativeType()
            {
                return typeof(PQ92Native.IP_START_EXT);
            }

            protected override void AcceptRawObject(object rawObject)
            {
                IP_START_EXT = (PQ92Native.IP_START_EXT)rawObject;
            }

            protected override void ReturnPqData(IntermediateData pqIntermediateData)
            {
                throw new NotImplementedException();
            }

            protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                pqDataSingleRecord.AddSingleIpCommonAxisDataItem(stateData.CurrentSampleNo, IP_START_EXT.time, IP_START_EXT.ms);
            }
            protected override ushort Cookie()
            {
                return 0xBEEF;
            }
        }
        /// <summary>
        /// Consumes one IP_REC at a time: its values go to ChannelDefinitions[CurrentChannelNo] at
        /// CurrentSampleNo, and the channel counter then advances by one.
        /// </summary>
        protected class BaseIpRec : NativeData
        {
            PQ92Native.IP_REC IP_REC;
            protected override Type GetNativeType()
            {
                return typeof(PQ92Native.IP_REC);
            }

            protected override void AcceptRawObject(object rawObject)
            {
                IP_REC = (PQ92Native.IP_REC)rawObject;
            }

            protected override void ReturnPqData(IntermediateData pqIntermediateData)
            {
                throw new NotImplementedException();
            }

            protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                UpdateIpRecord(pqIntermediateData, pqDataSingleRecord);
            }
            protected override ushort Cookie()
            {
                return 0;
            }

            #region Helpers
            protected virtual void UpdateIpRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                int channelNo = stateData.CurrentChannelNo;
                int currentSample = stateData.CurrentSampleNo;
                var chanDef = pqIntermediateData.ChannelDefinitions[channelNo];
                // Plain quantities carry avg, min and max. Harmonic and interharmonic channels
                // carry avgon, max and maxTHDrms, tagged RmsAvgOn, HarmMax and HarmMaxTHDrms.
                // Values and interval types are paired by position, so both arrays must keep the
                // same order and length.
                if (!pqIntermediateData.ChannelDefinitions[channelNo].QuantityInfo.IsHarmonic && !pqIntermediateData.ChannelDefinitions[channelNo].QuantityInfo.IsInterharmonic)
                {
                    stateData.Scaling.AddIpIntervals(pqDataSingleRecord,
                        channelNo,
                        currentSample,
                        pqIntermediateData,
                        new ushort[] { IP_REC.rms.avg, IP_REC.rms.min, IP_REC.rms.max },
                        new IntervalType[] { IntervalType.RmsAvg, IntervalType.RmsMin, IntervalType.RmsMax });
                }
                else
                {
                    stateData.Scaling.AddIpIntervals(pqDataSingleRecord,
                        channelNo,
                        currentSample,
                        pqIntermediateData,
                        new ushort[] { IP_REC.harm.avgon, IP_REC.harm.max, IP_REC.harm.maxTHDrms },
                        new IntervalType[] { IntervalType.RmsAvgOn, IntervalType.HarmMax, IntervalType.HarmMaxTHDrms });

                }
                // Advancing moves on to the next definition. A channel number at or past
                // ChannelDefinitions.Length makes the array access at the start of this method
                // throw IndexOutOfRangeException.
                stateData.CurrentChannelNo = channelNo + 1;
            }
            #endregion
        }
        /// <summary>
        /// Handles the extended interval struct, which carries four values per channel instead of
        /// three.
        /// </summary>
        protected class BaseIpRecExt : NativeData
        {
            private PQ92Native.IP_REC_EXT IP_REC_EXT;

            protected override Type GetNativeType()
            {
                return typeof(PQ92Native.IP_REC_EXT);
            }

            protected override void AcceptRawObject(object rawObject)
            {
                IP_REC_EXT = (PQ92Native.IP_REC_EXT)rawObject;
            }

            protected override void ReturnPqData(IntermediateData pqIntermediateData)
            {

            }

            protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                UpdateIpRecord(pqIntermediateData, pqDataSingleRecord);
            }
            protected override ushort Cookie()
            {
                return 0;
            }

            #region Helpers
            protected virtual void UpdateIpRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                int channelNo = stateData.CurrentChannelNo;
                int currentInterval = stateData.CurrentSampleNo;

                // When more value structs arrive than channels were defined, this fails before any
                // array access, with a message naming the interval and both counts.
                if(channelNo >= pqIntermediateData.ChannelDefinitions.Length)
                {
                    throw new Exception($"While downloading interval {currentInterval}, current channel number ({channelNo}) was larger than the reported number of channels ({pqIntermediateData.ChannelDefinitions.Length}) for this record!");
                }
                var currentChannelDefinitions = pqIntermediateData.ChannelDefinitions[channelNo];
                // Plain quantities carry avg, min, max and avgon. Harmonic ones carry avgon,
                // avgperc, max and maxTHDrms, with avgperc tagged Pct95. Position pairs each value
                // with its interval type.
                if (!currentChannelDefinitions.QuantityInfo.IsHarmonic && !currentChannelDefinitions.QuantityInfo.IsInterharmonic)
                {
                    stateData.Scaling.AddIpIntervals(pqDataSingleRecord,
                        channelNo,
                        currentInterval,
                        pqIntermediateData,
                        new ushort[] { IP_REC_EXT.erms.avg, IP_REC_EXT.erms.min, IP_REC_EXT.erms.max, IP_REC_EXT.erms.avgon },
                        new IntervalType[] { IntervalType.RmsAvg, IntervalType.RmsMin, IntervalType.RmsMax, IntervalType.RmsAvgOn });

                }
                else
                {
                    stateData.Scaling.AddIpIntervals(pqDataSingleRecord,
                        channelNo,
                        currentInterval,
                        pqIntermediateData,
                        new ushort[] { IP_REC_EXT.eharm.avgon, IP_REC_EXT.eharm.avgperc, IP_REC_EXT.eharm.max, IP_REC_EXT.eharm.maxTHDrms },
                        new IntervalType[] { IntervalType.RmsAvgOn, IntervalType.Pct95, IntervalType.HarmMax, IntervalType.HarmMaxTHDrms });

                }
                stateData.CurrentChannelNo = channelNo + 1;

            }
            #endregion
        }
        /// <summary>
        /// Adds nothing, so EN50160 interval values are handled exactly as in BaseIpRecExt, cookie
        /// value 0 included.
        /// </summary>
        protected class BaseIpRecEN50160 : BaseIpRecExt
        {

        }
        /// <summary>
        /// Turns the waveform start struct into the snapshot length, the frequency, and the actual
        /// start and stop times, and copies them to both the intermediate data and the single
        /// record's properties.
        /// </summary>
        protected class BaseWfStart : NativeData
        {
            protected PQ92Native.WF_START WF_START;
            protected override ushort Cookie()
            {
                return 0xCECA;
            }

            protected override Type GetNativeType()
            {
                return typeof(PQ92Native.WF_START);
            }

            protected override void AcceptRawObject(object rawObject)
            {
                WF_START = (PQ92Native.WF_START)rawObject;
            }
            protected override void ReturnPqData(IntermediateData pqIntermediateData)
            {
            }

            protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                GetWfStartProperties(pqIntermediateData, pqDataSingleRecord);
            }

            #region Helpers
            protected virtual double GetSnapshotLength(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                // The snapshot length is (65535 - tRel) divided by ProcessorFrequencyKHz, times
                // NumberOfIntervals (wfRec.len for Transient records), divided by 1000. For
                // example, tRel 65035 at 10 kHz gives 500 / 10 = 50, and 1000 intervals then give
                // 50 * 1000 / 1000 = 50, stored as SnapshotLengthMs.
                return (65535 - WF_START.tRel) / stateData.Scaling.ProcessorFrequencyKHz * pqIntermediateData.Properties.NumberOfIntervals / 1000.0;
            }

            protected virtual double GetSnapshotFrequency(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                // A raw 65535 yields NaN rather than 655.35. Other values are in hundredths, so
                // 5002 gives 50.02.
                if (WF_START.freq == 65535)
                    return double.NaN;
                return WF_START.freq / 100.0;
            }
            protected virtual void GetWfStartProperties(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {

                // The length is computed first because the stop time is the start time plus
                // SnapshotLengthMs milliseconds.
                pqDataSingleRecord.PQTimeAxis.SnapshotLengthMs = GetSnapshotLength(pqIntermediateData, pqDataSingleRecord);
                pqIntermediateData.Properties.SnapshotFrequencyHz = GetSnapshotFrequency(pqIntermediateData, pqDataSingleRecord);

                pqIntermediateData.Properties.ActualStartTime = UnixTime.ConvertToDateTime(WF_START.time, WF_START.ms);
                pqIntermediateData.Properties.ActualStopTime = pqIntermediateData.Properties.ActualStartTime.AddMilliseconds(pqDataSingleRecord.PQTimeAxis.SnapshotLengthMs);

                pqDataSingleRecord.PQRecordProperties.SnapshotFrequencyHz = pqIntermediateData.Properties.SnapshotFrequencyHz;
                pqDataSingleRecord.PQRecordProperties.ActualStartTime = pqIntermediateData.Properties.ActualStartTime;
                pqDataSingleRecord.PQRecordProperties.ActualStopTime = pqIntermediateData.Properties.ActualStopTime;

                // A frequency scalar is added only when the settings name a sync quantity whose
                // type is not None. Its value can be NaN when GetSnapshotFrequency read 65535.
                var qInfo = pqIntermediateData.Settings.FrequencySyncQuantity;
                if (qInfo.QuantityType != QuantityType.None)
                {
                    pqIntermediateData.ListOfScalarValues.Add(new ScalarValue(
                        qInfo.SetQuantityType(QuantityType.Frequency),
                        new UnitInfo(Unit.Hertz),
                        pqIntermediateData.Properties.SnapshotFrequencyHz));
                }
            }
            #endregion
        }
        /// <summary>
        /// Turns each REC_POWLOGEN into one energy data item on the single record; ReturnPqData
        /// does nothing.
        /// </summary>
        protected class BasePowLogEn : NativeData
        {
            PQ92Native.REC_POWLOGEN REC_POWLOGEN;
            protected override Type GetNativeType()
            {
                return typeof(PQ92Native.REC_POWLOGEN);
            }

            protected override void AcceptRawObject(object rawObject)
            {
                REC_POWLOGEN = (PQ92Native.REC_POWLOGEN)rawObject;
            }

            protected override void ReturnPqData(IntermediateData pqIntermediateData)
            {
            }

            protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                UpdateIpRecord(pqIntermediateData, pqDataSingleRecord);
            }
            protected override ushort Cookie()
            {
                return 0xA1FA;
            }

            #region Helpers
            protected virtual void UpdateIpRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                // Each argument is the sum of a field pair, the field ending in 2 plus the plain
                // one: ePpos2 + ePpos, then the ePneg, eQpos and eQneg pairs, in that order.
                pqDataSingleRecord.AddEnergyData(
                    REC_POWLOGEN.ePpos2 + REC_POWLOGEN.ePpos,
                    REC_POWLOGEN.ePneg2 + REC_POWLOGEN.ePneg,
                    REC_POWLOGEN.eQpos2 + REC_POWLOGEN.eQpos,
                    REC_POWLOGEN.eQneg2 + REC_POWLOGEN.eQneg);
            }
            #endregion
        }
        #endregion
        public PQ92Structs() : base() { }
    }
}
