/*
 * Supplies the PQ110 versions of the binary record structures that the parser requests through
 * PQ100Structs. The record specification adds trigger details to waveform snapshot records and
 * hands channel descriptors to PQ110ChannelDefinitionParser. The record entry turns the
 * channel-group bits into RecordSubType flags and a voltage-harmonics flag, which that channel
 * parser then reads. The EN50160 interval start also stores two signaling counters. The two
 * middle-record-end structures are not decoded: each checks a cookie and a computed length, passes
 * the block to the data-length and CRC bookkeeping, and skips it.
 */
using System;
using System.Runtime.InteropServices;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// Contains every binary structure that we can receive from PQ110. 
    /// </summary>
    internal class PQ110Structs : PQ100Structs
    {


        public override NativeData GetRecSpec()
        {
            return new PQ110RecSpec();
        }

        public override NativeData GetRecEntry()
        {
            return new PQ110RecEntry();
        }

        /// <summary>
        /// Both middle-record-end variants are returned as new objects on each call and differ only
        /// in their block size.
        /// </summary>
        public override INativeData GetCircularIpMiddleRecEnd()
        {
            return new PQ110CircularIpMiddleRecEnd();
        }

        public override INativeData GetCircularEN50160IpMiddleRecEnd()
        {
            return new PQ110CircularEN50160IpMiddleRecEnd();
        }

        public override NativeData GetIpStartEN50160()
        {
            return new PQ110IpStartEN50160();
        }



        /// <summary>
        /// An EN50160 interval block is an IP_START_PQ struct plus 2 bytes per channel plus 2
        /// trailing bytes; with 8 channels, that is the struct size plus 18.
        /// </summary>
        protected class PQ110CircularEN50160IpMiddleRecEnd : PQ110CircularIpMiddleRecEnd
        {
            protected override int GetBlockSize(IntermediateData intermData)
            {
                return Marshal.SizeOf(default(PQ100Native.IP_START_PQ)) +
                       ((int)intermData.Properties.NumberOfChannels) * 2 + 2;
            }
        }


        protected class PQ110CircularIpMiddleRecEnd : INativeData
        {
            /// <summary>
            /// An extended interval block is an IP_START_EXT struct plus 8 bytes per channel plus 2
            /// trailing bytes; with 8 channels, that is the struct size plus 66. The method is
            /// virtual so the EN50160 variant can replace the layout.
            /// </summary>
            protected virtual int GetBlockSize(IntermediateData intermData)
            {
                return Marshal.SizeOf(default(PQ100Native.IP_START_EXT)) +
                       ((int)intermData.Properties.NumberOfChannels) * 8 + 2;
            }

            /// <summary>
            /// Reads nothing into fields: it only confirms that the block is present and complete,
            /// accounts for it in the data length and CRC, and drops it from the buffer so the next
            /// structure starts at the following byte.
            /// </summary>
            public ParserResult GetParserResult(ParserExceptionHandling parserExceptionHandling,
                                                BinaryQueue receiveBuffer,
                                                StateData stateData,
                                                IntermediateData pqIntermediateData,
                                                PQDataSingleRecord pqDataSingleRecord)
            {
                const int ipStartExtCookie = 0xB1BA;

                // Any result other than Success is returned unchanged; under ThrowAllExceptCookie,
                // the parser receives CookieNotFound and treats the block as absent.
                ParserResult ret = CookieHelper.Check(ipStartExtCookie, receiveBuffer, parserExceptionHandling);
                if (ret != ParserResult.Success)
                    return ret;

                int blockSize = GetBlockSize(pqIntermediateData);
                // A short buffer returns NotEnoughDataForObject before any skip, so no block bytes
                // are dropped here.
                if (receiveBuffer.Length < blockSize)
                    return ParserResult.NotEnoughDataForObject;

                // Called before Skip, so it receives the buffer with this block still at its head.
                NativeData.UpdateDataLengthAndCRC(receiveBuffer, stateData, blockSize);

                receiveBuffer.Skip(blockSize);

                return ParserResult.Success;
            }
        }


        /// <summary>
        /// Record specification for PQ110: it uses the PQ110 lookup tables and channel parser and,
        /// for waveform snapshots, extracts the trigger settings before the base specification
        /// handling.
        /// </summary>
        protected class PQ110RecSpec : PQ100RecSpec
        {
            protected override IQuantityLookupTables GetQuantityLookupTables()
            {
                return PQ110Constants.QuantityLookupTables;
            }

            protected override IChannelDefinitionParser CreateChannelDefinitionParser(IntermediateData pqIntermediateData, IQuantityLookupTables lookupTables)
            {
                return new PQ110ChannelDefinitionParser(pqIntermediateData.Properties,
                                                        pqIntermediateData.Settings, lookupTables);
            }

            protected override void GenerateSpecData(IntermediateData pqIntermediateData)
            {
                // Only the RecordingWaveform1024 and RecordingWaveform512 subtypes of waveform
                // snapshots get trigger details here; every other record goes straight to the base
                // handling.
                if (pqIntermediateData.Properties.MainType == RecordMainType.WaveformSnapshot)
                {
                    if (pqIntermediateData.Properties.SubType == RecordSubType.RecordingWaveform1024 ||
                        pqIntermediateData.Properties.SubType == RecordSubType.RecordingWaveform512)
                    {

                        // trigSel packs the trigger channel code in its upper 12 bits and the
                        // source flags in its low 4 bits; 0x0123 gives channel code 0x12 and
                        // source bits 0x3.
                        UInt16 srcChanVrsNo = (UInt16)((REC_SPEC_PP.wfRec.trigSel & (UInt16)0xFFF0) >> 4);
                        TriggerSource trigSrc = TriggerSource.None;

                        // If second byte of the triggerSource 
                        //     (which is used to describe transient trigger sources) is not zero
                        if (pqIntermediateData.Properties.SubType == RecordSubType.RecordingWaveform512)
                        {
                            // The 512 subtype is read as a transient trigger, and the 1024 subtype
                            // as a waveform trigger.
                            trigSrc = GetTransientTriggerSources(REC_SPEC_PP.wfRec.trigSel);
                        }
                        else
                        {
                            trigSrc = GetWaveformTriggerSources(REC_SPEC_PP.wfRec.trigSel);
                        }

                        // The channel code is resolved to a quantity and then to its channel
                        // definition; if no channel matches, default conversion constants scale
                        // the value.
                        QuantityInfo qI = stateData.Scaling.ChannelCodeParser.GetQuantityInfo(srcChanVrsNo, pqIntermediateData.Settings.PhaseType);

                        PQChannelDefinition chanDef = pqIntermediateData.GetChannelDefinition(PQConversion.GetQuantityCategory(qI.QuantityType), qI.PhaseType, qI.PhaseNumber);

                        ConversionConstants constants = chanDef != null ? chanDef.ConversionConstants : new ConversionConstants();

                        // The raw trigger value is converted as a signed waveform sample, using
                        // the record's scaling data for the trigger quantity.
                        float val = (float)(stateData.Scaling.ConvertToActualWfValueSigned(REC_SPEC_PP.wfRec.trigVal,
                                                                              ScalingData.FromIntermediateData(pqIntermediateData, qI),
                                                                              constants));

                        // trigSetVal is held in tenths, so 2305 becomes a threshold of 230.5.
                        float trigVal = (float)(REC_SPEC_PP.wfRec.trigSetVal) / 10.0f;

                        // The sample position counts whole 1024-sample buffers plus the offset
                        // into the current one; buffer 2, sample 100 gives 2148. It is stored both
                        // as text here and as a number below.
                        pqIntermediateData.Properties.AdvancedProperties.Add("Trigger.SamplePosition", ((REC_SPEC_PP.wfRec.trigBuffer * 1024) +
                                          (REC_SPEC_PP.wfRec.trigSample)).ToString());
                        pqIntermediateData.Properties.AdvancedProperties.Add("Trigger.Source", EnumHelper<TriggerSource>.ToString(trigSrc));
                        pqIntermediateData.Properties.AdvancedProperties.Add("Trigger.Value", val.ToString());
                        pqIntermediateData.Properties.AdvancedProperties.Add("WF_REC_SPEC.pretriglen", REC_SPEC_PP.wfRec.pretrigLen.ToString());
                        pqIntermediateData.Properties.AdvancedProperties.Add("WF_REC_SPEC.trigSel", REC_SPEC_PP.wfRec.trigSel.ToString());
                        pqIntermediateData.Properties.AdvancedProperties.Add("WF_REC_SPEC.trigVal", REC_SPEC_PP.wfRec.trigVal.ToString());
                        pqIntermediateData.Properties.AdvancedProperties.Add("WF_REC_SPEC.trigSetVal", REC_SPEC_PP.wfRec.trigSetVal.ToString());

                        pqIntermediateData.Properties.AdvancedProperties.TriggerSamplePosition = (REC_SPEC_PP.wfRec.trigBuffer * 1024) +
                                          (REC_SPEC_PP.wfRec.trigSample);
                        pqIntermediateData.Properties.AdvancedProperties.TriggerSource = trigSrc;
                        pqIntermediateData.Properties.AdvancedProperties.TriggerQuantity = qI;
                        pqIntermediateData.Properties.AdvancedProperties.TriggerValue = val;
                        pqIntermediateData.Properties.AdvancedProperties.TriggerThresholdValue = trigVal;

                    }
                }

                // The base specification handling runs for every record, after any trigger details
                // are added.
                base.GenerateSpecData(pqIntermediateData);
            }



            /// <summary>
            /// For waveform triggers, a zero low nibble means no trigger; otherwise, bit 0x1 maps
            /// to HALFCYCLE_RMS and bit 0x2 to PQ_SIGNALING through FlagsMapper.
            /// </summary>
            private TriggerSource GetWaveformTriggerSources(UInt16 source)
            {
                source &= (UInt16)0x000F;

                if (source == 0x0000)
                    return TriggerSource.None;

                return FlagsMapper.Map<TriggerSource>(source,
                                    Fmap.Get(0x0001, TriggerSource.HALFCYCLE_RMS),
                                    Fmap.Get(0x0002, TriggerSource.PQ_SIGNALING));
            }

            /// <summary>
            /// For transient triggers, any nonzero low nibble, from 0x1 through 0xF, reports
            /// HALFCYCLE_RMS_FAST.
            /// </summary>
            protected virtual TriggerSource GetTransientTriggerSources(UInt16 source)
            {
                source &= (UInt16)0x000F;

                if (source == 0x0000)
                    return TriggerSource.None;

                return TriggerSource.HALFCYCLE_RMS_FAST;
            }
        }

        protected class PQ110RecEntry : PQ100RecEntry
        {
            protected override void GetMiscProperties(IntermediateData pqIntermediateData)
            {
                // Base properties are read first; output-measurement and custom-logging-set
                // records then return with no channel groups or harmonics flag set here.
                base.GetMiscProperties(pqIntermediateData);

                if (pqIntermediateData.Properties.MainType == RecordMainType.OUTPUT_MEASUREMENT ||
                    pqIntermediateData.Properties.MainType == RecordMainType.CUSTOM_LOGGING_SET)
                    return;

                UInt16 channels = REC_ENTRY_PP.selected_channel_groups;

                // Each set bit of selected_channel_groups becomes its RecordSubType flag;
                // REC_INC_HARM and REC_INC_IHARM yield the Harmonics and
                // RecordingLineToLineHarmonicChannels flags that PQ110ChannelDefinitionParser
                // combines when it assigns harmonic quantities.
                pqIntermediateData.Properties.SelectedChannelGroups =
                    FlagsMapper.Map<RecordSubType>(channels,
                                                   Fmap.Get(PQ110Constants.REC_INC_VCF, RecordSubType.UIF),
                                                   Fmap.Get(PQ110Constants.REC_INC_FLICK, RecordSubType.Flicker),
                                                   Fmap.Get(PQ110Constants.REC_INC_HARM, RecordSubType.Harmonics),
                                                   Fmap.Get(PQ110Constants.REC_INC_IHARM, RecordSubType.RecordingLineToLineHarmonicChannels),
                                                   Fmap.Get(PQ110Constants.REC_INC_VIHARM, RecordSubType.IHarmonics),
                                                   Fmap.Get(PQ110Constants.REC_INC_PWR_ENG, RecordSubType.Power),
                                                   Fmap.Get(PQ110Constants.REC_INC_SIG, RecordSubType.Signaling),
                                                   Fmap.Get(PQ110Constants.REC_INC_SYM, RecordSubType.Symmetry),
                                                   Fmap.Get(PQ110Constants.REC_START_MAN_AUTO, RecordSubType.RecordingManual),
                                                   Fmap.Get(PQ110Constants.REC_CIRC_FLASH, RecordSubType.Circular));
                // The REC_INC_VIHARM bit is also kept as its own flag, which
                // PQ110ChannelDefinitionParser checks before any channel-group combination.
                bool retVal = ((channels & PQ110Constants.REC_INC_VIHARM) == PQ110Constants.REC_INC_VIHARM);
                pqIntermediateData.Properties.OnlyVoltageHarmonicsIncludedInRecording = retVal;
            }
        }

        /// <summary>
        /// Inherits structures that we can receive from
        /// PQ EN50160 datastreams
        /// </summary>
        protected class PQ110IpStartEN50160 : PQ100IpStartEN50160
        {
            /// <summary>
            /// After the base interval record is returned, the not-OK counts for signaling
            /// frequencies 1 and 2 are appended to the intermediate data.
            /// </summary>
            protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
            {
                base.ReturnPqRecord(pqIntermediateData, pqDataSingleRecord);

                pqIntermediateData.AppendSignalingCounters(1, IP_START_PQ.GetFreq1SigNotOKcnt());
                pqIntermediateData.AppendSignalingCounters(2, IP_START_PQ.GetFreq2SigNotOKcnt());
            }

        }
    }
}
