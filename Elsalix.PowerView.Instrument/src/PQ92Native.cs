/*
 * Declares managed mirrors of the instrument's binary records so raw byte blocks can be marshalled
 * into typed fields. Every sequential struct uses Pack = 1, so fields follow one another with no
 * padding, and declaration order is the byte layout. The explicit-layout types lay several record
 * shapes over offset zero, and the reader chooses which view to read. The helper methods copy
 * per-phase field groups into new arrays in L1, L2, L3 order. PROD_DATE turns a packed calendar
 * stamp into a DateTime.
 */
using System;
using System.Runtime.InteropServices;
namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// Acts only as a container for the nested layout types; an instance holds no state.
    /// </summary>
    class PQ92Native
    {
        public PQ92Native()
        {
        }

        /// <summary>
        /// The layout is 26 bytes: cookie 0, flags 2, time 4, ms 8, rmscnt 10, harmcntU1..U3 at
        /// 12/14/16, harmcntI1..I3 at 18/20/22, and addEvent 24. The first 8 bytes match IP_START.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_START_EXT
        {
            public ushort cookie;
            public ushort flags;
            public uint time;
            public ushort ms;
            public ushort rmscnt;
            public ushort harmcntU1;
            public ushort harmcntU2;
            public ushort harmcntU3;
            public ushort harmcntI1;
            public ushort harmcntI2;
            public ushort harmcntI3;
            public ushort addEvent;
            /// <summary>
            /// Builds a fresh array on each call, so writing to it leaves the struct unchanged.
            /// Index 0 is U1 and index 2 is U3.
            /// </summary>
            public ushort[] GetVoltageHarmCounter()
            {
                return new ushort[] { harmcntU1, harmcntU2, harmcntU3 };
            }
            public ushort[] GetCurrentHarmCounter()
            {
                return new ushort[] { harmcntI1, harmcntI2, harmcntI3 };
            }
        }

        /// <summary>
        /// Holds 32 ushorts in 64 bytes: eight rms flags, then 24 harm flags. INR_REC_SPEC and
        /// IP_REC_SPEC embed it first, so adding a field here shifts every later offset in both.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CHSEL
        {
            public ushort rms_00;
            public ushort rms_01;
            public ushort rms_02;
            public ushort rms_03;
            public ushort rms_04;
            public ushort rms_05;
            public ushort rms_06;
            public ushort rms_07;
            public ushort harm_00;
            public ushort harm_01;
            public ushort harm_02;
            public ushort harm_03;
            public ushort harm_04;
            public ushort harm_05;
            public ushort harm_06;
            public ushort harm_07;
            public ushort harm_08;
            public ushort harm_09;
            public ushort harm_10;
            public ushort harm_11;
            public ushort harm_12;
            public ushort harm_13;
            public ushort harm_14;
            public ushort harm_15;
            public ushort harm_16;
            public ushort harm_17;
            public ushort harm_18;
            public ushort harm_19;
            public ushort harm_20;
            public ushort harm_21;
            public ushort harm_22;
            public ushort harm_23;
            /// <summary>
            /// Index i of the result is rms_0i, for i from 0 to 7.
            /// </summary>
            public ushort[] GetRmsChannelFlags()
            {
                return new ushort[] { rms_00, rms_01, rms_02, rms_03, rms_04, rms_05, rms_06, rms_07 };
            }
            /// <summary>
            /// Returns 24 entries, where index i is harm_i.
            /// </summary>
            public ushort[] GetHarmChannelFlags()
            {
                return new ushort[] { harm_00, harm_01, harm_02, harm_03, harm_04, harm_05, harm_06, harm_07, harm_08, harm_09, harm_10, harm_11,
                                        harm_12, harm_13, harm_14, harm_15, harm_16, harm_17, harm_18, harm_19, harm_20, harm_21, harm_22, harm_23 };
            }
        }

        /// <summary>
        /// The layout is 54 bytes: wavnumber 0, chNum 2, len 4, sel 8, fun 10, time 12, ms 16,
        /// gains at 18..28, off fields at 30..40, and corr fields at 42..52.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct WF_REC_SPEC
        {
            public ushort wavnumber;
            public ushort chNum;
            public uint len;
            public ushort sel;
            public ushort fun;
            public uint time;
            public ushort ms;
            public ushort gainU_L1;
            public ushort gainU_L2;
            public ushort gainU_L3;
            public ushort gainI_L1;
            public ushort gainI_L2;
            public ushort gainI_L3;
            public ushort offU_L1;
            public ushort offU_L2;
            public ushort offU_L3;
            public ushort offI_L1;
            public ushort offI_L2;
            public ushort offI_L3;
            public ushort corrU_L1;
            public ushort corrU_L2;
            public ushort corrU_L3;
            public ushort corrI_L1;
            public ushort corrI_L2;
            public ushort corrI_L3;
            /// <summary>
            /// Each getter below copies one three-field group (gain, off or corr, for U or I) into
            /// a new array in L1, L2, L3 order, and never mixes groups.
            /// </summary>
            public ushort[] GetVoltageGains()
            {
                return new ushort[] { gainU_L1, gainU_L2, gainU_L3 };
            }
            public ushort[] GetCurrentGains()
            {
                return new ushort[] { gainI_L1, gainI_L2, gainI_L3 };
            }
            public ushort[] GetVoltageOffsets()
            {
                return new ushort[] { offU_L1, offU_L2, offU_L3 };
            }
            public ushort[] GetCurrentOffsets()
            {
                return new ushort[] { offI_L1, offI_L2, offI_L3 };
            }
            public ushort[] GetVoltageNoiseThresholds()
            {
                return new ushort[] { corrU_L1, corrU_L2, corrU_L3 };
            }
            public ushort[] GetCurrentNoiseThresholds()
            {
                return new ushort[] { corrI_L1, corrI_L2, corrI_L3 };
            }
        }

        /// <summary>
        /// All three views start at byte 0 and share storage, so the size is at least that of the
        /// largest view, the 92-byte INR_REC_SPEC. Nothing here records which view is valid.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 1)]
        public class REC_SPEC
        {
            [FieldOffset(0)]
            public IP_REC_SPEC ipRec;
            [FieldOffset(0)]
            public INR_REC_SPEC inRec;
            [FieldOffset(0)]
            public WF_REC_SPEC wfRec;
        }

        /// <summary>
        /// The header is 102 bytes. The numeric fields occupy bytes 0..43 (rec_crc at 42), the
        /// strings occupy 44..97, Iclamp is at 98, hw_version at 100 and fw_version at 101.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class REC_ENTRY
        {
            public ushort entry_crc;
            public ushort rec_no;
            public ushort rec_type;
            public uint prgStartTime;
            public uint prgStopTime;
            public ushort stopType;
            public ushort vt;
            public ushort ct;
            public ushort meastype;
            public uint actStartTime;
            public uint actStopTime;
            public ushort actStartMs;
            public ushort actStopMs;
            public uint dptrStart;
            public uint dptrEnd;
            public ushort rec_crc;
            /// <summary>
            /// With the default Ansi character set, each ByValTStr takes exactly SizeConst bytes
            /// inline. user_data is 18 bytes here but 20 in INSTDATA, so the two string blocks are
            /// not interchangeable.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string firm_data;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string serial_no;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string instrument;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            public string user_data;
            public ushort Iclamp;
            public byte hw_version;
            public byte fw_version;
        }

        /// <summary>
        /// The layout is 13 bytes: intK 0, outK 4, outrangeI 6, clampequivalent 10, and secondary
        /// 12. Without Pack = 1, outrangeI would be padded to offset 8.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CURRENT_SCALE
        {
            public uint intK;
            public ushort outK;
            public uint outrangeI;
            public ushort clampequivalent;
            public byte secondary;

            public override string ToString()
            {
               return $"intK={intK},outK={outK},outrangeI={outrangeI},clampequivalent={clampequivalent},secondary={secondary}";
            }
        }

        /// <summary>
        /// The layout is six bytes, starting with sec and ending with year.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct PROD_DATE
        {
            public byte sec;
            public byte min;
            public byte hour;
            public byte mday;
            public byte mon;
            public byte year;

            /// <summary>
            /// Each field is added as an offset from the start of 1900, except mday, which counts
            /// from one. So mon = 0 stays in January, mday = 1 gives day 1, and mday = 15 gives
            /// the 15th. Out-of-range values
            /// roll over instead of throwing: mon = 12 moves into the next year, and hour = 30
            /// moves into the next day. The result is marked as local time.
            /// </summary>
            public DateTime GetDateTime()
            {
                var dt = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Local);
                // Months are added before days, so day overflow is measured from the chosen month.
                // For example, mon = 1 and mday = 30 gives AddDays(29) from the first of February,
                // which lands on the second of March when February has 28 days. mday = 0 steps
                // back to the last day of the previous month.
                dt = dt.AddYears(year);
                dt = dt.AddMonths(mon);
                dt = dt.AddDays(mday - 1);
                dt = dt.AddHours(hour);
                dt = dt.AddMinutes(min);
                dt = dt.AddSeconds(sec);
                return dt;
            }
        }

        /// <summary>
        /// The layout is 84 bytes: four uint fields, four ushort "2" fields, the same pattern for
        /// Sub, four IP uints, ofe and bitse, then four lastIP uints. REC_POWLOGEN interleaves each
        /// uint with its ushort instead, so the two layouts cannot be copied into each other byte
        /// for byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ENERGY_DATA
        {
            public uint ePpos;
            public uint ePneg;
            public uint eQpos;
            public uint eQneg;
            public ushort ePpos2;
            public ushort ePneg2;
            public ushort eQpos2;
            public ushort eQneg2;
            public uint ePposSub;
            public uint ePnegSub;
            public uint eQposSub;
            public uint eQnegSub;
            public ushort ePpos2Sub;
            public ushort ePneg2Sub;
            public ushort eQpos2Sub;
            public ushort eQneg2Sub;
            public uint ePposIP;
            public uint ePnegIP;
            public uint eQposIP;
            public uint eQnegIP;
            public ushort ofe;
            public ushort bitse;
            public uint ePposlastIP;
            public uint ePneglastIP;
            public uint eQposlastIP;
            public uint eQneglastIP;
        }

        /// <summary>
        /// The layout is 92 bytes. The 64-byte CHSEL puts rmsChSel at 64, harmChSel at 66 and
        /// ipnumber at 68.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct INR_REC_SPEC
        {
            public CHSEL ipsel;
            public ushort rmsChSel;
            public ushort harmChSel;
            public uint ipnumber;
            public uint interval;
            public uint pretrig_len;
            public uint trig_len;
            public ushort trig_level;
            public ushort trig_sel;
            public ushort trig_detect;
            public ushort trig_level_detect;
        }

        /// <summary>
        /// The layout is 64 bytes: 56 bytes of strings, PROD_DATE at 56, hw_version at 62 and
        /// fw_version at 63.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct INSTDATA
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string firm_data;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string serial_no;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string instrument;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            public string user_data;
            public PROD_DATE production_date;
            public byte hw_version;
            public byte fw_version;
        }

        /// <summary>
        /// Takes 6 bytes. IP_HARM_EXT adds avgperc at offset 6, and IP_HARM_SMP keeps only avgon.
        /// The RMS structs follow the same three sizes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_HARM
        {
            public ushort avgon;
            public ushort maxTHDrms;
            public ushort max;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_HARM_EXT
        {
            public ushort avgon;
            public ushort maxTHDrms;
            public ushort max;
            public ushort avgperc;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_HARM_SMP
        {
            public ushort avgon;
        }

        /// <summary>
        /// Both views are three ushorts, so the union is 6 bytes. harm.avgon reads the same bytes
        /// as rms.avg, and harm.maxTHDrms reads the same bytes as rms.min.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct IP_REC
        {
            [FieldOffset(0)]
            public IP_RMS rms;
            [FieldOffset(0)]
            public IP_HARM harm;
        }

        /// <summary>
        /// Both views are 8 bytes, and eharm.avgperc overlays erms.avgon.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct IP_REC_EXT
        {
            [FieldOffset(0)]
            public IP_RMS_EXT erms;
            [FieldOffset(0)]
            public IP_HARM_EXT eharm;
        }

        /// <summary>
        /// Both views are one ushort, so srms.avg and sharm.avgon are the same value.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct IP_REC_SMP
        {
            [FieldOffset(0)]
            public IP_RMS_SMP srms;
            [FieldOffset(0)]
            public IP_HARM_SMP sharm;
        }

        /// <summary>
        /// The layout is 84 bytes. Bytes 0..71 match INR_REC_SPEC field for field, so within
        /// REC_SPEC ipsel, rmsChSel, harmChSel and ipnumber read the same through either view. From
        /// offset 72, iplen and interval overlap.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_REC_SPEC
        {
            public CHSEL ipsel;
            public ushort rmsChSel;
            public ushort harmChSel;
            public uint ipnumber;
            public uint iplen;
            public ushort unom;
            public ushort swellPerc;
            public ushort dipPerc;
            public ushort interPerc;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_RMS
        {
            public ushort avg;
            public ushort min;
            public ushort max;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_RMS_EXT
        {
            public ushort avg;
            public ushort min;
            public ushort max;
            public ushort avgon;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_RMS_SMP
        {
            public ushort avg;
        }

        /// <summary>
        /// The layout is 8 bytes and matches the first three fields of IP_START_EXT.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IP_START
        {
            public ushort cookie;
            public ushort flags;
            public uint time;
        }

        /// <summary>
        /// The layout is 8 bytes. rec_no sits at offset 2, as in REC_START, but rec_type is at 4
        /// here and at 10 there.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct REC_END
        {
            public ushort cookie;
            public ushort rec_no;
            public ushort rec_type;
            public ushort crc;
        }

        /// <summary>
        /// The layout is 30 bytes. Pack = 1 lets ePpos sit at offset 2, directly after cookie. Each
        /// uint is followed by its ushort, for example ePpos at 2 and ePpos2 at 6, and ofe and
        /// bitse sit at 26 and 28.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct REC_POWLOGEN
        {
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
        }

        /// <summary>
        /// The layout is 12 bytes: cookie 0, rec_no 2, time 4, ms 8, and rec_type 10.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct REC_START
        {
            public ushort cookie;
            public ushort rec_no;
            public uint time;
            public ushort ms;
            public ushort rec_type;
        }

        /// <summary>
        /// The layout is 22 bytes: start_time at 4, start_ms 8, end_time 10, end_ms 14, then type,
        /// val and no at 16, 18 and 20.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct REC_VEVENT
        {
            public ushort cookie;
            public ushort rec_no;
            public uint start_time;
            public ushort start_ms;
            public uint end_time;
            public ushort end_ms;
            public ushort type;
            public ushort val;
            public ushort no;
        }

        /// <summary>
        /// The layout is 20 bytes: len at 4, chNo 8, tRel 10, freq 12, time 14, and ms 18. Like the
        /// other record markers, it begins with a ushort cookie at offset 0.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct WF_START
        {
            public ushort cookie;
            public ushort wavNo;
            public uint len;
            public ushort chNo;
            public ushort tRel;
            public ushort freq;
            public uint time;
            public ushort ms;
        }
    }
}
