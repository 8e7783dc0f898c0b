/*
 * Declares managed mirrors of binary record layouts, so that blocks of bytes can be marshalled
 * into typed fields and back. Every struct or class is either byte-packed in sequence or an
 * explicit overlay at offset zero, so field order and field types alone set each byte offset.
 * Getter methods copy groups of numbered scalar fields into freshly allocated arrays, which
 * callers index instead of naming each field. Implicit operators and a static factory convert the
 * event, waveform-start and entry records to the matching PQ92Native types, copying only the
 * fields they assign. The entry conversion also rewrites the measurement-type bits.
 */
using System;
using System.Runtime.InteropServices;


namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// Holds only nested layout types, with no state of its own. Every nested type is public but
    /// reachable only inside this assembly because the outer class is internal.
    /// </summary>
    internal class PQ100Native {

        #region Structs

        /// <summary>
        /// CHSEL struct -- members in the same order as in the headerfile. 
        /// We need equvalent structure because need some function
        /// and calculated data structure etc.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CHSEL {
            /// <summary>
            /// Group for Value
            /// </summary>
        
            public ushort tot_00;
            public ushort tot_01;
            /// <summary>
            /// Forty phase flags follow the two totals, giving CHSEL 42 ushorts, or 84 bytes with
            /// Pack = 1. The record specs below embed CHSEL at their start, so adding or removing a
            /// field here moves every offset after it.
            /// </summary>
            public ushort ph_00;
            public ushort ph_01;
            public ushort ph_02;
            public ushort ph_03;
            public ushort ph_04;
            public ushort ph_05;
            public ushort ph_06;
            public ushort ph_07;
            public ushort ph_08;
            public ushort ph_09;
            public ushort ph_10;
            public ushort ph_11;
            public ushort ph_12;
            public ushort ph_13;
            public ushort ph_14;
            public ushort ph_15;
            public ushort ph_16;
            public ushort ph_17;
            public ushort ph_18;
            public ushort ph_19;
            public ushort ph_20;
            public ushort ph_21;
            public ushort ph_22;
            public ushort ph_23;
            public ushort ph_24;
            public ushort ph_25;
            public ushort ph_26;
            public ushort ph_27;
            public ushort ph_28;
            public ushort ph_29;
            public ushort ph_30;
            public ushort ph_31;
            public ushort ph_32;
            public ushort ph_33;
            public ushort ph_34;
            public ushort ph_35;
            public ushort ph_36;
            public ushort ph_37;
            public ushort ph_38;
            public ushort ph_39;

            /// <summary>
            /// Returns a new two-element array on each call, so writing into the result does not
            /// change the struct.
            /// </summary>
            public ushort[] GetTotalsChannelFlags() {
                return new ushort[]{tot_00,tot_01};
            }

            ///
            /// Group for Phase
            ///
            public ushort[] GetPhaseChannelFlags() {
                // Builds a new 40-element array in field order, so index k holds ph_k. For
                // example, index 13 is ph_13.
                return new ushort[] { ph_00, ph_01, ph_02, ph_03, ph_04, ph_05, ph_06, ph_07, ph_08, ph_09,
                                      ph_10, ph_11, ph_12, ph_13, ph_14, ph_15, ph_16, ph_17, ph_18, ph_19,
                                      ph_20, ph_21, ph_22, ph_23, ph_24, ph_25, ph_26, ph_27, ph_28, ph_29,
                                      ph_30, ph_31, ph_32, ph_33, ph_34, ph_35, ph_36, ph_37, ph_38, ph_39};
            }

        }


        //
        // information about frimware
        //
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class INSTDATA_EXT {
            /// <summary>
            /// Firmware control index
            /// </summary>
            public ushort function;

            /// <summary>
            /// Build number
            /// </summary>
            public ushort buildNo;

            /// <summary>
            /// spare data
            /// </summary>
            public ushort spareData;
        }



        /// <summary>
        /// REC_VEVENT struct for evaluations
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct REC_VEVENT {

            /// <summary>
            /// Every field is a ushort except the two uint times, so with Pack = 1 the record spans
            /// 30 bytes with no gaps.
            /// </summary>
            public ushort cookie;
            public ushort rec_no;
            public uint start_time;
            public ushort start_ms;

            public uint end_time;
            public ushort end_ms;
            public ushort type;
            public ushort val;
            public ushort no;
            public ushort threshold;
            /// <summary>
            /// The fields from threshold onward are not assigned by either conversion below, so
            /// they do not survive a trip through the PQ92Native type.
            /// </summary>
            public ushort VEgroup;   // group in which VE belongs

            public ushort vt;        // current value of VT
            public ushort meastype;

            /// <summary>
            /// Copies nine fields into a new PQ92Native.REC_VEVENT: cookie, rec_no, both times with
            /// their millisecond parts, type, val and no. Because the operator is implicit,
            /// assigning this struct to a PQ92Native.REC_VEVENT variable runs it silently.
            /// </summary>
            public static implicit operator PQ92Native.REC_VEVENT(REC_VEVENT REC_VEVENT_PP) {
                PQ92Native.REC_VEVENT temp = new PQ92Native.REC_VEVENT();
                temp.cookie = REC_VEVENT_PP.cookie;
                temp.end_ms = REC_VEVENT_PP.end_ms;
                temp.end_time = REC_VEVENT_PP.end_time;
                temp.no = REC_VEVENT_PP.no;
                temp.rec_no = REC_VEVENT_PP.rec_no;
                temp.start_ms = REC_VEVENT_PP.start_ms;
                temp.start_time = REC_VEVENT_PP.start_time;
                temp.type = REC_VEVENT_PP.type;
                temp.val = REC_VEVENT_PP.val;
                return temp;
            }

            /// <summary>
            /// Works as the reverse mapping. It copies the same nine fields from the PQ92Native
            /// record into a new struct, so threshold, VEgroup, vt and meastype keep their default
            /// of zero. A round trip through both conversions therefore clears those four fields.
            /// </summary>
            public static PQ100Native.REC_VEVENT GetPPVevent(PQ92Native.REC_VEVENT REC_VEVENT) {
                PQ100Native.REC_VEVENT temp = new PQ100Native.REC_VEVENT();
                temp.cookie = REC_VEVENT.cookie;
                temp.end_ms = REC_VEVENT.end_ms;
                temp.end_time = REC_VEVENT.end_time;
                temp.no = REC_VEVENT.no;
                temp.rec_no = REC_VEVENT.rec_no;
                temp.start_ms = REC_VEVENT.start_ms;
                temp.start_time = REC_VEVENT.start_time;
                temp.type = REC_VEVENT.type;
                temp.val = REC_VEVENT.val;
                return temp;
            }
        }


        /// <summary>
        /// The struct mixes single ushorts, one uint time and a 60-slot table. With Pack = 1, the
        /// table begins straight after the six signal counters, with no alignment gap.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_START_PQ {
            /// <summary>
            /// cookie for start interval power structure
            /// </summary>
            public ushort cookie;

            /// <summary>
            /// flag bits
            /// </summary>
            public ushort flags;

            /// <summary>
            /// time in UTC when interval power measurement started
            /// </summary>
            public uint time;

            /// <summary>
            /// miliseconds part of UTC time
            /// </summary>
            public ushort ms;

            /// <summary>
            /// address of the first VE
            /// </summary>
            public ushort firstVEadr;

            /// <summary>
            /// first group in which we found valid event
            /// </summary>
            public ushort firstVEgroup;

            /// <summary>
            /// last group in which we found valid event
            /// </summary>
            public ushort lastVEgroup;

            /// <summary>
            /// 1 freq line only - number of freq samples NOT in range of 99.5
            /// </summary>
            public ushort freqNOK99_5;

            /// <summary>
            /// 1 freq line only - number of freq samples NOT in range of <=100 and >= 99.5
            /// </summary>
            public ushort freqNOK100;

            /// <summary>
            ///  1 freq line only - number of freq samples OK in range of 10s
            /// </summary>
            public ushort freqOK;

            /// <summary>
            /// These are two triplets of counters for two signals. The getters below return each
            /// triplet as a three-element array in field order, cnt1 to cnt3.
            /// </summary>
            public ushort sig1NOKcnt1;
            public ushort sig1NOKcnt2;
            public ushort sig1NOKcnt3;

            public ushort sig2NOKcnt1;
            public ushort sig2NOKcnt2;
            public ushort sig2NOKcnt3;

            /// <summary>
            /// 1 freq line only - table for last 10s
            /// </summary>
            public ushort freq10sTab_00;
            /// <summary>
            /// The table is kept as 60 separate fields rather than a fixed-size array, so each slot
            /// marshals inline. GetFreq10sBuffer turns it into an array whose index k is
            /// freq10sTab_k.
            /// </summary>
            public ushort freq10sTab_01;
            public ushort freq10sTab_02;
            public ushort freq10sTab_03;
            public ushort freq10sTab_04;
            public ushort freq10sTab_05;
            public ushort freq10sTab_06;
            public ushort freq10sTab_07;
            public ushort freq10sTab_08;
            public ushort freq10sTab_09;
            public ushort freq10sTab_10;
            public ushort freq10sTab_11;
            public ushort freq10sTab_12;
            public ushort freq10sTab_13;
            public ushort freq10sTab_14;
            public ushort freq10sTab_15;
            public ushort freq10sTab_16;
            public ushort freq10sTab_17;
            public ushort freq10sTab_18;
            public ushort freq10sTab_19;
            public ushort freq10sTab_20;
            public ushort freq10sTab_21;
            public ushort freq10sTab_22;
            public ushort freq10sTab_23;
            public ushort freq10sTab_24;
            public ushort freq10sTab_25;
            public ushort freq10sTab_26;
            public ushort freq10sTab_27;
            public ushort freq10sTab_28;
            public ushort freq10sTab_29;
            public ushort freq10sTab_30;
            public ushort freq10sTab_31;
            public ushort freq10sTab_32;
            public ushort freq10sTab_33;
            public ushort freq10sTab_34;
            public ushort freq10sTab_35;
            public ushort freq10sTab_36;
            public ushort freq10sTab_37;
            public ushort freq10sTab_38;
            public ushort freq10sTab_39;
            public ushort freq10sTab_40;
            public ushort freq10sTab_41;
            public ushort freq10sTab_42;
            public ushort freq10sTab_43;
            public ushort freq10sTab_44;
            public ushort freq10sTab_45;
            public ushort freq10sTab_46;
            public ushort freq10sTab_47;
            public ushort freq10sTab_48;
            public ushort freq10sTab_49;
            public ushort freq10sTab_50;
            public ushort freq10sTab_51;
            public ushort freq10sTab_52;
            public ushort freq10sTab_53;
            public ushort freq10sTab_54;
            public ushort freq10sTab_55;
            public ushort freq10sTab_56;
            public ushort freq10sTab_57;
            public ushort freq10sTab_58;
            public ushort freq10sTab_59;


            /// <summary>
            /// Returns a new array {sig1NOKcnt1, sig1NOKcnt2, sig1NOKcnt3}. Index 0 is cnt1.
            /// </summary>
            public ushort[] GetFreq1SigNotOKcnt() {
                return new ushort[] { sig1NOKcnt1, sig1NOKcnt2, sig1NOKcnt3 };
            }

            public ushort[] GetFreq2SigNotOKcnt() {
                return new ushort[] { sig2NOKcnt1, sig2NOKcnt2, sig2NOKcnt3 };
            }

            /// <summary>
            /// Copies all 60 table fields, in field order, into a new array. For example,
            /// result[59] is freq10sTab_59.
            /// </summary>
            public ushort[] GetFreq10sBuffer() {
                return new ushort[] {freq10sTab_00, freq10sTab_01, freq10sTab_02, freq10sTab_03, 
                    freq10sTab_04, freq10sTab_05, freq10sTab_06, freq10sTab_07, 
                    freq10sTab_08, freq10sTab_09, freq10sTab_10, freq10sTab_11, 
                    freq10sTab_12, freq10sTab_13, freq10sTab_14, freq10sTab_15, 
                    freq10sTab_16, freq10sTab_17, freq10sTab_18, freq10sTab_19, 
                    freq10sTab_20, freq10sTab_21, freq10sTab_22, freq10sTab_23, 
                    freq10sTab_24, freq10sTab_25, freq10sTab_26, freq10sTab_27, 
                    freq10sTab_28, freq10sTab_29, freq10sTab_30, freq10sTab_31, 
                    freq10sTab_32, freq10sTab_33, freq10sTab_34, freq10sTab_35, 
                    freq10sTab_36, freq10sTab_37, freq10sTab_38, freq10sTab_39, 
                    freq10sTab_40, freq10sTab_41, freq10sTab_42, freq10sTab_43, 
                    freq10sTab_44, freq10sTab_45, freq10sTab_46, freq10sTab_47, 
                    freq10sTab_48, freq10sTab_49, freq10sTab_50, freq10sTab_51, 
                    freq10sTab_52, freq10sTab_53, freq10sTab_54, freq10sTab_55, 
                    freq10sTab_56, freq10sTab_57, freq10sTab_58, freq10sTab_59};
            }

        }


        /// <summary>
        /// The fixed header matches IP_START_PQ up to ms. After that it holds one rms counter, four
        /// voltage and four current harmonic counters, and addEvent.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_START_EXT {
            /// <summary>
            /// cookie for start interval power structure
            /// </summary>
            public ushort cookie;

            /// <summary>
            /// flag bits
            /// </summary>
            public ushort flags;

            /// <summary>
            /// time in UTC when interval power measurement started
            /// </summary>
            public uint time;

            /// <summary>
            /// miliseconds part of UTC time
            /// </summary>
            public ushort ms;
            public ushort rmscnt;

            public ushort harmcntU1;
            public ushort harmcntU2;
            public ushort harmcntU3;
            public ushort harmcntU4;

            public ushort harmcntI1;
            public ushort harmcntI2;
            public ushort harmcntI3;
            public ushort harmcntI4;

            public ushort addEvent;
            
            /// <summary>
            /// counter for voltage [4] = N
            /// </summary>
            public ushort[] GetVoltageHarmCounter() {
                // Copies in field order, so indices 0 to 2 hold U1 to U3 and index 3 holds U4.
                return new ushort[]{ harmcntU1, harmcntU2, harmcntU3, harmcntU4 };
            }

            /// <summary>
            /// counter for current [4] = N
            /// </summary>
            public ushort[] GetCurrentHarmCounter() {
                // Uses the same order as the voltage getter: indices 0 to 2 hold I1 to I3, and
                // index 3 holds I4.
                return new ushort[] { harmcntI1, harmcntI2, harmcntI3, this.harmcntI4};
            }         
        }


     

        /// <summary>
        /// Starts with a header (cookie through ms). Per-channel minima, maxima, peaks, flicker
        /// values and a 4×2 uint table follow it, then six dummy words. With Pack = 1, every offset
        /// follows directly from this declaration order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct WF_START {

            public ushort cookie;
            public ushort wavNo;
            public uint len;
            public ushort chNo;
            public ushort tRel;
            public ushort freq;
            public uint time;
            public ushort ms;

            /// <summary>
            /// Fields are declared with phases 0 to 2 before the n field. The getters below reorder
            /// them, so the n value lands at index 0 and phases 0 to 2 land at indices 1 to 3.
            /// </summary>
            public ushort min12U_0;
            public ushort min12U_1;
            public ushort min12U_2;

            public ushort min12I_0;
            public ushort min12I_1;
            public ushort min12I_2;

            public ushort min12Un;
            public ushort min12In;

            public ushort max12U_0;
            public ushort max12U_1;
            public ushort max12U_2;

            public ushort max12I_0;
            public ushort max12I_1;
            public ushort max12I_2;

            public ushort max12Un;
            public ushort max12In;

            public ushort peakU_0;
            public ushort peakU_1;
            public ushort peakU_2;

            public ushort peakI_0;
            public ushort peakI_1;
            public ushort peakI_2;

            public ushort peakUn;
            public ushort peakIn;

            ///-Flicker
            public ushort pst_0;
            public ushort pst_1;
            public ushort pst_2;

            public ushort plt_0;
            public ushort plt_1;
            public ushort plt_2;

            public ushort pst1min_0;
            public ushort pst1min_1;
            public ushort pst1min_2;

            /// <summary>
            /// Eight uints stored row by row: the first digit is the row (0 to 3) and the second is
            /// the column (0 or 1). GetPreviousSums rebuilds the two-dimensional shape from them.
            /// </summary>
            public uint prevSumTab_0_0; 
            public uint prevSumTab_0_1;
            public uint prevSumTab_1_0; 
            public uint prevSumTab_1_1;
            public uint prevSumTab_2_0;
            public uint prevSumTab_2_1; 
            public uint prevSumTab_3_0;
            public uint prevSumTab_3_1;

            /// <summary>
            /// The dummy words take up twelve bytes at the end of the layout. Removing any of them
            /// shrinks the marshalled size by two bytes each.
            /// </summary>
            public ushort dummy0;
            public ushort dummy1;
            public ushort dummy2;
            public ushort dummy3;
            public ushort dummy4;
            public ushort dummy5;


            /// <summary>
            /// Copies only the eight header fields (chNo, cookie, freq, len, ms, time, tRel, wavNo)
            /// into a new PQ92Native.WF_START. The min, max, peak, flicker and sum fields are not
            /// assigned by this conversion.
            /// </summary>
            public static implicit operator PQ92Native.WF_START(WF_START WF_START_PP) {
                PQ92Native.WF_START w = new PQ92Native.WF_START();
                w.chNo = WF_START_PP.chNo;
                w.cookie = WF_START_PP.cookie;
                w.freq = WF_START_PP.freq;
                w.len = WF_START_PP.len;
                w.ms = WF_START_PP.ms;
                w.time = WF_START_PP.time;
                w.tRel = WF_START_PP.tRel;
                w.wavNo = WF_START_PP.wavNo;
                return w;
            }

            /// <summary>
            /// min
            /// </summary>
            public ushort[] GetURms12Min() {
                // Result layout is [n, phase 0, phase 1, phase 2]. For example, with min12Un = 5
                // and min12U_0 = 230, result[0] is 5 and result[1] is 230. The other five RMS
                // getters below use the same order.
                return new ushort[]{min12Un, min12U_0, min12U_1, min12U_2 };
            }

            /// <summary>
            /// max
            /// </summary>
            public ushort[] GetURms12Max() {
                return new ushort[] { max12Un, max12U_0, max12U_1, max12U_2 };
            }

            /// <summary>
            /// min
            /// </summary>
            public ushort[] GetIRms12Min() {
                return new ushort[] { min12In, min12I_0, min12I_1, min12I_2 };
            }

            /// <summary>
            /// max
            /// </summary>
            public ushort[] GetIRms12Max() {
                return new ushort[] { max12In, max12I_0, max12I_1, max12I_2 };
            }


            /// <summary>
            /// peak
            /// </summary>
            public ushort[] GetURmsPeak() {
                return new ushort[] { peakUn, peakU_0, peakU_1, peakU_2 };
            }

            /// <summary>
            /// peak
            /// </summary>
            public ushort[] GetIRmsPeak() {
                return new ushort[] { peakIn, peakI_0, peakI_1, peakI_2 };
            }



            public ushort[] GetFlickerPLT() {
                // The struct has no n flicker field, so index 0 is filled with the constant
                // 0xFFFF. This keeps phases 0 to 2 at indices 1 to 3, matching the RMS getters.
                // The two PST getters below do the same.
                return new ushort[] { 0xFFFF, plt_0, plt_1, plt_2 };
            }


            public ushort[] GetFlickerPST() {
                return new ushort[] { 0xFFFF, pst_0, pst_1, pst_2 };
            }


            public ushort[] GetFlickerPST1min() {
                return new ushort[] { 0xFFFF, pst1min_0, pst1min_1, pst1min_2 };
            }



            /// [4,2]
            /// 
            public uint[,] GetPreviousSums() {
                // Row i of the returned 4×2 array is {prevSumTab_i_0, prevSumTab_i_1}. For
                // example, [2,1] is prevSumTab_2_1.
                return new uint[,] {
                    { prevSumTab_0_0, prevSumTab_0_1 },
                    { prevSumTab_1_0, prevSumTab_1_1 },
                    { prevSumTab_2_0, prevSumTab_2_1 },
                    { prevSumTab_3_0, prevSumTab_3_1 }
                };
            }

        };



        /// <summary>
        /// Laid out with Pack = 1, its fields add up to 88 bytes. That is smaller than IP_REC_SPEC,
        /// which it overlays inside REC_SPEC.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct WF_REC_SPEC {
            public ushort wavnumber;
            public ushort chNum;
            public uint len;
            public ushort sel;
            public ushort fun;
            public uint time;
            public ushort ms;

            /// <summary>
            /// Gain, offset and corr each come as three phase fields plus n-channel fields for U
            /// and I. The getters return only the L1 to L3 values, so the Un and In fields must be
            /// read directly.
            /// </summary>
            public ushort gainU_L1;
            public ushort gainU_L2;
            public ushort gainU_L3;

            public ushort gainI_L1;
            public ushort gainI_L2;
            public ushort gainI_L3;

            public ushort gainUn;
            public ushort gainIn;

            public ushort offU_L1;
            public ushort offU_L2;
            public ushort offU_L3;

            public ushort offI_L1;
            public ushort offI_L2;
            public ushort offI_L3;

            public ushort offUn;
            public ushort offIn;

            public ushort corrU_L1;
            public ushort corrU_L2;
            public ushort corrU_L3;

            public ushort corrI_L1;
            public ushort corrI_L2;
            public ushort corrI_L3;
            
            public ushort corrUn;
            public ushort corrIn;

            public uint pretrigLen;
            public ushort trigSel;
            /// <summary>
            /// trigVal is the only signed field in this struct. It is read as a two's-complement
            /// short, so a raw 0xFFFF comes through as -1.
            /// </summary>
            public short trigVal;
            public ushort trigBuffer;
            public ushort trigSample;
            public ushort trigSetVal;

            /// <summary>
            /// The four trailing dummy words add eight bytes to the size. They are never read by
            /// the getters.
            /// </summary>
            public ushort dummy3;
            public ushort dummy4;
            public ushort dummy5;
            public ushort dummy6;

            /// <summary>
            /// Each of the six getters returns a new three-element array ordered L1, L2, L3.
            /// </summary>
            public ushort[] GetVoltageGains() {
                return new ushort [] { gainU_L1, gainU_L2, gainU_L3 }; 
            }

            public ushort[] GetCurrentGains() {
                return new ushort[] { gainI_L1, gainI_L2, gainI_L3 };
            }

            public ushort[] GetVoltageOffsets() {
                return new ushort[] { offU_L1, offU_L2, offU_L3 };
            }

            public ushort[] GetCurrentOffsets() {
                return new ushort[] { offI_L1, offI_L2, offI_L3 };
            }

            /// <summary>
            /// Returns the corr fields, not a separate threshold field. Index 0 is corrU_L1.
            /// </summary>
            public ushort[] GetVoltageNoiseThresholds() {
                return new ushort[] { corrU_L1, corrU_L2, corrU_L3 };
            }

            public ushort[] GetCurrentNoiseThresholds() {
                return new ushort[] { corrI_L1, corrI_L2, corrI_L3 };
            }
        };
        /// <summary>
        /// The plain records from here to REC_VEINFO_TOTALS have no methods. They exist only so
        /// that a byte block marshals into named fields, and each size is the plain sum of its
        /// field widths.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct REC_ALARM {
            public ushort cookie;
            public ushort rec_no;
            public uint start_time;
            public ushort start_ms;
            public uint end_time;
            public ushort end_ms;
            public ushort chan_no;
            public ushort val;
            public ushort delay;
            public ushort threshold;
            public ushort Iclamp;
            public ushort vt;
            public ushort ct;
        };
        /// <summary>
        /// At four ushorts, this is an eight-byte record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct REC_END {
            public ushort cookie;
            public ushort rec_no;
            public ushort rec_type;
            public ushort crc;
        };
        /// <summary>
        /// Each of the four quantities is stored as a uint followed by a ushort. With Pack = 1,
        /// each pair takes six bytes with no padding between them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct REC_POWLOGEN {
            public ushort cookie;
            public uint ePpos;
            public ushort ePpos2;
            public uint ePneg;
            public ushort ePneg2;
            public uint eQpos;
            public ushort eQpos2;
            public uint eQneg;
            public ushort eQneg2;
            public ushort ofe;
            public ushort bitse;
        };
        /// <summary>
        /// The fields sum to 14 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct REC_START {
            public ushort cookie;
            public ushort rec_no;
            public uint time;
            public ushort ms;
            public ushort rec_type;
        };
        /// <summary>
        /// Shares its leading fields (cookie through end_ms) with REC_VEVENT, so both records place
        /// those values at the same offsets.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct REC_VEGROUP {
            public ushort cookie;
            public ushort rec_no;
            public uint start_time;
            public ushort start_ms;
            public uint end_time;
            public ushort end_ms;
            public ushort type;
            public ushort firstVEinVEgrAdr;
            public ushort no;
            public ushort firstVEinVEgr;
            public ushort VEgroup;
        };
        /// <summary>
        /// dummy1 sits between start_time and totph0, and two more dummy words close the record.
        /// All three take space in the layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct REC_VEINFO_TOTALS {
            public ushort cookie;
            public ushort rec_no;
            public uint start_time;
            public ushort dummy1;
            public ushort totph0;
            public ushort totph1;
            public ushort totph2;
            public ushort type;
            public ushort totals;
            public ushort no;
            public ushort dummy2;
            public ushort dummy3;
        };

        /// <summary>
        /// AVG, FLIK, RMS, HARM and THD temp structs are each 12 bytes with Pack = 1. That keeps
        /// them the same size inside the TEMP_IP overlay.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AVG_IPTEMP {
            public ushort esum;
            public uint sum;
            public ushort cnt;
            public ushort max;
            public ushort min;
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct FLIK_IPTEMP {
            public ushort flag;
            public uint sum;
            public ushort cnt;
            public ushort max;
            public ushort min;
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct HARM_IPTEMP {
            public ushort esum;
            public uint sum;
            public ushort max;
            public ushort maxTHDperc;
            public ushort maxTHDrms;
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct THD_IPTEMP {
            public ushort esum;
            public uint sum;
            public ushort max;
            public ushort maxTHDperc;
            public ushort maxTHDrms;
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RMS_IPTEMP {
            public ushort esum;
            public uint sum;
            public ushort cnt;
            public ushort max;
            public ushort min;
        };

        /// <summary>
        /// Every member starts at offset 0, so the five views share the same 12 bytes. Writing
        /// through one view changes what the others read.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct TEMP_IP {
            /// <summary>
            /// This overlay is valid because the members contain only value-type fields. Adding a
            /// reference-type field to any of them would conflict with the overlapping layout.
            /// </summary>
            [FieldOffset(0)]
            public RMS_IPTEMP rms;

            [FieldOffset(0)]
            public AVG_IPTEMP avg;

            [FieldOffset(0)]
            public FLIK_IPTEMP flik;

            [FieldOffset(0)]
            public HARM_IPTEMP harm;

            [FieldOffset(0)]
            public THD_IPTEMP thd;
        };

        /// <summary>
        /// The IP_HARM family parallels the IP_RMS family further down: the base and EXT variants
        /// are six and eight bytes, and the SMP variant is two.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_HARM {
            public ushort avgon;
            public ushort maxTHDrms;
            public ushort max;
        };




        /// <summary>
        /// Adds avgperc after the three base fields, so the first six bytes line up with IP_HARM.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_HARM_EXT {
            public ushort avgon;
            public ushort maxTHDrms;
            public ushort max;
            public ushort avgperc;
        };

        /// <summary>
        /// A single ushort, paired with IP_RMS_SMP in IP_REC_SMP.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_HARM_SMP {
            public ushort avgon;
        };


      

        /// <summary>
        /// Begins with an embedded 84-byte CHSEL, so chSel starts at offset 84. The whole record
        /// sums to 120 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct INR_REC_SPEC {
            /// <summary>
            /// CHSEL is embedded by value, not by reference, so its 42 flags are part of this
            /// record's bytes.
            /// </summary>
            public CHSEL ipsel;
            public ushort chSel;
            public uint ipnumber;
            public uint interval;
            public uint pretrig_len;
            public uint trig_len;
            public ushort trig_level;
            public ushort trig_sel;
            public ushort trig_dir;
            public ushort trig_detected;
            public ushort trig_detected_level;
            public ushort dummy1;
            public ushort dummy2;
            public ushort dummy3;
            public ushort dummy4;
        };

        /// <summary>
        /// Overlays IP_RMS and IP_HARM at offset 0. Both are six bytes, so avg/min/max read the
        /// same memory as avgon/maxTHDrms/max.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct IP_REC {
            [FieldOffset(0)]
            public IP_RMS rms;

            [FieldOffset(0)]
            public IP_HARM harm;
        };

        /// <summary>
        /// Same overlay for the EXT variants, both eight bytes.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct IP_REC_EXT {
            [FieldOffset(0)]
            public IP_RMS_EXT erms;

            [FieldOffset(0)]
            public IP_HARM_EXT eharm;
        };

        /// <summary>
        /// Same overlay for the SMP variants, each a single ushort.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct IP_REC_SMP {
            [FieldOffset(0)]
            public IP_RMS_SMP srms;

            [FieldOffset(0)]
            public IP_HARM_SMP sharm;
        };

        /// <summary>
        /// Starts with the 84-byte CHSEL like INR_REC_SPEC. Its fields then sum to 122 bytes, the
        /// largest of the three members of REC_SPEC.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_REC_SPEC {
            public CHSEL ipsel;
            public ushort chSel;
            public uint ipnumber;
            public uint iplen;
            public ushort unom;
            public ushort swellPerc;
            public ushort dipPerc;
            public ushort interPerc;
            public uint firstVEadr;
            public ushort firstVEgroup;
            public ushort firstVEid;
            public ushort totVE;
            public ushort totAlarms;
            public uint firstIP;
            public ushort signalFreq1;
            public ushort signalFreq2;
        };

        /// <summary>
        /// IP_RMS and its EXT and SMP variants below keep avg first, so a reader of only the first
        /// ushort gets avg from any of them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_RMS {
            public ushort avg;
            public ushort min;
            public ushort max;
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_RMS_EXT {
            public ushort avg;
            public ushort min;
            public ushort max;
            public ushort avgon;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_RMS_SMP {
            public ushort avg;
        };

        /// <summary>
        /// With Pack = 1 this is an eight-byte prefix. Its fields match the first three fields of
        /// IP_START_PQ and IP_START_EXT.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_START {
            public ushort cookie;
            public ushort flags;
            public uint time;
        }



        /// <summary>
        /// Declared as a class, so it is marshalled as a reference type and a null instance cannot
        /// be filled. The three member views start at offset 0, and the largest of them sets how
        /// many bytes the overlay spans.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public class REC_SPEC
        {
            /// <summary>
            /// Which view is meaningful depends on the record type. This class holds no field that
            /// says which one to read.
            /// </summary>
            [FieldOffset(0)]
            public IP_REC_SPEC ipRec;
            [FieldOffset(0)]
            public INR_REC_SPEC inRec;
            [FieldOffset(0)]
            public WF_REC_SPEC wfRec;
        };



        /// <summary>
        /// Declared as a class with sequential layout and Pack = 1, so the fields and fixed-width
        /// strings below are read back to back from the byte block.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class REC_ENTRY {
            /// <summary>
            /// Record start section cookie
            /// </summary>
            public ushort entry_crc;

            /// <summary>
            /// Record number
            /// </summary>
            public ushort rec_no;

            /// <summary>
            /// Record type
            /// </summary>
            public ushort rec_type;

            /// <summary>
            /// Reads start time of the measurement since 1 Jan 2000 0h:0m:0s
            /// </summary>
            public uint prgStartTime;

            /// <summary>
            /// Reads stop time of the measurement since 1 Jan 2000 0h:0m:0s
            /// </summary>
            public uint prgStopTime;

            /// <summary>
            /// Reads method of measurement end
            /// </summary>
            public ushort stopType;

            /// <summary>
            /// Value of voltage trasformer
            /// </summary>
            public ushort vt;

            /// <summary>
            /// Value of current transformer
            /// </summary>
            public ushort ct;

            /// <summary>
            /// New value of current transformer
            /// </summary>
            public ushort v10_ctN;

            /// <summary>
            /// Measurement type
            /// </summary>
            public ushort meastype;
            /// <summary>
            /// Two single-byte fields fill the two bytes a ushort would occupy, so actStartTime
            /// still follows directly after them.
            /// </summary>
            public byte v10_syncFreq;
            public byte v10_EventAlarmBits; 

            /// <summary>
            /// Actual start time of the measurement since 1 Jan 2000 0h:0m:0s
            /// </summary>
            public uint actStartTime;

            /// <summary>
            /// Actual stop time of the measurement since 1 Jan 2000 0h:0m:0s
            /// </summary>
            public uint actStopTime;

            /// <summary>
            /// Actual start MS of the measurement since 1 Jan 2000 0h:0m:0s
            /// </summary>
            public ushort actStartMs;

            /// <summary>
            /// Actual stop MS of the measurement since 1 Jan 2000 0h:0m:0s
            /// </summary>
            public ushort actStopMs;
            /// <summary>
            /// These two uints and rec_crc sit between the timing fields and the strings. Their
            /// widths fix the offset where firm_data begins.
            /// </summary>
            public uint dptrStart;
            public uint dptrEnd;
            public ushort rec_crc;


            /// <summary>
            /// Firmware version
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string firm_data;

            /// <summary>
            /// Serial number of instruments
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string serial_no;

            /// <summary>
            /// Instrument tag
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string instrument;

            /// <summary>
            /// User data
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            public string user_data;

            /// <summary>
            /// Shifting ahead of the strings, the ByValTStr fields occupy 16, 10, 10 and 18
            /// characters in place. With the default ANSI character set of StructLayout that is one
            /// byte each, so Iclamp begins 54 bytes after rec_crc ends.
            /// </summary>
            public ushort Iclamp;
            public ushort v10_Iclamp_N;
            
            /// <summary>
            /// hw_version and fw_version are single bytes, so together they fill one ushort-sized
            /// slot before v10_build_no.
            /// </summary>
            public byte hw_version;
            public byte fw_version;
            public ushort v10_build_no;
            public ushort selected_channel_groups;
            public ushort unusedW2;

            /// <summary>
            /// Builds a new PQ92Native.REC_ENTRY from the assignments shown. v10_ctN, v10_syncFreq,
            /// v10_EventAlarmBits, v10_Iclamp_N, v10_build_no, selected_channel_groups and unusedW2
            /// are not copied. Because the source is a class, a null source throws
            /// NullReferenceException on the first field read.
            /// </summary>
            public static implicit operator PQ92Native.REC_ENTRY(REC_ENTRY REC_ENTRY_PP) {
                PQ92Native.REC_ENTRY temp = new PQ92Native.REC_ENTRY();

                // Copies these fields unchanged, including the string references. Only meastype is
                // transformed, below.
                temp.actStartMs = REC_ENTRY_PP.actStartMs;
                temp.actStartTime = REC_ENTRY_PP.actStartTime;
                temp.actStopMs = REC_ENTRY_PP.actStopMs;
                temp.actStopTime = REC_ENTRY_PP.actStopTime;
                temp.ct = REC_ENTRY_PP.ct;
                temp.dptrEnd = REC_ENTRY_PP.dptrEnd;
                temp.dptrStart = REC_ENTRY_PP.dptrStart;
                temp.entry_crc = REC_ENTRY_PP.entry_crc;
                temp.firm_data = REC_ENTRY_PP.firm_data;
                temp.fw_version = REC_ENTRY_PP.fw_version;
                temp.hw_version = REC_ENTRY_PP.hw_version;
                temp.Iclamp = REC_ENTRY_PP.Iclamp;
                temp.instrument = REC_ENTRY_PP.instrument;
                temp.prgStartTime = REC_ENTRY_PP.prgStartTime;
                temp.prgStopTime = REC_ENTRY_PP.prgStopTime;
                temp.rec_crc = REC_ENTRY_PP.rec_crc;
                temp.rec_no = REC_ENTRY_PP.rec_no;
                temp.rec_type = REC_ENTRY_PP.rec_type;
                temp.serial_no = REC_ENTRY_PP.serial_no;
                temp.stopType = REC_ENTRY_PP.stopType;
                temp.user_data = REC_ENTRY_PP.user_data;
                temp.vt = REC_ENTRY_PP.vt;

                // The measurement type is not copied as is. The bits kept in place are rebuilt
                // from masks, and bit 2 is moved to a new position.
                ushort met = REC_ENTRY_PP.meastype;
                // Masks are 0x0001 (bit 0), 0x0F00 (bits 8–11) and 0x00F0 (bits 4–7). Bits 1, 3
                // and 12–15 of the source are dropped.
                System.Int32 lo  = met & 0x0001;
                System.Int32 mi  = met & 0x0F00;
                System.Int32 hi  = met & 0x00F0;

                // Shifting bit 2 (value 4) left by 13 moves it to bit 15, giving 0x8000 when set
                // and 0 otherwise.
                System.Int32 en = ((met & 4) << 13);
                // The OR of the four parts is at most 0x8FF1, so the cast to ushort loses nothing.
                // Example: met = 0x0215 gives lo = 0x0001, mi = 0x0200, hi = 0x0010 and en =
                // 0x8000, so meastype becomes 0x8211.
                temp.meastype = (ushort)(en | mi | hi | lo);
                return temp;
            }
        };

        #endregion
    }
}
