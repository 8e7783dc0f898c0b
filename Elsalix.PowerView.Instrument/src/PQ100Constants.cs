/*
 * Holds the PQ100 bit masks, code values, lengths and flash size as constants, plus three 32-entry
 * lookup tables that map a position to a quantity or a phase. The masks split 16-bit words into
 * fields: a word is ANDed with a mask and the result is compared with the matching codes.
 * QuantityLookupTables hands out one shared PQ100LookupTables object. Its getters return the
 * static arrays themselves, so every caller sees the same arrays.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    class PQ100Constants
    {
        /// <summary>
        /// Returns the same instance on every call; that instance is created once, when the class's
        /// static fields are initialized.
        /// </summary>
        public static IQuantityLookupTables QuantityLookupTables
        {
            get { return _lookupTables; }
        }

        #region VE Mask
        /// <summary>
        /// Covers the four single-bit event types in the top nibble plus the 0x0080 info bit, e.g.
        /// 0x2005 &amp; VE_TYPE_MASK gives 0x2000, VE_TYPE_DIP, while 0x2005 &amp; VE_INFO_MASK
        /// gives 5.
        /// </summary>
        public const ushort VE_TYPE_MASK = ((ushort)0xF080);
        public const ushort VE_TYPE_INFO = ((ushort)0x0080);
        public const ushort VE_TYPE_VEGR = ((ushort)0x1000);
        public const ushort VE_TYPE_DIP = ((ushort)0x2000);
        public const ushort VE_TYPE_INT = ((ushort)0x4000);
        public const ushort VE_TYPE_SWELL = ((ushort)0x8000);
        #endregion
        #region VE Info
        /// <summary>
        /// Selects the low seven bits, so info codes can range from 0 to 127; every VE_INFO code
        /// here fits, and the mask shares no bit with VE_TYPE_MASK.
        /// </summary>
        public const ushort VE_INFO_MASK = ((ushort)0x007F);
        public const ushort VE_INFO_FREE = 0;
        public const ushort VE_INFO_TURNON = 1;
        public const ushort VE_INFO_TURNOFF = 2;
        public const ushort VE_INFO_ENABLE = 3;
        public const ushort VE_INFO_DISABLE = 4;
        public const ushort VE_INFO_LAST = 5;
        public const ushort VE_INFO_MISSED = 6;
        public const ushort VE_INFO_ERRFLAG = 7;
        public const ushort VE_INFO_LIM_REF = 8;
        public const ushort VE_INFO_LIM_DIP = 9;
        public const ushort VE_INFO_LIM_INT = 10;
        public const ushort VE_INFO_LIM_SWL = 11;
        public const ushort VE_INFO_RESET = 12;
        public const ushort VE_INFO_TIME = 13;
        public const ushort VE_INFO_TOTINT = 14;
        public const ushort VE_INFO_TOTDIP = 15;
        public const ushort VE_INFO_TOTSWL = 16;
        /// <summary>
        /// The codes jump from 16 to 26; values 17 to 25 have no name here.
        /// </summary>
        public const ushort VE_INFO_TOTVEGR = 26;
        #endregion
        #region ALARM Info
        /// <summary>
        /// Reuses the numbers of the matching VE_INFO codes (0 to 7, 12 and 13), with no limit or
        /// total codes.
        /// </summary>
        public const ushort ALARM_INFO_FREE = 0;
        public const ushort ALARM_INFO_TURNON = 1;
        public const ushort ALARM_INFO_TURNOFF = 2;
        public const ushort ALARM_INFO_ENABLE = 3;
        public const ushort ALARM_INFO_DISABLE = 4;
        public const ushort ALARM_INFO_LAST = 5;
        public const ushort ALARM_INFO_MISSED = 6;
        public const ushort ALARM_INFO_ERRFLAG = 7;
        public const ushort ALARM_INFO_RESET = 12;
        public const ushort ALARM_INFO_TIME = 13;
        #endregion
        #region Record Type
        /// <summary>
        /// Selects bits 8 to 14 and leaves out bit 15, so the 0x8000 bit in codes such as
        /// RECTYPE_LOG_VCF does not change the type read through it: 0x8111 &amp; 0x7F00 gives
        /// 0x0100, RECTYPE_IP.
        /// </summary>
        public const ushort RECTYPE_MASK = ((ushort)0x7F00);
        public const ushort RECTYPE_IP = ((ushort)0x0100);
        public const ushort RECTYPE_WAVE = ((ushort)0x0200);
        public const ushort RECTYPE_PQ = ((ushort)0x0300);
        public const ushort RECTYPE_RECORD = ((ushort)0x0500);
        public const ushort RECTYPE_TRANS = ((ushort)0x1000);
        public const ushort RECTYPE_VE_TAB = ((ushort)0x2000);
        public const ushort RECTYPE_ALARM_TAB = ((ushort)0x4000);
        /// <summary>
        /// Every bit but the top one is set, so masking it with RECTYPE_MASK yields 0x7F00, which
        /// matches none of the other type codes.
        /// </summary>
        public const ushort RECTYPE_FREE = ((ushort)0x7FFF);
        public const ushort RECTYPE_VEVENT = ((ushort)0x8000);

        /// <summary>
        /// Keeps bit 8 and the low nibble, which maps longer codes onto the RECTYPE_IP_ values:
        /// 0x8133 (RECTYPE_LOG_HARM) gives 0x0103, RECTYPE_IP_EXT, and 0x8364 (RECTYPE_LOG_PQ)
        /// gives 0x0104, RECTYPE_IP_PQ.
        /// </summary>
        public const ushort REC_IP_EXT_MASK = ((ushort)0x010F);
        /// <summary>
        /// Bit 0 is set in RECTYPE_IP_STD, RECTYPE_IP_EXT, the VCF, POW and HARM log codes,
        /// RECTYPE_REC_STD and RECTYPE_REC_EXT, and clear in all the other IP, log and record
        /// codes.
        /// </summary>
        public const ushort RECTYPE_RTCSYNCMASK = ((ushort)0x0001);
        public const ushort RECTYPE_IP_SMP = ((ushort)0x0100);
        public const ushort RECTYPE_IP_STD = ((ushort)0x0101);
        public const ushort RECTYPE_IP_EXT = ((ushort)0x0103);
        public const ushort RECTYPE_IP_PQ = ((ushort)0x0104);

        /// <summary>
        /// Selects bits 4 to 7, which tell the log codes apart: 0x8111 gives 0x0010, 0x8121 gives
        /// 0x0020, 0x8133 gives 0x0030 and RECTYPE_INRUSH gives 0x0040.
        /// </summary>
        public const ushort REC_IP_LOGINT_MASK = ((ushort)0x00F0);
        public const ushort RECTYPE_LOG_VCF = ((ushort)0x8111);
        public const ushort RECTYPE_LOG_POW = ((ushort)0x8121);
        public const ushort RECTYPE_LOG_HARM = ((ushort)0x8133);
        public const ushort RECTYPE_REC_SMP = ((ushort)0x0550);
        public const ushort RECTYPE_REC_STD = ((ushort)0x8551);
        public const ushort RECTYPE_REC_EXT = ((ushort)0x8553);
        public const ushort RECTYPE_INRUSH = ((ushort)0x0140);
        public const ushort RECTYPE_LOG_PQ = ((ushort)0x8364);
        public const ushort RECTYPE_DAY_LOG = ((ushort)0x8452);

        /// <summary>
        /// Uses the same bits 4 to 7 as REC_IP_LOGINT_MASK to tell the wave codes apart:
        /// RECTYPE_WAVE_HARM gives 0x0030 and RECTYPE_WAVE_TRIG gives 0. All five wave codes give
        /// 0x0200 under RECTYPE_MASK.
        /// </summary>
        public const ushort RECTYPE_WAVE_MASK = ((ushort)0x00F0);
        public const ushort RECTYPE_WAVE_TRIG = ((ushort)0x0200);
        public const ushort RECTYPE_WAVE_VCF = ((ushort)0x0210);
        public const ushort RECTYPE_WAVE_POW = ((ushort)0x0220);
        public const ushort RECTYPE_WAVE_HARM = ((ushort)0x0230);
        public const ushort RECTYPE_WAVE_VECT = ((ushort)0x0240);
        #endregion
        #region Record Info
        /// <summary>
        /// Every nonzero value is a separate bit, so a stop word can be tested bit by bit.
        /// RECSTOP_UNKNOWN is zero, so an AND test never finds it and only an equality test matches
        /// it.
        /// </summary>
        public const ushort RECSTOP_COMPLETE = ((ushort)0x8000);
        public const ushort RECSTOP_RECOVERED = ((ushort)0x4000);
        public const ushort RECSTOP_UNKNOWN = ((ushort)0x0000);
        public const ushort RECSTOP_PROGRAM = ((ushort)0x0001);
        public const ushort RECSTOP_MANUAL = ((ushort)0x0002);
        public const ushort RECSTOP_MEMORY = ((ushort)0x0004);
        public const ushort RECSTOP_BATTERY = ((ushort)0x0008);
        public const ushort RECSTOP_MEMREC = ((ushort)0x0010);
        public const ushort RECSTOP_MEMERR = ((ushort)0x0020);
        #endregion

        #region Length definitions

        public const ushort FIRM_DATA_LEN = (16);
        public const ushort SERIAL_NO_LEN = (10);
        public const ushort INST_NAME_LEN = (10);
        public const ushort USER_DATA_LEN = (18);
        public const ushort PROD_DATE_LEN = (6);
        public const ushort MAX_FREQ10s_TAB = (60);

        #endregion
        #region Flags in MON variables
        /// <summary>
        /// Sixteen single-bit flags fill bits 0 to 15 of a 32-bit word; no flag here uses the upper
        /// 16 bits.
        /// </summary>
        public const UInt32 FLAG_U1_OF = (0x00000001U);
        public const UInt32 FLAG_U2_OF = (0x00000002U);
        public const UInt32 FLAG_U3_OF = (0x00000004U);
        public const UInt32 FLAG_I1_OF = (0x00000008U);
        public const UInt32 FLAG_I2_OF = (0x00000010U);
        public const UInt32 FLAG_I3_OF = (0x00000020U);
        public const UInt32 FLAG_U1_DIP = (0x00000040U);
        public const UInt32 FLAG_U2_DIP = (0x00000080U);
        public const UInt32 FLAG_U3_DIP = (0x00000100U);
        public const UInt32 FLAG_U1_SWELL = (0x00000200U);
        public const UInt32 FLAG_U2_SWELL = (0x00000400U);
        public const UInt32 FLAG_U3_SWELL = (0x00000800U);
        public const UInt32 FLAG_UN_OF = (0x00001000U);
        public const UInt32 FLAG_IN_OF = (0x00002000U);
        public const UInt32 FLAG_FREQ_DEV = (0x00004000U);
        public const UInt32 FLAG_FREQ_FAIL = (0x00008000U);
        #endregion

        #region CONTROL flags
        /// <summary>
        /// Covers bits 0 to 3, which are also the lower four bits of CONTROL_CLAMPSELECT, so the
        /// two fields overlap in one word.
        /// </summary>
        public const ushort CONTROL_RANGEI = ((ushort)0x000F);	//for compatibility
        /// <summary>
        /// Combines the mA bit (0x0080) and the hA bit (0x0100). CONTROL_A is zero, meaning neither
        /// bit is set, so the step is found by comparing word &amp; CONTROL_STEPPRIM with the three
        /// values; 0x0180 matches none of them.
        /// </summary>
        public const ushort CONTROL_STEPPRIM = ((ushort)0x0180);      //bit 07, 08
        public const ushort CONTROL_mA = ((ushort)0x0080);		//bit 07
        public const ushort CONTROL_A = ((ushort)0x0000);
        public const ushort CONTROL_hA = ((ushort)0x0100);		//bit 08
        /// <summary>
        /// Only 0x0000 and 0x0020 are named, so a masked value of 0x0040 or 0x0060 matches neither
        /// secondary constant.
        /// </summary>
        public const ushort CONTROL_SECONDARY = ((ushort)0x0060);	//bit 05, 06
        public const ushort CONTROL_SEC_1A = ((ushort)0x0000);
        public const ushort CONTROL_SEC_5A = ((ushort)0x0020);
        /// <summary>
        /// Bits 0 to 4 hold values 0 to 31, enough for the clamp codes 0 to 25 below; these bits do
        /// not touch CONTROL_SECONDARY.
        /// </summary>
        public const ushort CONTROL_CLAMPSELECT = ((ushort)0x001F);
        /// <summary>
        /// CONTROL_CLAMPTYPE1 is zero and CONTROL_CLAMPTYPE2 equals the mask, so word &amp;
        /// CONTROL_CLAMPTYPE is always one or the other.
        /// </summary>
        public const ushort CONTROL_CLAMPTYPE = ((ushort)0x0200);     //Clamp type selection (bit 09)
        public const ushort CONTROL_CLAMPTYPE1 = ((ushort)0x0000);
        public const ushort CONTROL_CLAMPTYPE2 = ((ushort)0x0200);
        public const ushort CONTROL_CLAMPFLEX = ((ushort)0x0400);     //Flex clamp option (bit 10)
        public const ushort CONTROL_FIX100PERC = ((ushort)0x0800);    //Current measure mode fixed to "100%"	(bit 11)
        /// <summary>
        /// Uses the top four bits; shifting the masked value right by 12 gives a number from 0 to
        /// 15.
        /// </summary>
        public const ushort CONTROL_WIRES_NO = ((ushort)0xF000);
        #endregion
        #region CLAMP enumeration
        /// <summary>
        /// The clamp codes run from 0 to 25 without gaps, and each fits in the five bits of
        /// CONTROL_CLAMPSELECT.
        /// </summary>
        public const ushort CLAMP_NONE = (0);        // no clamp
        public const ushort CLAMP_FLEX = (1);        // flexible clamp
        public const ushort CLAMP_CUSTOM = (2);

        public const ushort CLAMP_A1033 = (3);       // type 1 clamp
        public const ushort CLAMP_A1069 = (4);       // type 1 clamp
        public const ushort CLAMP_A1122 = (5);       // type 1 clamp
        public const ushort CLAMP_A1037 = (6);       // type 1 clamp

        public const ushort CLAMP_A1120_3000 = (7);   // type 2 clamp 3000A
        public const ushort CLAMP_A1120_300 = (8);    // type 2 clamp 300A
        public const ushort CLAMP_A1120_30 = (9);    // type 2 clamp 30A
        public const ushort CLAMP_A1099_3000 = (10);   // type 2 clamp 3000A
        public const ushort CLAMP_A1099_300 = (11);    // type 2 clamp 300A
        public const ushort CLAMP_A1099_30 = (12);   // type 2 clamp 30A
        public const ushort CLAMP_A1179_2000 = (13);   // type 2 clamp 2000A
        public const ushort CLAMP_A1179_200 = (14);    // type 2 clamp 200A
        public const ushort CLAMP_A1179_20 = (15);   // type 2 clamp 20A

        public const ushort CLAMP_A1257_3000 = (16);    //3000A,  400Hz	
        public const ushort CLAMP_A1257_300 = (17);     //300A,  400Hz		
        public const ushort CLAMP_A1257_30 = (18);      //30A,  400Hz

        public const ushort CLAMP_A1287_3000 = (19);    //3000A,  1kHz	
        public const ushort CLAMP_A1287_300 = (20);     //300A,   1kHz		
        public const ushort CLAMP_A1287_30 = (21);      //30A,    1kHz	

        public const ushort CLAMP_P50_1000 = (22);      //1000A
        public const ushort CLAMP_P50_300 = (23);       //300A
        public const ushort CLAMP_P50_30 = (24);        //30A
        public const ushort CLAMP_P50_5 = (25);        //5A
        #endregion


        #region Flash
        public const int FlashSize = 8650752;
        #endregion

        #region Table 4.9.2-1
        public const ushort WfTriggerManual = 0;
        public const ushort WfTriggerEvents = 1;
        public const ushort WfTriggerAlarms = 2;
        #endregion

        #region Lookup Tables

        /// <summary>
        /// Static fields initialize in text order, so this instance exists before the arrays below
        /// are filled. That order does no harm, because the getters read the arrays only when
        /// called, never during construction.
        /// </summary>
        private static IQuantityLookupTables _lookupTables = new PQ100LookupTables();

        /// <summary>
        /// Exposes the three protected arrays through IQuantityLookupTables, which it can read
        /// because it is nested. Each getter returns the array object itself rather than a copy, so
        /// any element change shows up for every caller.
        /// </summary>
        public class PQ100LookupTables : IQuantityLookupTables
        {
            public QuantityType[] Totals
            {
                get { return TotalsQuantityLookupTable; }
            }

            public QuantityType[] PhaseQuantity
            {
                get { return PhaseQuantityLookupTable; }
            }

            public PhaseType[] PhaseType
            {
                get { return PhaseTypeLookupTable; }
            }
        }

        /// <summary>
        /// Entries 9 to 15 hold default(QuantityType), the enum's zero value. Entries 16 to 31
        /// repeat the same quantities as PhaseQuantityLookupTable.
        /// </summary>
        protected readonly static QuantityType[] TotalsQuantityLookupTable = new QuantityType[]
        {
            QuantityType.Urms12,        //0
            QuantityType.Frequency,          //1
            QuantityType.ULL12,         //2
            QuantityType.Irms12,        //3
            QuantityType.Pactive,       //4
            QuantityType.Preactive,     //5
            QuantityType.Papparent,     //6
            QuantityType.DisplacementFactor,          //7
            QuantityType.PIactive1,     //8
            default(QuantityType),      //9
            default(QuantityType),      //10
            default(QuantityType),      //11
            default(QuantityType),      //12
            default(QuantityType),      //13
            default(QuantityType),      //14
            default(QuantityType),      //15
            QuantityType.Harm,          //16
            QuantityType.Thd,           //17
            QuantityType.Fundamental,   //18
            QuantityType.DF,            //19
            QuantityType.TIF,           //20
            QuantityType.IFC,           //21
            QuantityType.NTIF,          //22
            QuantityType.CTIF,          //23
            QuantityType.THC,           //24
            QuantityType.HHF,           //25
            QuantityType.PHVF,          //26
            QuantityType.U12,           //27
            QuantityType.U12Dev,        //28
            QuantityType.U12Dev_PLAB,   //29
            QuantityType.FlickerPST,           //30
            QuantityType.Tag,           //31
        };
        /// <summary>
        /// Pairs with PhaseTypeLookupTable entry for entry: positions 0 and 1 both give Urms1, with
        /// Phase1 and Phase2, and the pairs 3/4 (Iactive1) and 6/7 (Passive1) follow the same
        /// pattern. Positions 12 and 13 repeat PSTSUB_PLAB, but both with Phase1.
        /// </summary>
        protected readonly static QuantityType[] PhaseQuantityLookupTable = new QuantityType[]
        {
            QuantityType.Urms1,       //0
            QuantityType.Urms1,       //1
            QuantityType.Irms1,       //2
            QuantityType.Iactive1,    //3
            QuantityType.Iactive1,    //4
            QuantityType.LLurms,      //5
            QuantityType.Passive1,    //6
            QuantityType.Passive1,    //7
            QuantityType.CosPhi,       //8
            QuantityType.Dphi,        //9
            QuantityType.Tangens,        //10
            QuantityType.PowerFactor, //11
            QuantityType.PSTSUB_PLAB, //12
            QuantityType.PSTSUB_PLAB, //13
            QuantityType.UDev_PLAB,   //14
            QuantityType.I12Dev_PLAB, //15
            QuantityType.Harm,        //16
            QuantityType.Thd,         //17
            QuantityType.Fundamental, //18
            QuantityType.DF,          //19
            QuantityType.TIF,         //20
            QuantityType.IFC,         //21
            QuantityType.NTIF,        //22
            QuantityType.CTIF,        //23
            QuantityType.THC,         //24
            QuantityType.HHF,         //25
            QuantityType.PHVF,        //26
            QuantityType.U12,         //27
            QuantityType.U12Dev,      //28
            QuantityType.U12Dev_PLAB, //29
            QuantityType.FlickerPST,         //30
            QuantityType.Tag,         //31
        };
        /// <summary>
        /// Phase2 appears only at positions 1, 4 and 7; every other position is Phase1.
        /// </summary>
        protected readonly static PhaseType[] PhaseTypeLookupTable = new PhaseType[]
        {
            PhaseType.Phase1,            //0	
            PhaseType.Phase2,            //1	
            PhaseType.Phase1,            //2	
            PhaseType.Phase1,            //3	
            PhaseType.Phase2,            //4
            PhaseType.Phase1,            //5
            PhaseType.Phase1,            //6
            PhaseType.Phase2,            //7
            PhaseType.Phase1,            //8
            PhaseType.Phase1,            //9	
            PhaseType.Phase1,            //10
            PhaseType.Phase1,            //11
            PhaseType.Phase1,            //12	
            PhaseType.Phase1,            //13
            PhaseType.Phase1,            //14
            PhaseType.Phase1,            //15
            PhaseType.Phase1,            //16	
            PhaseType.Phase1,            //17
            PhaseType.Phase1,            //18	
            PhaseType.Phase1,            //19
            PhaseType.Phase1,            //20
            PhaseType.Phase1,            //21
            PhaseType.Phase1,            //22	
            PhaseType.Phase1,            //23	
            PhaseType.Phase1,            //24
            PhaseType.Phase1,            //25
            PhaseType.Phase1,            //26
            PhaseType.Phase1,            //27	
            PhaseType.Phase1,            //28
            PhaseType.Phase1,            //29
            PhaseType.Phase1,            //30
            PhaseType.Phase1,            //31
        };

        #endregion
    }
}
