/*
 * Turns the raw structs read from a PQ100 instrument into the program's shared intermediate model:
 * record settings, channel definitions, scalars, voltage events, alarms and instrument data.
 * PQ100Structs derives from PQ92Structs and overrides its factory methods so that each call
 * returns a PQ100-specific NativeData wrapper. Each wrapper reports its marshalled struct type
 * through GetNativeType, keeps the object given to AcceptRawObject in a typed field, and overrides
 * base hooks that write into IntermediateData or a PQDataSingleRecord. The wrappers share the
 * inherited stateData, whose Scaling, ConnectedInstrument and CurrentSampleNo drive scaling and
 * sample placement. Some hooks read settings that other hooks must fill first, such as the wiring
 * configuration, the phase 0 ratios, the channel definitions and the nominal frequency.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Elsalix.PowerView.Instrument
{
	/// <summary>
	/// Any factory method not overridden here falls back to the PQ92 wrapper; GetRecVAlarm is the
	/// only factory that is new at this level.
	/// </summary>
	internal class PQ100Structs : PQ92Structs
	{
		public override NativeData GetRecEntry()
		{
			return new PQ100RecEntry();
		}

		public override NativeData GetRecSpec()
		{
			return new PQ100RecSpec();
		}

		public override NativeData GetIpStartEN50160()
		{
			return new PQ100IpStartEN50160();
		}

		public override NativeData GetRecVEvent()
		{
			return new PQ100RecVEvent();
		}

		public override NativeData GetIpStartExt()
		{
			return new PQ100IpStartExt();
		}

		public override NativeData GetInstDataExt()
		{
			return new PQ100InstDataExt();
		}

		public override NativeData GetWfStart()
		{
			return new PQ100WfStart();
		}

		/// <summary>
		/// One record list item is a REC_ENTRY followed by a REC_SPEC, so its length is the sum of
		/// their marshalled sizes; for example, 120 and 200 bytes would give 320. The sum is cast
		/// to ushort, so it has to stay below 65536.
		/// </summary>
		public override ushort GetSingleRecordListItemLength()
		{
			PQ100Native.REC_ENTRY recEntry = new PQ100Native.REC_ENTRY();
			PQ100Native.REC_SPEC recSpec = new PQ100Native.REC_SPEC();
			return (ushort)(Marshal.SizeOf(recEntry) + Marshal.SizeOf(recSpec));
		}

		/// <summary>
		/// Declared virtual here rather than overridden, so a caller needs a PQ100Structs reference
		/// (or a subclass) to reach the alarm wrapper.
		/// </summary>
		public virtual NativeData GetRecVAlarm()
		{
			return new PQ100RecVAlarm();
		}

		//############################################################################
		#region CLASSES FOR DATA MEMBERS IN PQ100 NATIVE
		//############################################################################


		//############################################################################
		#region REC_ENTRY
		//############################################################################
		protected class PQ100RecEntry : BaseRecEntry
		{
			/// <summary>
			/// Typed view of the entry; AcceptRawObject also stores the same reference in the
			/// inherited REC_ENTRY field so that base-class code works on this record.
			/// </summary>
			protected PQ100Native.REC_ENTRY REC_ENTRY_PP;
			
			protected override Type GetNativeType()
			{
				return typeof(PQ100Native.REC_ENTRY);
			}
			
			protected override void AcceptRawObject(object rawObject)
			{
				// The 'as' cast gives null, rather than an exception, when the raw object is of
				// another type.
				REC_ENTRY_PP = rawObject as PQ100Native.REC_ENTRY;
				REC_ENTRY = REC_ENTRY_PP;
				if (Log.DebuggingEnabled)
				{
					Log.LogStruct(this, REC_ENTRY.GetType(), REC_ENTRY);
				}
			}
			
			/// <summary>
			/// v10_syncFreq selects the frequency-sync channel: codes 0 to 2 are voltage phases 1
			/// to 3, and codes 3 to 5 are current phases 1 to 3. For example, 4 gives current phase
			/// 2, and 1 gives voltage phase 2.
			/// </summary>
			protected override void GetMiscProperties(IntermediateData pqIntermediateData)
			{
				QuantityType syncQuantityType = QuantityType.InstantaneousLineVoltage;
				byte nativeFreqSyncValue = REC_ENTRY_PP.v10_syncFreq;
				int syncPhaseNo = 1;
				if (nativeFreqSyncValue >= 3)
				{
					syncQuantityType = QuantityType.InstantaneousLineCurrent;
					syncPhaseNo = nativeFreqSyncValue - 3 + 1;
				}
				else
				{
					syncQuantityType = QuantityType.InstantaneousLineVoltage;
					syncPhaseNo = nativeFreqSyncValue + 1;
				}
				// A code outside 0 to 5 gives a phase number outside 1 to 3, and the phase is
				// reset to 1 while the quantity type is kept. For example, 7 yields current phase
				// 1, and 255 yields current phase 253, which is then reset to current phase 1.
				if (syncPhaseNo < 1 || syncPhaseNo > 3)
				{
					syncPhaseNo = 1;
				}
				// The phase type comes from the wiring configuration that is already in Settings,
				// and the base properties are filled only after the sync quantity has been set.
				pqIntermediateData.Settings.FrequencySyncQuantity = new QuantityInfo(syncQuantityType, PQConversion.GetPhaseType(pqIntermediateData.Settings.WiringConfiguration), syncPhaseNo);
				base.GetMiscProperties(pqIntermediateData);
			}
			
			/// <summary>
			/// Adds the neutral (phase 0) clamp from the v10 neutral clamp and CT fields before the
			/// base appends its own entries. It looks up the phase 0 current ratio, which
			/// GenerateRangesAndRatios in this class adds, so that method has to run first.
			/// </summary>
			protected override void GenerateClampDataList(IntermediateData pqIntermediateData)
			{
				PQClampData singleClampData = stateData.Scaling.ClampDataCalculator.GetSingleClampData(REC_ENTRY_PP.v10_Iclamp_N, REC_ENTRY_PP.v10_ctN, REC_ENTRY_PP.hw_version, pqIntermediateData.Settings.GetCurrentRatioByPhaseNumber(0).Range);
				singleClampData.PhaseNumber = 0;
				pqIntermediateData.Settings.ClampData.Add(singleClampData);
				base.GenerateClampDataList(pqIntermediateData);
			}
			
			/// <summary>
			/// Reuses PQ100InstDataExt.UpdateInstrumentData by wrapping the entry's build number in
			/// a fresh INSTDATA_EXT. Only buildNo is set, so FunctionCode receives whatever a newly
			/// constructed INSTDATA_EXT holds in its function field.
			/// </summary>
			protected override PQInstrument GetInstrumentData()
			{
				PQInstrument pQInstrument = base.GetInstrumentData();
				PQ100Native.INSTDATA_EXT instDataExt = new PQ100Native.INSTDATA_EXT();
				instDataExt.buildNo = REC_ENTRY_PP.v10_build_no;
				new PQ100InstDataExt().UpdateInstrumentData(pQInstrument, instDataExt);
				return pQInstrument;
			}
			
			/// <summary>
			/// For voltage event tables, the event count is the total record size divided by the
			/// marshalled REC_VEVENT size, using integer division that drops any partial trailing
			/// bytes. For example, 1000 bytes of 48-byte events gives 20. The event/alarm flags are
			/// copied for every record type.
			/// </summary>
			protected override void GetPQIntermediateData(IntermediateData pqIntermediateData, int recordNo)
			{
				base.GetPQIntermediateData(pqIntermediateData, recordNo);
				if (pqIntermediateData.Properties.MainType == RecordMainType.VoltageEventTable)
				{
					pqIntermediateData.Properties.NumberOfEvents = (int)(pqIntermediateData.TotalRecordSize / (ulong)Marshal.SizeOf(typeof(PQ100Native.REC_VEVENT)));
				}
				pqIntermediateData.Properties.EventsAlarmsIncludedFlags = REC_ENTRY_PP.v10_EventAlarmBits;
			}

			/// <summary>
			/// Single-phase two-wire wiring returns early. Otherwise bits 12 to 15 of meastype pick
			/// the wiring: 0 is split phase, 1 is L-N, and 2 or any other value is L-L-L. For
			/// example, meastype 0x1234 gives 1, which is L_N.
			/// </summary>
			protected override PhaseWiring GetPhaseWiring(IntermediateData pqIntermediateData)
			{
				if (pqIntermediateData.Settings.WiringConfiguration == WiringConfiguration.SinglePhaseTwoWire)
				{
					return PhaseWiring.SinglePhase;
				}
				switch ((REC_ENTRY_PP.meastype >> 12) & 0xF)
				{
					case 0: return PhaseWiring.SplitPhase;
					case 1: return PhaseWiring.L_N;
					case 2: return PhaseWiring.L_L_L;
					default: return PhaseWiring.L_L_L;
				}
			}
			
			/// <summary>
			/// After the base has built the per-phase ratios, neutral (phase 0) entries are added
			/// as independent deep copies of phase 1. The neutral voltage keeps the phase 1 ratio.
			/// The neutral current ratio is replaced by the one scaled from v10_ctN. Phase 1 ratios
			/// must therefore exist after the base call.
			/// </summary>
			protected override void GenerateRangesAndRatios(IntermediateData pqIntermediateData)
			{
				base.GenerateRangesAndRatios(pqIntermediateData);
				PQChannelRatio deepCopy = pqIntermediateData.Settings.GetVoltageRatioByPhaseNumber(1).GetUniqueDeepCopy();
				PQChannelRatio deepCopy2 = pqIntermediateData.Settings.GetCurrentRatioByPhaseNumber(1).GetUniqueDeepCopy();
				deepCopy.PhaseNumber = 0;
				deepCopy2.PhaseNumber = 0;
				deepCopy2.Ratio = stateData.Scaling.GetCurrentRatio(REC_ENTRY_PP.v10_ctN);
				pqIntermediateData.Settings.VoltageRatios.Add(deepCopy);
				pqIntermediateData.Settings.CurrentRatios.Add(deepCopy2);
			}
		}
		#endregion
		#region REC_SPEC
		//############################################################################
		protected class PQ100RecSpec : BaseRecSpec
		{
			/// <summary>
			/// Unlike the entry wrapper, this field is not copied to a base field, and the direct
			/// cast throws InvalidCastException on a raw object of another type.
			/// </summary>
			protected PQ100Native.REC_SPEC REC_SPEC_PP;
			
			protected override Type GetNativeType()
			{
				return typeof(PQ100Native.REC_SPEC);
			}
			
			protected override void AcceptRawObject(object rawObject)
			{
				REC_SPEC_PP = (PQ100Native.REC_SPEC)rawObject;
			}
			
			/// <summary>
			/// Get the array of all Wf Channels defined in Wf spec member
			/// </summary>
			/// <param name="pqIntermediateData"></param>
			/// <returns>Array of Wf channel objects</returns>
			protected override PQChannelDefinition[] GetWfChannelDefinitions(IntermediateData pqIntermediateData)
			{
    			// Bits 0 to 3 of sel flag voltage L1, L2, L3 and N; bits 4 to 7 flag current L1,
    			// L2, L3 and N. Definitions are filled in the order V1 to V3, I1 to I3, VN, IN,
    			// using only the flagged channels, and wfPhaseCount is the next free slot. For
    			// example, sel 0x37 yields V1, V2, V3, I1, I2.
    			ushort lineVoltageChanFlags; //low nibble of the 'sel'
				ushort currentChanFlags; //high nibble of the 'sel'
				uint wfPhaseCount;
				uint wfTotalCheckCount;
				byte lineCount;
				PhaseType phaseType;
				PQChannelDefinition[] chanDefs;
				ushort[] gainVolt, offsetVolt, noiseVolt;
				ushort[] gainCurr, offsetCurr, noiseCurr;

				if (Log.DebuggingEnabled) Log.LogStruct(this, this.REC_SPEC_PP.wfRec.GetType(), this.REC_SPEC_PP.wfRec);

				//Get the masks of active channels
				ushort chanFlags = (ushort)(this.REC_SPEC_PP.wfRec.sel & 0x00FF);
				lineVoltageChanFlags = (ushort)(chanFlags & 0x000F);
				currentChanFlags = (ushort)((chanFlags & 0x00F0) >> 4);

				//Number of channels
				wfTotalCheckCount = (uint)(lineVoltageChanFlags | currentChanFlags); //OR to only count the voltage once
    			
    			//Prepare a list and go
				wfPhaseCount = 0;
    			lineCount = 0;
    			phaseType = PQConversion.GetPhaseType(pqIntermediateData.Settings.WiringConfiguration);
                // The array length comes from chNum rather than from the number of set bits, so
                // slots beyond the flagged channels stay as empty default definitions.
                chanDefs = new PQChannelDefinition[this.REC_SPEC_PP.wfRec.chNum]; // allow room for maximum number of channels
                pqIntermediateData.Properties.NumberOfChannels = chanDefs.Length;
                pqIntermediateData.Properties.NumberOfConsecutiveWf = this.REC_SPEC_PP.wfRec.wavnumber;

				//Build the actual channel definitions, keep only valid ones
				for (int i = 0; i < chanDefs.Length; ++i) chanDefs[i] = new PQ100ChannelDefinition();
						
				//Get all the conversion constants
				gainVolt = this.REC_SPEC_PP.wfRec.GetVoltageGains();
				noiseVolt = this.REC_SPEC_PP.wfRec.GetVoltageNoiseThresholds();
				offsetVolt = this.REC_SPEC_PP.wfRec.GetVoltageOffsets();
				gainCurr = this.REC_SPEC_PP.wfRec.GetCurrentGains();
				noiseCurr = this.REC_SPEC_PP.wfRec.GetCurrentNoiseThresholds();
				offsetCurr = this.REC_SPEC_PP.wfRec.GetCurrentOffsets();

				//Line voltage
				for (byte i = 1; i <= 3; ++i)
				{
					if ((lineVoltageChanFlags & 0x01) > 0)
					{
						// Voltages use the phase type derived from the wiring, while currents
						// below always use SingleSplit; gain, offset and noise arrays are indexed
						// by phase minus one.
						chanDefs[wfPhaseCount].QuantityInfo = new QuantityInfo(QuantityType.InstantaneousLineVoltage, phaseType, i);
						chanDefs[wfPhaseCount].ConversionConstants.Gain = gainVolt[i - 1];
						chanDefs[wfPhaseCount].ConversionConstants.Offset = offsetVolt[i - 1];
						chanDefs[wfPhaseCount].ConversionConstants.NoiseCorrection = noiseVolt[i - 1];
						wfPhaseCount++;
					}
					// Shifting after each phase means that, after three iterations, the neutral
					// flag (originally bit 3) sits in bit 0 for the neutral check below.
					lineVoltageChanFlags = (ushort)(lineVoltageChanFlags >> 1);
				}

				Log.DebugWriteLine(this, string.Format("Conv.Consts: GainU({0},{1},{2}), GainI({3},{4},{5})", gainVolt[0], gainVolt[1], gainVolt[2], gainCurr[0], gainCurr[1], gainCurr[2]));

				//Line current
				for (byte i = 1; i <= 3; ++i)
				{
					if ((currentChanFlags & 0x01) > 0)
					{
						chanDefs[wfPhaseCount].QuantityInfo = new QuantityInfo(QuantityType.InstantaneousLineCurrent, PhaseType.SingleSplit, i);
						chanDefs[wfPhaseCount].ConversionConstants.Gain = gainCurr[i - 1];
						chanDefs[wfPhaseCount].ConversionConstants.Offset = offsetCurr[i - 1];
						chanDefs[wfPhaseCount].ConversionConstants.NoiseCorrection = noiseCurr[i - 1];
						wfPhaseCount++;
					}
					currentChanFlags = (ushort)(currentChanFlags >> 1);
				}

				//Neutral voltage
				if ((lineVoltageChanFlags & 0x01) > 0)
				{
					chanDefs[wfPhaseCount].QuantityInfo = new QuantityInfo(QuantityType.InstantaneousLineVoltage, phaseType, 0);
					chanDefs[wfPhaseCount].ConversionConstants.Gain = this.REC_SPEC_PP.wfRec.gainUn;
					chanDefs[wfPhaseCount].ConversionConstants.Offset = this.REC_SPEC_PP.wfRec.offUn;
					chanDefs[wfPhaseCount].ConversionConstants.NoiseCorrection = this.REC_SPEC_PP.wfRec.corrUn;
					wfPhaseCount++;
				}
				//Neutral current
				if ((currentChanFlags & 0x01) > 0)
				{
					chanDefs[wfPhaseCount].QuantityInfo = new QuantityInfo(QuantityType.InstantaneousLineCurrent, PhaseType.SingleSplit, 0);
					chanDefs[wfPhaseCount].ConversionConstants.Gain = this.REC_SPEC_PP.wfRec.gainIn;
					chanDefs[wfPhaseCount].ConversionConstants.Offset = this.REC_SPEC_PP.wfRec.offIn;
					chanDefs[wfPhaseCount].ConversionConstants.NoiseCorrection = this.REC_SPEC_PP.wfRec.corrIn;
					wfPhaseCount++;
				}
				
    			//Find the number of phases
    			for (byte bitCount = 1; bitCount <= 4; ++bitCount)
				{
    				if ((wfTotalCheckCount & 0x01) > 0)
    				{
    					++lineCount;
    				}
    				wfTotalCheckCount = (ushort)(wfTotalCheckCount >> 1);
    			}

				for (int i = 0; i < chanDefs.Length; i++)
				{
					// Also runs on trailing slots that no flag filled.
					chanDefs[i].SetDefaultUnit(pqIntermediateData);
				}

				pqIntermediateData.NumberOfPhases = lineCount;

				return chanDefs;
			}		

			/// <summary>
			/// GetIpChannelDefinitions - This function will fill the IntermediateData object with
			///                           information based on the channel masks that are generated 
			///                           from the selected channels in PowerView.
			/// </summary>
			protected override PQChannelDefinition[] GetIpChannelDefinitions(IntermediateData pqIntermediateData)
			{
				// Totals use 2 mask words and phases use 40 (4 blocks of 10), and each set bit
				// becomes one channel definition. The count is computed separately from the list
				// so that the two can be checked against each other.
				PQChannelDefinition[] chanDefs;
				ushort[] totFlags;
				ushort[] phFlags;
				bool theseAreValid;
				PhaseType thisPhaseType;
				int channelCount;
				IChannelDefinitionParser chanDefParser;

				switch (pqIntermediateData.Properties.MainType)
				{
					case RecordMainType.IP:
					case RecordMainType.IPStandardPLT:
					case RecordMainType.IPEn50160Standard:
						// Sub-type 128 takes masks and the interval count from the inrush spec
						// (inRec), and any other sub-type takes them from the normal spec (ipRec).
						if ((long)pqIntermediateData.Properties.SubType == 128)
						{
							//get the channel masks
							totFlags = REC_SPEC_PP.inRec.ipsel.GetTotalsChannelFlags();
							phFlags = REC_SPEC_PP.inRec.ipsel.GetPhaseChannelFlags();
							Log.DebugWriteLine(this, "Number of Ip channels: ", REC_SPEC_PP.inRec.ipnumber.ToString());
						}
						else
						{
							//get the channel masks
							totFlags = REC_SPEC_PP.ipRec.ipsel.GetTotalsChannelFlags();
							phFlags = REC_SPEC_PP.ipRec.ipsel.GetPhaseChannelFlags();
							Log.DebugWriteLine(this, "Number of Ip channels: ", REC_SPEC_PP.ipRec.ipnumber.ToString());
						}
						//get some other stuff
						theseAreValid = stateData.ConnectedInstrument.IsRecordSystemValid(pqIntermediateData) || stateData.ConnectedInstrument.IsRecordSystem(pqIntermediateData) == false;
						if (Log.DebuggingEnabled)
						{
							Log.WriteLine(this, new string[]
							{
								"Ip/In spec for rec.no. ",
								pqIntermediateData.EntryNumber.ToString(),
								", rec.type ",
								pqIntermediateData.Properties.MainType.ToString(),
								"/",
								pqIntermediateData.Properties.SubType.ToString()
							});
							if (theseAreValid)
							{
								if ((long)pqIntermediateData.Properties.SubType == 128)
								{
									Log.LogStruct(this, REC_SPEC_PP.inRec.GetType(), REC_SPEC_PP.inRec);
								}
								else
								{
									Log.LogStruct(this, REC_SPEC_PP.ipRec.GetType(), REC_SPEC_PP.ipRec);
								}
								Log.DisplayHexAndBits(this, "Tot", totFlags);
								Log.DisplayHexAndBits(this, "Ph", phFlags);
							}
							else
							{
								Log.WriteLine(this, new string[]
								{
									"This is a dummy system record (invalid), skipping dump"
								});
							}
						}
						if (pqIntermediateData.Settings.WiringConfiguration == WiringConfiguration.SinglePhaseTwoWire)
						{
							thisPhaseType = PhaseType.ThreePhase;
						}
						else
						{
							thisPhaseType = PhaseType.SingleSplit;
						}
						//count the number of channel definitions we're working with
						channelCount = 0;
						// Counts set bits in both totals words; each inner loop stops once no
						// higher bits remain, so a zero word costs nothing.
						for (uint k = 0u; k < 2u; k += 1u)
						{
							for (ushort l = totFlags[(int)k]; l > 0; l = (ushort)(l >> 1))
							{
								if ((l & 1) > 0)
								{
									channelCount++;
								}
							}
						}
						// Counts set bits in all 40 phase words. This covers the same words that
						// the creators walk: phase p uses words (p-1)*10 to (p-1)*10+9 for p from
						// 1 to 4.
						for (uint i = 0u; i < 40u; i += 1u)
						{
							for (ushort j = phFlags[(int)i]; j > 0; j = (ushort)(j >> 1))
							{
								if ((j & 1) > 0)
								{
									channelCount++;
								}
							}
						}
						//create the channel definition parser
						chanDefParser = CreateChannelDefinitionParser(pqIntermediateData, GetQuantityLookupTables());
						//create a list of channels
						chanDefs = CreateIpChannelDefinitions(chanDefParser, totFlags, phFlags, thisPhaseType).ToArray();
						// The bit count, not the list length, is reported as the channel count,
						// which is why a mismatch on a valid record throws below and interrupts
						// parsing.
						pqIntermediateData.Properties.NumberOfChannels = channelCount;
						//validate
						if (theseAreValid)
						{
							if (channelCount != chanDefs.Length)
							{
								//we have predicted the wrong number of channels. this is very bad!
								Exception rte = new Exception("Reported number of channels does not match selected channels");
								Log.WriteException(this, "GetIpChanDefs failed when counting bits", rte);
								Log.DisplayHexAndBits(this, "Tot", totFlags);
								Log.DisplayHexAndBits(this, "Ph", phFlags);
								Log.WriteLine(this, new string[]
								{
									"Now throwing exception, parsing will be interrupted"
								});
								throw rte;
							}
							CheckChannelDefinitionsIntegrity(pqIntermediateData, chanDefs, REC_SPEC_PP.ipRec, REC_SPEC_PP.inRec, totFlags, phFlags);
						}
						return chanDefs;
					case RecordMainType.VoltageEventTable:
						// For an event table, ipRec.ipnumber is reinterpreted as the pointer to
						// the first event, and no channel list is produced.
						pqIntermediateData.Properties.EventTablePointerToFirstEvent = REC_SPEC_PP.ipRec.ipnumber;
						Log.WriteLine(this, new string[]
						{
							"Voltage event table, no channels defined"
						});
						return null;
				}
				// Any main type not listed above gets no channel definitions.
				chanDefs = null;
				return chanDefs;
			}
			
			protected override IChannelDefinitionParser CreateChannelDefinitionParser(IntermediateData pqIntermediateData, IQuantityLookupTables lookupTables)
			{
				return new PQ100ChannelDefinitionParser(pqIntermediateData.Settings, lookupTables);
			}
			
			protected override IQuantityLookupTables GetQuantityLookupTables()
			{
				return PQ100Constants.QuantityLookupTables;
			}
			
			protected override PQChannelDefinition CreateNewChannelDefinition()
			{
				return new PQ100ChannelDefinition();
			}
			
			/// <summary>
			/// CreateIpChannelDefinitions - This function will create a list of all the Ip channels
			///                              in the Ip spec member by parsing all the masks.
			/// </summary>
			protected virtual List<PQChannelDefinition> CreateIpChannelDefinitions(IChannelDefinitionParser chanDefParser, ushort[] tot, ushort[] ph, PhaseType phaseType)
			{
				// Totals come first, then phases 1 to 4; within each phase, plain quantities come
				// before voltage and current harmonics.
				List<PQChannelDefinition> list = new List<PQChannelDefinition>();
				list.AddRange(CreateIpTotalsChanDefs(chanDefParser, tot, phaseType));
				list.AddRange(CreateIpPhaseChanDefs(chanDefParser, ph, phaseType));
				return list;
			}

			protected virtual List<PQChannelDefinition> CreateIpPhaseChanDefs(IChannelDefinitionParser chanDefParser, ushort[] ph, PhaseType phaseType)
			{
			    List<PQChannelDefinition> list = new List<PQChannelDefinition>();
                for (byte i = 1; i <= 4; ++i)
			    {
					list.AddRange(GetIpSinglePhaseChanDefs(chanDefParser, ph, phaseType, i));
					list.AddRange(GetIpSinglePhaseHarmChanDefs(chanDefParser, ph, phaseType, i));
				}
				return list;
			}
			
			/// <summary>
			/// In each phase's 10-word block, words 2 to 5 flag voltage harmonics and words 6 to 9
			/// flag current harmonics, 16 per word, so each covers indices 0 to 63. For example,
			/// phase 2, word 3 is ph[13], and its bit 2 gives voltage harmonic index 18. Phase 4 is
			/// passed on as phase 0.
			/// </summary>
			private List<PQChannelDefinition> GetIpSinglePhaseHarmChanDefs(IChannelDefinitionParser chanDefParser, ushort[] ph, PhaseType phaseType, byte thisPhase)
			{
				List<PQChannelDefinition> list = new List<PQChannelDefinition>();
				for (uint i = 2u; i <= 5u; i += 1u)
				{
					// Block offset (thisPhase-1)*10 plus the word number; this requires ph to hold
					// at least 40 words.
					ushort flags = ph[(int)(((long)((int)thisPhase - 1) * 10L) + (long)((ulong)i))];
					byte b = thisPhase;
					if (b == 4)
					{
						b = 0;
					}
					int quantityIndex = ((int)(i - 2u) * 16);
					while (flags > 0)
					{
						if ((flags & 1) > 0)
						{
							list.Add(CreateNewChannelDefinition(chanDefParser.GetVoltageHarmonicQuantityInfo(b, quantityIndex)));
						}
						flags = (ushort)(flags >> 1);
						quantityIndex++;
					}
				}
				for (uint i = 6u; i <= 9u; i += 1u)
				{
					ushort flags = ph[(int)(((long)((int)thisPhase - 1) * 10L) + (long)((ulong)i))];
					byte b = thisPhase;
					if (b == 4)
					{
						b = 0;
					}
					int quantityIndex = ((int)(i - 6u) * 16);
					while (flags > 0)
					{
						if ((flags & 1) > 0)
						{
							list.Add(CreateNewChannelDefinition(chanDefParser.GetCurrentHarmonicQuantityInfo(b, quantityIndex)));
						}
						flags = (ushort)(flags >> 1);
						quantityIndex++;
					}
				}
				return list;
			}

			/// <summary>
			/// Words 0 and 1 of the phase block flag plain phase quantities with indices 0 to 31.
			/// For example, phase 4, word 1 is ph[31], and its bit 0 gives quantity index 16 on
			/// phase 0. Unlike the harmonic lookups, GetPhaseQuantityInfo takes the index first and
			/// the phase second.
			/// </summary>
			private List<PQChannelDefinition> GetIpSinglePhaseChanDefs(IChannelDefinitionParser chanDefParser, ushort[] ph, PhaseType phaseType, byte thisPhase)
			{
				List<PQChannelDefinition> list = new List<PQChannelDefinition>();
				for (uint phaseIndex = 0u; phaseIndex < 2; phaseIndex++)
				{
					ushort flags = ph[(int)(((long)((int)thisPhase - 1) * 10L) + (long)((ulong)phaseIndex))];
					int quantityIndex = (int)(phaseIndex * 16);
					byte b = thisPhase;
					if (b == 4)
					{
						b = 0;
					}
					while (flags > 0)
					{
						if ((flags & 1) > 0)
						{
							list.Add(CreateNewChannelDefinition(chanDefParser.GetPhaseQuantityInfo(quantityIndex, b)));
						}
						flags = (ushort)(flags >> 1);
						quantityIndex++;
					}
				}
				return list;
			}
			
			/// <summary>
			/// tot[0] bits map to totals quantity indices 0 to 15 and tot[1] bits to 16 to 31; each
			/// bit loop ends when no higher bits are set.
			/// </summary>
			protected virtual List<PQChannelDefinition> CreateIpTotalsChanDefs(IChannelDefinitionParser chanDefParser, ushort[] tot, PhaseType phaseType)
			{
				List<PQChannelDefinition> list = new List<PQChannelDefinition>();
				for (uint i = 0u; i < 2u; i += 1u)
				{
					ushort flags = tot[(int)i];
					int quantityIndex = (int)(i * 16);
					while (flags > 0)
					{
						if ((flags & 1) > 0)
						{
							list.Add(CreateNewChannelDefinition(chanDefParser.GetTotalsQuantityInfo(quantityIndex)));
						}
						flags = (ushort)(flags >> 1);
						quantityIndex++;
					}
				}
				return list;
			}
			
			/// <summary>
			/// GenerateIpData - This function will calculate the percentage, interval duration and nominal voltage.
			/// </summary>
			/// <param name="pqIntermediateData"></param>
			protected override void GenerateIpData(IntermediateData pqIntermediateData)
			{
                 // iplen is divided by 1000 and rounded with Math.Round's default to-even rule, so
                 // 1500 gives 2 and 2500 also gives 2. The three percentages are stored in tenths,
                 // so a raw 900 becomes 90.0.
                 pqIntermediateData.Settings.IntervalDuration = Math.Round(this.REC_SPEC_PP.ipRec.iplen / 1000.0);
                 pqIntermediateData.Settings.SwellPercentage = this.REC_SPEC_PP.ipRec.swellPerc / 10.0;
                 pqIntermediateData.Settings.DipPercentage = this.REC_SPEC_PP.ipRec.dipPerc / 10.0;
                 pqIntermediateData.Settings.InterruptPercentage = this.REC_SPEC_PP.ipRec.interPerc / 10.0;
                 // The nominal voltage is scaled as an instantaneous line voltage using the ratios
                 // already stored in the intermediate data, and the raw event and alarm counters
                 // are kept as text in the advanced properties.
                 pqIntermediateData.Settings.NominalVoltage = (double)stateData.Scaling.ConvertToActualIpValue(this.REC_SPEC_PP.ipRec.unom, ScalingData.FromIntermediateData(pqIntermediateData, new QuantityInfo(QuantityType.InstantaneousLineVoltage, PhaseType.SingleSplit)));
                 pqIntermediateData.Properties.CircularRecordFirstIpNumber = (int)this.REC_SPEC_PP.ipRec.firstIP;
                 //add some more advanced properties
                 pqIntermediateData.Properties.AdvancedProperties.Add("IpRec.FirstVEadr", REC_SPEC_PP.ipRec.firstVEadr.ToString());
                 pqIntermediateData.Properties.AdvancedProperties.Add("IpRec.firstVEgroup", REC_SPEC_PP.ipRec.firstVEgroup.ToString());
                 pqIntermediateData.Properties.AdvancedProperties.Add("IpRec.firstVEid", REC_SPEC_PP.ipRec.firstVEid.ToString());
                 pqIntermediateData.Properties.AdvancedProperties.Add("IpRec.totVE", REC_SPEC_PP.ipRec.totVE.ToString());
                 pqIntermediateData.Properties.AdvancedProperties.Add("IpRec.totAlarms", REC_SPEC_PP.ipRec.totAlarms.ToString());
                //signaling frequency in case it's in the data
                if (pqIntermediateData.ChannelDefinitions != null)
                {
                    foreach (var chan in pqIntermediateData.ChannelDefinitions)
                    {
                        if (chan.QuantityInfo.QuantityType == QuantityType.TransientSignalingLevel)
                        {
                            double freq = 0;
                            if (chan.QuantityInfo.AdditionalInfo.SignalingIndex == 1)
                            {
                                freq = REC_SPEC_PP.ipRec.signalFreq1 / 10.0; 
                            }
                            else
                            {
                                freq = REC_SPEC_PP.ipRec.signalFreq2 / 10.0;
                            }
                            chan.QuantityInfo = chan.QuantityInfo.SetAdditionalInfo(chan.QuantityInfo.AdditionalInfo.SetSignalingFrequency(freq));
                        }
                    }
                }
                pqIntermediateData.Properties.AdvancedProperties.Add("IpRec.signalFreq1", REC_SPEC_PP.ipRec.signalFreq1.ToString());
                pqIntermediateData.Properties.AdvancedProperties.Add("IpRec.signalFreq2", REC_SPEC_PP.ipRec.signalFreq2.ToString());
			}

			/// <summary>
			/// Gather information about inrush
			/// Assuming that GenerateIpData is allways called before this method is executed,
			/// because Nominal frequncy is needed for calculation interval duration.
			/// </summary>
			/// <param name="pqIntermediateData"></param>
			protected override void GenerateInrushData(IntermediateData pqIntermediateData)
			{
				// The raw interval is divided by 1000, and at 60 Hz it is further multiplied by
				// 5/6. For example, a raw 20 gives 0.02 at 50 Hz but about 0.01667 at 60 Hz.
				pqIntermediateData.Settings.InrushPretriggerIntervals = REC_SPEC_PP.inRec.pretrig_len;
                pqIntermediateData.Settings.IntervalDuration = REC_SPEC_PP.inRec.interval / 1000.0;
                if (pqIntermediateData.Settings.NominalFrequency == 60)
                {
                    pqIntermediateData.Settings.IntervalDuration *= 5.0 / 6.0;
                }
				pqIntermediateData.Settings.InrushTotalIntervals = REC_SPEC_PP.inRec.ipnumber;

				pqIntermediateData.Settings.InrushTriggerDetected.AddRange(
					GetTriggerDetectedChannels(pqIntermediateData, REC_SPEC_PP.inRec.trig_detected));
				pqIntermediateData.Settings.InrushTriggerSources.AddRange(GetTriggerSources(pqIntermediateData, REC_SPEC_PP.inRec.trig_sel));

				pqIntermediateData.Settings.InrushTriggerLevel = GetInrushTriggerLevel(pqIntermediateData, REC_SPEC_PP.inRec.trig_level);

				// trig_dir 0, 1 and 2 map to rise, fall and both; any other value leaves the
				// trigger direction as it was.
				switch (REC_SPEC_PP.inRec.trig_dir)
				{
					case 0:
						pqIntermediateData.Settings.InrushTriggerDirection = TriggerDirection.Rise;
						return;
                    case 1:
						pqIntermediateData.Settings.InrushTriggerDirection = TriggerDirection.Fall;
						return;
                    case 2:
						pqIntermediateData.Settings.InrushTriggerDirection = TriggerDirection.Both;
						return;
					default:
						return;
				}
			}
			
			/// <summary>
			/// Walks trigSel from bit 15 downward, shifting left after each test: bits 15 to 12 are
			/// current N, 3, 2, 1, and bits 11 to 8 are voltage N, 3, 2, 1. The shifted value
			/// carries over into the voltage pass, and bits 7 to 0 are never examined. For example,
			/// 0x8100 yields current N and then voltage phase 1. Scanning stops as soon as no set
			/// bits remain.
			/// </summary>
			protected override IEnumerable<QuantityInfo> GetTriggerSources(IntermediateData pqIntermediateData, ushort trigSel)
			{
				var arr = new QuantityType[] { QuantityType.InstantaneousLineCurrent, QuantityType.InstantaneousLineVoltage };
				foreach (QuantityType qType in arr)
				{
					var phaseType = (qType == QuantityType.InstantaneousLineCurrent ? PhaseType.SingleSplit : pqIntermediateData.Settings.PhaseType);
					for (int phaseNo = 4; (trigSel > 0) && (phaseNo > 0); --phaseNo)
					{
						if ((trigSel & (1 << 15)) == (1 << 15))
						{
							yield return new QuantityInfo(qType, phaseType, (phaseNo < 4) ? phaseNo : 0);
						}
						trigSel = (ushort)(trigSel << 1);
					}
				}
			}

			/// <summary>
			/// The low nibble flags voltages and the next nibble flags currents, for phases 1 to 4,
			/// with 4 mapped to 0. Results are interleaved per phase with voltage before current,
			/// so 0x21 yields voltage 1 and then current 2.
			/// </summary>
			protected virtual IEnumerable<QuantityInfo> GetTriggerDetectedChannels(
					IntermediateData pqIntermediateData, ushort trigSel)
			{
				int phaseNo = 1;
				int voltSel = trigSel & 0x0F;
				int currSel = (trigSel >> 4) & 0x0F;
				while (voltSel > 0 || currSel > 0)
				{
					if ((voltSel & 1) == 1)
					{
						yield return new QuantityInfo(QuantityType.InstantaneousLineVoltage, pqIntermediateData.Settings.PhaseType, phaseNo < 4 ? phaseNo : 0);
					}
					if ((currSel & 1) == 1)
					{
						yield return new QuantityInfo(QuantityType.InstantaneousLineCurrent, PhaseType.SingleSplit, phaseNo < 4 ? phaseNo : 0);
					}
					voltSel >>= 1;
					currSel >>= 1;
					phaseNo++;
				}
			}
							
			/// <summary>
			/// GetNumberOfIntervals - Calculates number of intervals for Wf, Ip/In and Events record.
			/// </summary>
			/// <param name="pqIntermediateData"></param>
			protected override void GetNumberOfIntervals(IntermediateData pqIntermediateData)
			{
				RecordMainType mainType = pqIntermediateData.Properties.MainType;
				string log;
				switch (mainType)
				{
					case RecordMainType.Transient:
						// A transient record should hold wavnumber*1024 intervals; if len
						// disagrees, the product is used instead and the mismatch is logged to the
						// advanced properties.
						if (REC_SPEC_PP.wfRec.len != REC_SPEC_PP.wfRec.wavnumber * 1024ul)
						{
							log = "ERROR! wfRec.len="+REC_SPEC_PP.wfRec.len + ", wfRec.wavnumber="+REC_SPEC_PP.wfRec.wavnumber+". "+
								"Len will be changed to "+REC_SPEC_PP.wfRec.wavnumber+"*1024 !!!";
							Log.WriteLine(this, log);
							pqIntermediateData.Properties.AdvancedProperties.Add("PQ100RecSpec.GetNumberOfIntervals", log);
							pqIntermediateData.Properties.NumberOfIntervals = (int)(REC_SPEC_PP.wfRec.wavnumber * 1024ul);
						}
						else
						{
							pqIntermediateData.Properties.NumberOfIntervals = (int)REC_SPEC_PP.wfRec.len;
						}

						//do a datetime check, this seems to be vital in some cases
						if (pqIntermediateData.Settings.NominalFrequency > 10 &&  //some non UI instruments have nonsense values here!
							pqIntermediateData.Properties.NumberOfIntervals > 0 &&
							pqIntermediateData.Properties.ActualStartTime != DateTime.MinValue &&
							pqIntermediateData.Properties.ActualStopTime != DateTime.MinValue)
						{
							// The expected duration is intervals/1024*10/NominalFrequency, which
							// is divided by a further 10 for sub-type 2048. For example, 4096
							// intervals at 50 Hz gives 0.8 s, or 0.08 s for sub-type 2048. If the
							// recorded span differs by more than 0.5 s, the start time is
							// recomputed backward from the stop time.
							double duration = (pqIntermediateData.Properties.ActualStopTime - pqIntermediateData.Properties.ActualStartTime).TotalSeconds;
							double calculatedDuration = ((pqIntermediateData.Properties.NumberOfIntervals / 1024.0)* 10.0) /
														pqIntermediateData.Settings.NominalFrequency;
                            if ((long)pqIntermediateData.Properties.SubType == 2048)
                            {
                                calculatedDuration /= 10;
                            }

							//two-way comparison tolerance allowing some error (data has errors in it often)
							if (Math.Abs(duration - calculatedDuration) > 0.500) 
							{
								pqIntermediateData.Properties.ActualStartTime = pqIntermediateData.Properties.ActualStopTime.AddSeconds(-calculatedDuration);
							}
						}
						break;
				    case RecordMainType.IPStandardPLT:
                    case RecordMainType.IPEn50160Standard:
                    case RecordMainType.IP:
                        // Sub-type 128 takes the interval count from the inrush spec, matching the
                        // mask choice in GetIpChannelDefinitions.
                        if ((long)pqIntermediateData.Properties.SubType == 128)
                        {
                            pqIntermediateData.Properties.NumberOfIntervals = (int)REC_SPEC_PP.inRec.ipnumber;
                        }
                        else
                        {
                            pqIntermediateData.Properties.NumberOfIntervals = (int)REC_SPEC_PP.ipRec.ipnumber;
                        }
                        break;
				    case RecordMainType.VoltageEventTable:
				        // Event tables get zero channels, and their interval count is left as it
				        // was; record types not listed are left untouched.
				        pqIntermediateData.Properties.NumberOfChannels = 0;
                        break;
                }
            }

		}
		#endregion
		//############################################################################
		//############################################################################
		#region IP_START_EN501
		//############################################################################
		protected class PQ100IpStartEN50160 : NativeData
		{
			protected PQ100Native.IP_START_PQ IP_START_PQ;

			/// <summary>
			/// A fixed value returned for this struct type.
			/// </summary>
			protected override ushort Cookie()
			{
			    return 48826;
			}

			protected override Type GetNativeType()
			{
				return typeof(PQ100Native.IP_START_PQ);
			}
			
			protected override void AcceptRawObject(object rawObject)
			{
				IP_START_PQ = (PQ100Native.IP_START_PQ) rawObject;
			}

			/// <summary>
			/// This wrapper is used only per record, so the record-level entry point throws.
			/// </summary>
			protected override void ReturnPqData(IntermediateData pqIntermediateData)
			{
				throw new NotSupportedException();
			}

			protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
			{
				// Each record adds one time-axis point at the current sample number, and then a
				// run of 10-second frequency values placed at CurrentSampleNo times the buffer
				// length. For example, with 6 values in record 2, those values occupy indices 12
				// to 17.
				pqDataSingleRecord.PQTimeAxis.AddItem(stateData.CurrentSampleNo, IP_START_PQ.time, IP_START_PQ.ms);
				ushort[] freq10s = IP_START_PQ.GetFreq10sBuffer();
                QuantityInfo quantityInfo = new QuantityInfo(QuantityType.Frequency, PhaseType.Undefined);
				int count = freq10s.Length;
				int sampleIndex = stateData.CurrentSampleNo * freq10s.Length;
				for (int i = 0; i < count; ++i)
				{
					// Bit 15 marks an event at that sample and is then cleared, so 0x8000|5000
					// becomes 5000. An all-ones 65535 keeps bit 15 and is scaled unchanged.
					if ((freq10s[i] & (1 << 15)) == (1 << 15))
					{
						pqIntermediateData.SetFreq10EventFlags(sampleIndex);
						if (freq10s[i] != 65535) 
						{
						    freq10s[i] = (ushort)(freq10s[i] & (~(1 << 15))); //should be 0x7FFF
						}
					}
					pqIntermediateData.Frequency10SBuffer.Add(stateData.Scaling.ConvertToActualIpValue(freq10s[i], ScalingData.FromIntermediateData(pqIntermediateData, quantityInfo)));
					sampleIndex++;
				}
				// The IP flags are mapped by the scaling's flag parser and stored at the current
				// sample, bounded by the record's interval count.
				pqIntermediateData.SetIpFlags(stateData.CurrentSampleNo, stateData.Scaling.GetIpFlagsParser().GetFlags(IP_START_PQ.flags), pqIntermediateData.Properties.NumberOfIntervals);
			}
		}
		#endregion
		//############################################################################
		#region WF_START
		//############################################################################
		protected class PQ100WfStart : BaseWfStart
		{
			/// <summary>
			/// Typed view of the start block; AcceptRawObject also stores the same reference in the
			/// inherited WF_START field used by the base.
			/// </summary>
			protected PQ100Native.WF_START WF_START_PP;

			protected override Type GetNativeType()
			{
				return typeof(PQ100Native.WF_START);
			}
			
			protected override void AcceptRawObject(object rawObject)
			{
				WF_START_PP = (PQ100Native.WF_START) rawObject;
				WF_START = WF_START_PP;
			}

			protected override double GetSnapshotFrequency(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
			{
				// A raw value of 65535 means there is no frequency, and it gives NaN instead of a
				// scaled value.
				if (WF_START.freq == 65535)
				{
				    return double.NaN;
				}
				return (double)stateData.Scaling.GetFrequency(WF_START.freq);
			}
			
			protected override void GetWfStartProperties(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
			{
				// The base properties come first, and then nine groups of per-phase scalars are
				// appended in this fixed order.
				base.GetWfStartProperties(pqIntermediateData, pqDataSingleRecord);
                AddScalarsToList(pqIntermediateData.ListOfScalarValues, WF_START_PP.GetURms12Max(), pqIntermediateData, QuantityType.TenSecondLineVoltageMax);
                AddScalarsToList(pqIntermediateData.ListOfScalarValues, WF_START_PP.GetURms12Min(), pqIntermediateData, QuantityType.TenSecondLineVoltageMin);
                AddScalarsToList(pqIntermediateData.ListOfScalarValues, WF_START_PP.GetURmsPeak(), pqIntermediateData, QuantityType.InstantaneousLineVoltagePositivePeak);
                AddScalarsToList(pqIntermediateData.ListOfScalarValues, WF_START_PP.GetIRms12Max(), pqIntermediateData, QuantityType.TenSecondLineCurrentMax);
                AddScalarsToList(pqIntermediateData.ListOfScalarValues, WF_START_PP.GetIRms12Min(), pqIntermediateData, QuantityType.TenSecondLineCurrentMin);
                AddScalarsToList(pqIntermediateData.ListOfScalarValues, WF_START_PP.GetIRmsPeak(), pqIntermediateData, QuantityType.InstantaneousLineCurrentPositivePeak);
                AddScalarsToList(pqIntermediateData.ListOfScalarValues, WF_START_PP.GetFlickerPLT(), pqIntermediateData, QuantityType.FlickerPLT);
                AddScalarsToList(pqIntermediateData.ListOfScalarValues, WF_START_PP.GetFlickerPST(), pqIntermediateData, QuantityType.FlickerPstAvg);
                AddScalarsToList(pqIntermediateData.ListOfScalarValues, WF_START_PP.GetFlickerPST1min(), pqIntermediateData, QuantityType.FlickerPST);
            }
			
			/// <summary>
			/// data[0] to data[3] are phases 0 (neutral) to 3, so each getter must return at least
			/// four values. For three-phase wiring, phase 0 is skipped, and a quantity that cannot
			/// be a line quantity is stored as SingleSplit.
			/// </summary>
			protected void AddScalarsToList(List<ScalarValue> list, ushort[] data, IntermediateData pqIntermediateData, QuantityType quantityType)
			{
                if (Log.DebuggingEnabled)
                {
                    Log.DebugWriteLine(this, string.Format("WF PEAK SCALARS: QUANTITY TYPE = {0}, DATA = ({1}, {2}, {3}, {4})",
                        EnumHelper<QuantityType>.ToString(quantityType), data[0], data[1], data[2], data[3]));
                }

                for (int phaseNo = 0; phaseNo <= 3; phaseNo++)
				{
					if (pqIntermediateData.Settings.PhaseType != PhaseType.ThreePhase || phaseNo != 0)
					{
						PhaseType phaseType = pqIntermediateData.Settings.PhaseType;
						if (phaseType == PhaseType.ThreePhase && !PQConversion.CanBeLine(quantityType))
						{
							phaseType = PhaseType.SingleSplit;
						}
						QuantityInfo quantityInfo = new QuantityInfo(quantityType, phaseType, phaseNo);
						UnitInfo unitInfo = new UnitInfo(quantityType);
						PQChannelDefinition channelDefinition = pqIntermediateData.GetChannelDefinition(PQConversion.GetQuantityCategory(quantityType), phaseType, phaseNo);
						// When no channel definition matches the quantity's category, phase type
						// and phase, the raw value is scaled with default conversion constants.
						ConversionConstants constants = channelDefinition != null ? channelDefinition.ConversionConstants : new ConversionConstants();
						float val = (float)stateData.Scaling.ConvertToActualWfValueUnsigned(data[phaseNo], ScalingData.FromIntermediateData(pqIntermediateData, quantityInfo), constants);
						list.Add(new ScalarValue(quantityInfo, unitInfo, val));
					}
				}
			}
		}
		#endregion
		//############################################################################
		#region REC_VEVENT
		//############################################################################
		protected class PQ100RecVEvent : BaseRecVEvent
		{
			/// <summary>
			/// The raw event is copied into the inherited REC_VEVENT field only inside GetVEvents,
			/// immediately before the base reads it.
			/// </summary>
			protected PQ100Native.REC_VEVENT REC_VEVENT_PP;
			protected override Type GetNativeType()
			{
				return typeof(PQ100Native.REC_VEVENT);
			}
			
			protected override void AcceptRawObject(object rawObject)
			{
				REC_VEVENT_PP = (PQ100Native.REC_VEVENT)rawObject;
			}

			/// <summary>
			/// Voltage events carry no record-level data, so this override deliberately does
			/// nothing.
			/// </summary>
			protected override void ReturnPqData(IntermediateData pqIntermediateData)
			{
			}
			
			protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
			{
				GetVEvents(pqIntermediateData, pqDataSingleRecord);
			}

			/// <summary>
			/// A fixed value returned for this struct type.
			/// </summary>
			protected override ushort Cookie()
			{
				return 51966;
			}

			protected override void GetVEvents(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
			{
				REC_VEVENT = REC_VEVENT_PP;
				base.GetVEvents(pqIntermediateData, pqDataSingleRecord);
			}
			
			protected override PQEvent GetSingleEvent(IntermediateData pqIntermediateData)
			{
				PQEvent singleEvent = base.GetSingleEvent(pqIntermediateData);
				if (!singleEvent.IsEventTypeGroup)
				{
					// Any exception thrown while decoding the wiring from meastype is logged with
					// the hex meastype in the advanced properties, and split-phase three-wire is
					// used instead, so a bad event does not stop parsing.
					WiringConfiguration config = WiringConfiguration.SplitPhaseThreeWire;
					try
					{
						config = stateData.Scaling.GetWiringConfigurationFromMeastype(REC_VEVENT_PP.meastype);
					}
					catch (Exception ex)
					{
						pqIntermediateData.Properties.AdvancedProperties.Add("PQ100RecEvent.GetSingleEvent", string.Format("meastype was {0:X4} - ", REC_VEVENT_PP.meastype) + ex.Message);
						Log.WriteException(this, ex);
						config = WiringConfiguration.SplitPhaseThreeWire;
					}
					singleEvent.PhaseType = PQConversion.GetPhaseType(config);
					singleEvent.PhaseNo = GetPhaseNo(REC_VEVENT_PP.type);
					// The value is scaled as a line voltage using the range from meastype and the
					// event's vt, together with a default current ratio and default clamp data.
					PQChannelRatio voltageRatio = new PQChannelRatio(singleEvent.PhaseNo, stateData.Scaling.GetVoltageRangeFromMeastype(REC_VEVENT_PP.meastype), REC_VEVENT_PP.vt);
					PQChannelRatio currentRatio = new PQChannelRatio();
					singleEvent.RecordedValue = stateData.Scaling.ConvertToActualIpValue(REC_VEVENT_PP.val, new ScalingData(new QuantityInfo(QuantityType.InstantaneousLineVoltage, singleEvent.PhaseType, singleEvent.PhaseNo), voltageRatio, currentRatio, new PQClampData(), config));
					ushort vEVENT_TYPE = REC_VEVENT_PP.type;
					Log.DebugWriteLine(this, new string[]
					{
						string.Format("VEVENT_TYPE={0:x4}", REC_VEVENT_PP.type),
						", EventType=",
						EnumHelper<EventType>.ToString(singleEvent.Type)
					});
					// Bits 8 to 11 of the event type hold the previous event type code; for
					// example, type 0x0381 gives 3.
					singleEvent.PreviousEventTypeCode = (ulong)((ushort)(vEVENT_TYPE >> 8 & 15));
				}
				else
				{
					// For group events the threshold field is reused as the index of the first
					// event, and VEgroup holds the group number.
					singleEvent.FirstEventIndex = REC_VEVENT_PP.threshold;
					singleEvent.GroupNumber = REC_VEVENT_PP.VEgroup;
				}
				return singleEvent;
			}

			/// <summary>
			/// Bit 7 takes precedence and selects one of the kinds in bits 0 to 6, so 0x008D gives
			/// DipStart. Without bit 7, bit 12 gives ActionEnd. Otherwise bits 13 to 15 must match
			/// exactly one listed value, so a combination such as 0x6000 gives Unknown.
			/// </summary>
			protected override EventType GetEventType(ushort VEVENT_TYPE)
			{
				if ((VEVENT_TYPE & 128) > 0)
				{
					ushort event_kind = (ushort)(VEVENT_TYPE & 127);//bits[0..6]
					switch (event_kind)
					{
						case 0: return EventType.Tracking;
						case 1: return EventType.OverdeviationStart;
						case 2: return EventType.UnderdeviationStart;
						case 3: return EventType.OverdeviationEnd;
						case 4: return EventType.UnderdeviationEnd;
						case 5: return EventType.IntervalPlt;
						case 6: return EventType.IntervalVVar;
						case 7: return EventType.HarmonicVoltageShifted;
						case 8: return EventType.HarmonicVoltageNotShifted;
						case 9: return EventType.HarmonicVoltageRemains;
						case 10: return EventType.HarmonicCurrentShifted;
						case 11: return EventType.HarmonicCurrentNotShifted;
						case 12: return EventType.HarmonicCurrentRemains;
						case 13: return EventType.DipStart;
						case 14: return EventType.SwellStart;
						case 15: return EventType.InterruptionStart;
						case 16: return EventType.TransientStart;
						case 26: return EventType.DipEnd;
						case 27: return EventType.SwellEnd;
						default: return EventType.Unknown;
					}
				}
				else if ((VEVENT_TYPE & (1 << 12)) > 0)
				{
					return EventType.ActionEnd; 
				}
				else
				{ 
					switch (VEVENT_TYPE & 0xE000) //bits[13..15]
					{
						case (1 << 13): return EventType.Occurrence;
						case (1 << 14): return EventType.EventGroup;
						case (1 << 15): return EventType.ActionStart;
						default: return EventType.Unknown;
					}
				}
			}
		}
		#endregion
		//############################################################################
		#region REC_VALARM
		//############################################################################
		protected class PQ100RecVAlarm : NativeData
		{
			protected PQ100Native.REC_ALARM REC_ALARM;

			/// <summary>
			/// A fixed value returned for this struct type.
			/// </summary>
			protected override ushort Cookie()
			{
			    return 45232;
			}

			protected override Type GetNativeType()
			{
				return typeof(PQ100Native.REC_ALARM);
			}
			
			protected override void AcceptRawObject(object rawObject)
			{
				REC_ALARM = (PQ100Native.REC_ALARM)rawObject;
			}

			protected override void ReturnPqData(IntermediateData pqIntermediateData)
			{
				throw new NotSupportedException();
			}

			protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
			{
				var pqAlarm = new PQAlarm();
				// Start and end times come from Unix seconds plus milliseconds; the delay is
				// multiplied by 10 to give milliseconds, so a raw 25 becomes 250 ms.
				pqAlarm.StartTime = UnixTime.ConvertToDateTime(REC_ALARM.start_time, REC_ALARM.start_ms);
				pqAlarm.EndTime = UnixTime.ConvertToDateTime(REC_ALARM.end_time, REC_ALARM.end_ms);
				pqAlarm.TriggerDelayInMs = REC_ALARM.delay * 10;
                pqAlarm.TypeCode = REC_ALARM.chan_no;
                pqAlarm.Number = REC_ALARM.rec_no;
                // For system channel codes only an alarm type is set. Neutral-deviation-end alarms
                // return before being added, and the threshold and value are stored raw, without
                // scaling.
                if(stateData.Scaling.ChannelCodeParser.IsChannelCodeSystem(REC_ALARM.chan_no))
                {
                    pqAlarm.Type = stateData.Scaling.ChannelCodeParser.GetAlarmType(REC_ALARM.chan_no);
                    if (pqAlarm.Type == AlarmType.NeutralDeviationEnd)
                    { //skip these System alarms - they are irrelevant.
                        return;
                    }
                    pqAlarm.RecordedExtremeValue = REC_ALARM.val;
                    pqAlarm.ThresholdValue = REC_ALARM.threshold;
                }
                else
                {
                    pqAlarm.QuantityInfo = stateData.Scaling.ChannelCodeParser.GetAlarmQuantityInfo(REC_ALARM.chan_no);
				    Unit defaultUnit = PQConversion.GetDefaultUnit(pqAlarm.QuantityInfo.QuantityType);
                    // Single-harmonic alarms get an interval type: percent-of-current harmonics
                    // use the current interval and are shown in percent, and all others use the
                    // plain interval.
                    if (PQConversion.IsSingleHarmonic(pqAlarm.QuantityInfo.QuantityType))
				    {
					    if (pqAlarm.QuantityInfo.QuantityCategory == QuantityCategory.SingleHarmonicPercentCurrent)
					    {
						    pqAlarm.QuantityInfo = pqAlarm.QuantityInfo.SetIntervalType(IntervalType.CurrentInterval);
						    defaultUnit = Unit.Percent;
					    }
					    else
					    {
						    pqAlarm.QuantityInfo = pqAlarm.QuantityInfo.SetIntervalType(IntervalType.Interval);
					    }
				    }

				    // Ranges, the clamp data and the wiring are all derived from the channel code,
				    // and the threshold and recorded value are scaled with identical ScalingData
				    // so that they stay comparable.
				    PQChannelRatio voltageRatio = new PQChannelRatio(pqAlarm.QuantityInfo.PhaseNumber, stateData.Scaling.ChannelCodeParser.GetVoltageRangeFromChannelCode(REC_ALARM.chan_no), REC_ALARM.vt);
				    PQChannelRatio currentRatio = new PQChannelRatio(pqAlarm.QuantityInfo.PhaseNumber, stateData.Scaling.ChannelCodeParser.GetCurrentRangeFromChannelCode(REC_ALARM.chan_no), REC_ALARM.ct);
				    PQClampData pQClampData = stateData.Scaling.ClampDataCalculator.GetSingleClampData(REC_ALARM.Iclamp, REC_ALARM.ct, (ushort)pqIntermediateData.InstrumentUsed.HardwareVersionSimple, currentRatio.Range);
                    
				    WiringConfiguration wiringConfiguration = stateData.Scaling.ChannelCodeParser.GetWiringConfigurationFromChannelCode(REC_ALARM.chan_no);
				    pqAlarm.ThresholdValue = stateData.Scaling.ConvertToAlarmRecordedValue(REC_ALARM.threshold, new ScalingData(pqAlarm.QuantityInfo, voltageRatio, currentRatio, pQClampData, wiringConfiguration));
				    pqAlarm.RecordedExtremeValue = stateData.Scaling.ConvertToAlarmRecordedValue(REC_ALARM.val, new ScalingData(pqAlarm.QuantityInfo, voltageRatio, currentRatio, pQClampData, wiringConfiguration));
				
				    pqAlarm.UnitInfo = new UnitInfo(defaultUnit);
				    // The prefix is chosen from the threshold alone, and both values are
				    // multiplied by the same ratio so that they share one unit; it applies only
				    // above 1000 and only to units that support prefixes.
				    if (UnitPrefixInfo.CanCalculateUnitPrefix(defaultUnit) && pqAlarm.ThresholdValue > 1000.0)
				    {
					    UnitPrefixInfo unitPrefixInfo = new UnitPrefixInfo(pqAlarm.ThresholdValue, 2.0, true);
					    if (unitPrefixInfo.UnitPrefix != UnitPrefix.None)
					    {
						    pqAlarm.ThresholdValue *= unitPrefixInfo.Ratio;
						    pqAlarm.RecordedExtremeValue *= unitPrefixInfo.Ratio;
						    pqAlarm.UnitInfo = new UnitInfo(defaultUnit, unitPrefixInfo.UnitPrefix);
					    }
				    }
                }

			    // The log line shows the parsed quantity when one was set, and otherwise the
			    // alarm's system type.
			    if (pqAlarm.QuantityInfoSpecified)
			    {
				    Log.DebugWriteLine(this, new string[]
				    {
					    string.Format("ChanNo: {0} ({0:X4}) -- parsed as [{1}]", REC_ALARM.chan_no, pqAlarm.QuantityInfo)
				    });
			    }
			    else
			    {
				    Log.DebugWriteLine(this, new string[]
				    {
					    string.Format("ChanNo: {0} ({0:X4}) -- SYSTEM: [{1}]", REC_ALARM.chan_no, pqAlarm.Type)
				    });
			    }

			    pqDataSingleRecord.PQRecord.PQAlarms.Add(pqAlarm);
            }
		}
		#endregion
		//############################################################################
		#region IP_START_EXT
		//############################################################################
		protected class PQ100IpStartExt : BaseIpStartExt
		{
			protected PQ100Native.IP_START_EXT IP_START_EXT_PP;

			protected override Type GetNativeType()
			{
				return typeof(PQ100Native.IP_START_EXT);
			}
			
			protected override void AcceptRawObject(object rawObject)
			{
				// Five fields are copied into a PQ92 IP_START_EXT so that the inherited PQ92 code
				// can process this record.
				IP_START_EXT_PP = (PQ100Native.IP_START_EXT)rawObject;
				IP_START_EXT = new PQ92Native.IP_START_EXT();
				IP_START_EXT.addEvent = IP_START_EXT_PP.addEvent;
				IP_START_EXT.flags = IP_START_EXT_PP.flags;
				IP_START_EXT.ms = IP_START_EXT_PP.ms;
				IP_START_EXT.rmscnt = IP_START_EXT_PP.rmscnt;
				IP_START_EXT.time = IP_START_EXT_PP.time;
			}
			
			protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
			{
				// The flags are stored from the PQ100 struct before the base record handling runs.
				pqIntermediateData.SetIpFlags(stateData.CurrentSampleNo, stateData.Scaling.GetIpFlagsParser().GetFlags(IP_START_EXT_PP.flags), pqIntermediateData.Properties.NumberOfIntervals);
				base.ReturnPqRecord(pqIntermediateData, pqDataSingleRecord);
			}
		}
		#endregion
		//############################################################################
		#endregion
		//############################################################################
		internal class PQ100IpFlagsParser : IIpFlagsParser
		{
			/// <summary>
			/// The six map entries pair bit values 64 to 2048 with the start and end flags for dip,
			/// swell and interruption.
			/// </summary>
			public IpFlags GetFlags(uint flags)
			{
				return FlagsMapper.Map<IpFlags>(flags, new IFlagMap<IpFlags>[]
				{
					new FMap<IpFlags>(64u, IpFlags.DipStart),
					new FMap<IpFlags>(128u, IpFlags.SwellStart),
					new FMap<IpFlags>(256u, IpFlags.InterruptionStart),
					new FMap<IpFlags>(512u, IpFlags.DipEnd),
					new FMap<IpFlags>(1024u, IpFlags.SwellEnd),
					new FMap<IpFlags>(2048u, IpFlags.InterruptionEnd)
				});
			}
		}
		//############################################################################
		#region INSTDATA_EXT
		//############################################################################
		protected class PQ100InstDataExt : NativeData
		{
			protected PQ100Native.INSTDATA_EXT instDataExt;
			
			protected override ushort Cookie()
			{
				// Returns zero for this struct type.
				return 0;
			}
			
			protected override Type GetNativeType()
			{
				return typeof(PQ100Native.INSTDATA_EXT);
			}
			
			protected override void AcceptRawObject(object rawObject)
			{
				instDataExt = (PQ100Native.INSTDATA_EXT)rawObject;
			}

			/// <summary>
			/// Instrument data is applied once per record set, to the instrument in the
			/// intermediate data, so the per-record path throws.
			/// </summary>
			protected override void ReturnPqData(IntermediateData pqIntermediateData)
			{
				UpdateInstrumentData(pqIntermediateData.InstrumentUsed, instDataExt);
			}
			
			protected override void ReturnPqRecord(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
			{
				throw new NotSupportedException();
			}
			
			/// <summary>
			/// BuildVersionSimple has to be set before the format call, which reads it.
			/// FirmwareVersionSimple must already be filled in; tens become the major part and
			/// units the minor part, so 23 with build 145 gives "2.3.145".
			/// </summary>
			public virtual void UpdateInstrumentData(PQInstrument inst, PQ100Native.INSTDATA_EXT instDataExt)
			{
			    inst.BuildVersionSimple = instDataExt.buildNo;
				inst.BuildVersionExtended = instDataExt.buildNo.ToString();
				inst.FirmwareVersionExtended = string.Format("{0:D}.{1:D}.{2:D}", inst.FirmwareVersionSimple / 10ul, inst.FirmwareVersionSimple % 10ul, inst.BuildVersionSimple);
				inst.FunctionCode = instDataExt.function;
			}
		}
		#endregion
		//############################################################################
	}
}
