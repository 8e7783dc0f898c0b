/*
 * Protocol constants for the PQ92 instrument: bit masks and field values for the clamp control
 * word, hardware types, the two compound select words, record type words, voltage events, record
 * stop reasons and status bits. Each mask picks a bit field from a raw word, and the value
 * constants after it are the values that field can take. Three 32-row tables map a function number
 * to quantity and phase. A single IQuantityLookupTables instance hands these tables out through
 * QuantityLookupTables.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// Communication protocol constants
    /// </summary>
    internal class PQ92Constants
    {
        /// <summary>
        /// Created once when the class initializes. Its getters return the private arrays
        /// themselves, so every caller shares the same three arrays and sees any write made to one
        /// of them.
        /// </summary>
        private static IQuantityLookupTables _lookupTables = new PQ92LookupTables();

        /// <summary>Returns the arrays used for quantity and phase extraction from the raw data</summary>
        public static IQuantityLookupTables QuantityLookupTables
        {
            get { return _lookupTables; }
        }

        #region Clamp control bit masks

        public const ushort CLAMP_NO = 17;              // No clamp
        public const ushort CONTROL_RANGEI = 15;        // Range (30A, 300A, 3000A)
        /// <summary>
        /// Bits 7 and 8 (384). After masking, the field equals CONTROL_mA (128), CONTROL_A (0) or
        /// CONTROL_hA (256).
        /// </summary>
        public const ushort CONTROL_STEPPRIM = (128 | 256);     // Primary multiple   (bits 7 and 8)
        public const ushort CONTROL_mA = 128;           // mA primary
        public const ushort CONTROL_A = 0;              // A primary
        public const ushort CONTROL_hA = 256;           // hA primary

        /// <summary>
        /// Bits 5 and 6 (96). After masking, 0 is CONTROL_SEC_1A and 32 is CONTROL_SEC_5A; bit 6
        /// alone (64) has no named value.
        /// </summary>
        public const ushort CONTROL_SECONDARY = (32+64);        // Secondary rating   (bits 5 and 6)
        public const ushort CONTROL_SEC_1A = 0;         // 1 A secondary
        public const ushort CONTROL_SEC_5A = 32;        // 5 A secondary

        /// <summary>
        /// Five bits give field values 0..31, which is room for every clamp identifier below, from
        /// CLAMP_A1033 (0) to CLAMP_P50_5 (22).
        /// </summary>
        public const ushort CONTROL_CLAMPSELECT = 31;           // Clamp bits on/off  (bits 0..4)

        /// <summary>
        /// A single-bit field: after masking, 0 is CONTROL_CLAMPTYPE1 and 512 is
        /// CONTROL_CLAMPTYPE2.
        /// </summary>
        public const ushort CONTROL_CLAMPTYPE = 512;            // bit 9
        public const ushort CONTROL_CLAMPTYPE1 = 0;             // bit 9 
        public const ushort CONTROL_CLAMPTYPE2 = 512;           // bit 9

        public const ushort CONTROL_CLAMPFLEX = 1024;   // FlexiClamp bit
        public const ushort CONTROL_FIX100PERC = 2048;          // Fix the variable to 100%
        /// <summary>
        /// The top four bits, 12..15, enough for sixteen distinct counts.
        /// </summary>
        public const ushort CONTROL_WIRES_NO = 0xF000;          // Wires count

        public const ushort CLAMP_A1033 = 0;            // Current clamp identifiers
        public const ushort CLAMP_A1069 = 1;
        public const ushort CLAMP_A1122 = 2;
        public const ushort CLAMP_A1037 = 3;
        /// <summary>
        /// A clamp with several ranges gets one identifier per range: A1120 uses 4, 5 and 6 for
        /// 3000 A, 300 A and 30 A.
        /// </summary>
        public const ushort CLAMP_A1120_3000 = 4;       // ranges of 3000A
        public const ushort CLAMP_A1120_300 = 5;        // ranges of 300A
        public const ushort CLAMP_A1120_30 = 6;         // ranges of 30A
        public const ushort CLAMP_A1099_3000 = 7;
        public const ushort CLAMP_A1099_300 = 8;
        public const ushort CLAMP_A1099_30 = 9;
        public const ushort CLAMP_A1179_2000 = 10;      // ranges of 2000A
        public const ushort CLAMP_A1179_200 = 11;       // ranges of 200A
        public const ushort CLAMP_A1179_20 = 12;        // ranges of 20A
        public const ushort CLAMP_A1257_3000 = 13;      // ranges of 3000A
        public const ushort CLAMP_A1257_300 = 14;       // ranges of 300A
        public const ushort CLAMP_A1257_30 = 15;        // ranges of 30A
        public const ushort CLAMP_A1287_3000 = 16;      // ranges of 3000A
        public const ushort CLAMP_A1287_300 = 17;       // ranges of 300A
        public const ushort CLAMP_A1287_30 = 18;        // ranges of 30A
        public const ushort CLAMP_P50_1000 = 19;        // ranges of 1000A
        public const ushort CLAMP_P50_300 = 20;         // ranges of 300A
        public const ushort CLAMP_P50_30 = 21;          // ranges of 30A
        public const ushort CLAMP_P50_5 = 22;           // ranges of 5A

        #endregion Clamp control bit masks

        #region Hardware Types

        /// <summary>
        /// Each family uses a base value and the next two numbers for revisions 1 and 2, for
        /// example 30, 31 and 32.
        /// </summary>
        public const ushort HW_OLDANALOG = 10;
        public const ushort HW_OLDANALOG_rev1 = 11;
        public const ushort HW_OLDANALOG_rev2 = 12;
        public const ushort HW_NEWANALOG = 30;
        public const ushort HW_NEWANALOG_rev1 = 31;
        public const ushort HW_NEWANALOG_rev2 = 32;
        public const ushort HW_FUTUREANALOG = 40;
        public const ushort HW_FUTUREANALOG_rev1 = 41;
        public const ushort HW_FUTUREANALOG_rev2 = 42;        
        #endregion Hardware Types

        #region CompoundSelect0 field bit masks

        /// <summary>
        /// Each flag is a separate bit from 0 to 10, so several can be set in one word.
        /// </summary>
        public const ushort CS_U_0 = 1;         // Voltage
        public const ushort CS_I_0 = 2;         // Current
        public const ushort CS_THDU_0 = 4;      // Voltage THD
        public const ushort CS_THDI_0 = 8;      // Current THD
        public const ushort CS_DPFI_POS_0 = 16; // Cos phi 1 (in IEC 61000)
        public const ushort CS_DPFC_POS_0 = 32; // Fund DPF (Fund PF)
        public const ushort CS_DPFI_NEG_0 = 64; // Negative cos phi 1 (in IEC 61000)
        public const ushort CS_DPFC_NEG_0 = 128;        // Negative fund DPF (Fund PF)
        public const ushort CS_ULINE_0 = 256;   // Line voltage
        public const ushort CS_USYM_0 = 512;    // Symmetrical component of voltage 
        public const ushort CS_ISYM_0 = 1024;   // Symmetrical component of current
        /// <summary>
        /// 2047 = 2^11 − 1, which covers bits 0..10; ANDing with it clears every higher bit.
        /// </summary>
        public const ushort CS_SELMASK_0 = 2047;        // union of all above bits

        #endregion CompoundSelect0 field bit masks

        #region CompoundSelect1 field bit masks

        /// <summary>
        /// Bit numbering starts again at 0 in this word, so CS_S_POS_1 and CS_U_0 are both 1. A
        /// flag means something only together with the select word it came from.
        /// </summary>
        public const ushort CS_S_POS_1 = 1;     // Apparent power positive
        public const ushort CS_S_NEG_1 = 2;     // Apparent power negative
        public const ushort CS_P_POS_1 = 4;     // Active power positive
        public const ushort CS_P_NEG_1 = 8;     // Active power negative
        public const ushort CS_PFI_POS_1 = 16;  // IEC power factor positive
        public const ushort CS_PFC_POS_1 = 32;  // Circle power factor positive
        public const ushort CS_PFI_NEG_1 = 64;  // IEC power factor negative
        public const ushort CS_PFC_NEG_1 = 128; // Circle power factor negative
        public const ushort CS_QI_POS_1 = 256;  // IEC reactive power positive
        public const ushort CS_QC_POS_1 = 512;  // Circle reactive power positive
        public const ushort CS_QI_NEG_1 = 1024; // IEC reactive power negative
        public const ushort CS_QC_NEG_1 = 2048; // Circle reactive power negative
        public const ushort CS_SELMASK_1 = 4095;        // union of all above bits

        #endregion CompoundSelect1 field bit masks

        #region PQ92 compund select values

        /// <summary>
        /// These are channel numbers, not bit flags. Channels offset by 1 &lt;&lt; 7 (128), such as
        /// CHAN_NO_THDU = 129 and CHAN_ISYM = 136, differ from plain numbers only in bit 7: 129 and
        /// CHAN_NO_U = 1 share their low bits.
        /// </summary>
        public const ushort CHAN_NO_U = 1;
        public const ushort CHAN_NO_I = 2;
        public const ushort CHAN_NO_THDU = (1<<7)+1;
        public const ushort CHAN_NO_THDI = (1<<7)+2;
        public const ushort CHAN_NO_DPFI_POS = (1<<7)+3;
        public const ushort CHAN_NO_DPFC_POS = (1<<7)+4;
        public const ushort CHAN_NO_DPFI_NEG = (1<<7)+5;
        public const ushort CHAN_NO_DPFC_NEG = (1<<7)+6;
        /// <summary>
        /// The value 9 matches the line-voltage row of the phase tables, index 8, whose phase entry
        /// is Totals rather than A.
        /// </summary>
        public const ushort CHAN_NO_ULINE = 9;
        public const ushort CHAN_USYM = (1<<7)+7;
        public const ushort CHAN_ISYM = (1<<7)+8;

        /// <summary>
        /// Channels 17..28 follow the CompoundSelect1 bit order. For example, CS_P_POS_1 is bit 2
        /// and CHAN_NO_P_POS is 17 + 2 = 19; CS_QC_NEG_1 is bit 11 and gives 28.
        /// </summary>
        public const ushort CHAN_NO_S_POS = 17;
        public const ushort CHAN_NO_S_NEG = 18;
        public const ushort CHAN_NO_P_POS = 19;
        public const ushort CHAN_NO_P_NEG = 20;
        public const ushort CHAN_NO_PFI_POS = 21;
        public const ushort CHAN_NO_PFC_POS = 22;
        public const ushort CHAN_NO_PFI_NEG = 23;
        public const ushort CHAN_NO_PFC_NEG = 24;
        public const ushort CHAN_NO_QI_POS = 25;
        public const ushort CHAN_NO_QC_POS = 26;
        public const ushort CHAN_NO_QI_NEG = 27;
        public const ushort CHAN_NO_QC_NEG = 28;

        #endregion PQ92 compund select values

        #region Record opno masks - new!!!

        /// <summary>
        /// An opno word splits into fields: bits 0..1 complexity, 4..7 subtype, 8..11 main type and
        /// 12..15 flags. Bits 2..3 fall in no mask.
        /// </summary>
        public const ushort RECTYPE_MASK_CPX = 3;         // complexity bits
        public const ushort RECTYPE_MASK_SUB = 0xF0;      // subtype bits
        public const ushort RECTYPE_MASK_MAIN = 0xF00;    // main type bits
        public const ushort RECTYPE_MASK_FLAGS = 0xF000;  // flag bits

        /// <summary>
        /// Compare these with (word &amp; RECTYPE_MASK_SUB). They step by 16 because the subtype
        /// field starts at bit 4.
        /// </summary>
        public const ushort RECSUBTYPE_NONE = 0;
        public const ushort RECSUBTYPE_VCF = 16;
        public const ushort RECSUBTYPE_POW = 32;
        public const ushort RECSUBTYPE_HARM = 48;
        public const ushort RECSUBTYPE_INR_VECT = 64;
        public const ushort RECSUBTYPE_GEN_FLICK = 80;
        public const ushort RECSUBTYPE_PQ = 96;
        #endregion Record opno masks

        #region Totals QuantityType LUT

        // ordered in the same manner as the intermediate data table (table.functionNo)
        // but only for Totals!
        private static readonly QuantityType[] TotalsQuantityLookupTable = new QuantityType[]
        {
            QuantityType.QuantityPower,
            QuantityType.QuantityEnergyApparent,
            QuantityType.QuantityThdActivePower,
            QuantityType.QuantityThdReactivePower,
            QuantityType.QuantityPowerNonFunFictInterPos,
            QuantityType.QuantityPowerNonFunFictInterNeg,
            QuantityType.QuantityPowerDistortionFictInterPos,
            QuantityType.QuantityPowerDistortionFictInterNeg,
            QuantityType.QuantityPhaseVoltageRms,
            QuantityType.QuantityAuxInputEnergy,
            QuantityType.QuantityAuxInputEnergyReactive,
            QuantityType.Unknown,
            QuantityType.Unknown,
            QuantityType.Unknown,
            QuantityType.Unknown,
            QuantityType.Unknown,

            QuantityType.QuantityPowerRms,
            QuantityType.QuantityPowerActive,
            QuantityType.QuantityPowerReactive,
            QuantityType.QuantityPowerDistortion,
            QuantityType.QuantityPowerNonFundamental,
            QuantityType.QuantityEnergyPositive,
            QuantityType.QuantityEnergyReactiveFundamental,
            QuantityType.QuantityEnergyReactiveDistorted,
            QuantityType.QuantityPowerFactorCalculatedIEC,
            QuantityType.QuantityPowerFactorCalculatedIECPositive,
            QuantityType.QuantityPowerFactorCalculatedIECNegative,
            QuantityType.QuantityPowerFactorCalculatedCircle,
            QuantityType.Unknown,
            QuantityType.Unknown,
            QuantityType.Unknown,
            QuantityType.Unknown
        };

        #endregion Totals QuantityType LUT

        #region Phase QuantityType LUT

        // ordered in the same manner as the intermediate data table (table.functionNo)
        // but only for Phases!
        private static readonly QuantityType[] PhaseQuantityLookupTable = new QuantityType[]
        {
            QuantityType.QuantityPhaseVoltageRms, //CHAN_NO_U
            QuantityType.QuantityPhaseCurrentRms, //CHAN_NO_I
            QuantityType.QuantityThdActivePower,
            QuantityType.QuantityThdReactivePower,
            QuantityType.QuantityPowerNonFunFictInterPos,
            QuantityType.QuantityPowerNonFunFictInterNeg,
            QuantityType.QuantityPowerDistortionFictInterPos,
            QuantityType.QuantityPowerDistortionFictInterNeg,
            QuantityType.QuantityPhaseVoltageRms, //CHAN_NO_ULINE
            QuantityType.QuantityAuxInputEnergy,
            QuantityType.QuantityAuxInputEnergyReactive,
            QuantityType.Unknown,
            QuantityType.Unknown,
            QuantityType.Unknown,
            QuantityType.Unknown,
            QuantityType.Unknown,
            QuantityType.QuantityPowerRms,
            QuantityType.QuantityPowerActive,
            QuantityType.QuantityPowerReactive,
            QuantityType.QuantityPowerDistortion,
            QuantityType.QuantityPowerNonFundamental,
            QuantityType.QuantityEnergyPositive,
            QuantityType.QuantityEnergyReactiveFundamental,
            QuantityType.QuantityEnergyReactiveDistorted,
            QuantityType.QuantityPowerFactorCalculatedIEC,
            QuantityType.QuantityPowerFactorCalculatedIECPositive,
            QuantityType.QuantityPowerFactorCalculatedIECNegative,
            QuantityType.QuantityPowerFactorCalculatedCircle,
            QuantityType.Unknown,
            QuantityType.Unknown,
            QuantityType.Unknown,
            QuantityType.Unknown
        };

        #endregion Phase QuantityType LUT

        #region Phase Modes

        // ordered in the same manner as the intermediate data table (table.functionNo)
        // but only for Phases!
        private static readonly PhaseType[] PhaseTypeLookupTable = new PhaseType[]
        {
            PhaseType.A,//CHAN_NO_U
            PhaseType.A,//CHAN_NO_I
            PhaseType.A,
            PhaseType.A,
            PhaseType.A,
            PhaseType.A,
            PhaseType.A,
            PhaseType.A,
            PhaseType.Totals,//CHAN_NO_ULINE
            PhaseType.A,
            PhaseType.A,
            PhaseType.Undefined,
            PhaseType.Undefined,
            PhaseType.Undefined,
            PhaseType.Undefined,
            PhaseType.Undefined,
            PhaseType.A,
            PhaseType.A,
            PhaseType.A,
            PhaseType.A,
            PhaseType.A,
            PhaseType.A,
            PhaseType.A,
            PhaseType.A,
            PhaseType.A,
            PhaseType.A,
            PhaseType.A,
            PhaseType.A,
            PhaseType.Undefined,
            PhaseType.Undefined,
            PhaseType.Undefined,
            PhaseType.Undefined
        };

        /// <summary>
        /// Exposes the three private tables through IQuantityLookupTables. The class is private,
        /// and the only instance is the one held in _lookupTables.
        /// </summary>
        private class PQ92LookupTables: IQuantityLookupTables
        {
            /// <summary>
            /// 32 rows indexed by function number, with Unknown at rows 11..15 and 28..31. It
            /// differs from PhaseQuantity only at rows 0 and 1, which hold Power and EnergyApparent
            /// instead of phase voltage and current.
            /// </summary>
            public QuantityType[] Totals
            {
                get { return TotalsQuantityLookupTable; }
            }

            /// <summary>
            /// Also 32 rows. The entries marked CHAN_NO_U (1) and CHAN_NO_ULINE (9) sit at indexes
            /// 0 and 8, one below their channel numbers.
            /// </summary>
            public QuantityType[] PhaseQuantity
            {
                get { return PhaseQuantityLookupTable; }
            }

            /// <summary>
            /// Runs in step with PhaseQuantity: A for the measured rows, Totals for the
            /// line-voltage row 8, and Undefined at exactly the rows where PhaseQuantity holds
            /// Unknown.
            /// </summary>
            public PhaseType[] PhaseType
            {
                get { return PhaseTypeLookupTable; }
            }
        }
        #endregion Phase Modes

        /// <summary>
        /// 2 * 8 * 1024 = 16384, within the ushort limit of 65535. PQ92InstrumentProperties returns
        /// this value as BlockSize.
        /// </summary>
        public const ushort RAW_INPUT_BUFFER_MAX_SIZE = (2 * 8 * 1024);
        public const ushort RAW_COMMAND_BUFFER_MAX_SIZE = 8;

        /// <summary>
        /// 7 &lt;&lt; 13 = 0xE000, which covers bits 13..15. DIP, INTER and SWELL each own one of
        /// these bits, while VE_TYPE_GROUP (bit 12) lies outside the mask.
        /// </summary>
        public const ushort VE_TYPE_MASK = (7 << 13);

        public const ushort VE_TYPE_DIP = (1 << 13);
        public const ushort VE_TYPE_INTER = (2 << 13);
        public const ushort VE_TYPE_SWELL = (4 << 13);
        public const ushort VE_TYPE_GROUP = (1 << 12);

        /// <summary>
        /// Bit 7 (128) sits just above VE_INFO_MASK (0x7F, bits 0..6), the field that carries info
        /// codes from VE_INFO_FREE = 0 to VE_INFO_GPRS = 27.
        /// </summary>
        public const ushort VE_TYPE_INFO = (1 << 7);

        public const ushort VE_INFO_MASK = 0x7F;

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
        public const ushort VE_INFO_TOTVEGR = 26;
        public const ushort VE_INFO_GPRS = 27;

        /// <summary>
        /// 127 &lt;&lt; 8 = 0x7F00, which covers bits 8..14; RECTYPE_VEVENT at bit 15 lies outside
        /// it.
        /// </summary>
        public const ushort RECTYPE_MASK = (127 << 8);

        public const ushort RECTYPE_IP = (1 << 8);      // AND with RECTYPE_IP = 256 will give RECTYPE_IP
        public const ushort RECTYPE_WAVE = (1 << 9);    // AND with RECTYPE_WAVE = 512 will give RECTYPE_WAVE
        /// <summary>
        /// 768 carries both the IP and the WAVE bit, so a PQ word also passes the AND tests for
        /// RECTYPE_IP and RECTYPE_WAVE.
        /// </summary>
        public const ushort RECTYPE_PQ = (1 << 8) + (1 << 9);   // AND with RECTYPE_PQ = 768 will give RECTYPE_PQ
        /// <summary>
        /// 0x500 here and 0x700 for RECTYPE_GOST; both also contain the IP bit.
        /// </summary>
        public const ushort RECTYPE_GEN_IP =  (1 << 10) + (1 << 8); // Flicker according IEC 61000-4-15 with fundamental
        public const ushort RECTYPE_GOST = (1 << 10) + (1 << 9) + (1 << 8); // Flicker according GOST 13109-97
        public const ushort RECTYPE_TRANS = (1 << 12);
        public const ushort RECTYPE_VE_TAB = (1 << 13);
        public const ushort RECTYPE_AL_TAB = (1 << 14);
        public const ushort RECTYPE_VEVENT = (1 << 15);

        public const ushort RECTYPE_RTCSYNC = 1;

        /// <summary>
        /// Same bits as RECTYPE_MASK_CPX. The masked values are SMP 0, STD 1 and EXT 3, and the
        /// combined IP constants below work out to 256, 257 and 259.
        /// </summary>
        public const ushort REC_IP_EXT_MASK = 3;
        public const ushort RECTYPE_SMP = 0;
        public const ushort RECTYPE_STD = 1;
        public const ushort RECTYPE_EXT = 3;

        public const ushort RECTYPE_IP_SMP = RECTYPE_IP + RECTYPE_SMP;
        public const ushort RECTYPE_IP_STD = RECTYPE_IP + RECTYPE_STD;
        public const ushort RECTYPE_IP_EXT = RECTYPE_IP + RECTYPE_EXT;

        /// <summary>
        /// 0xF0, the same field as RECTYPE_MASK_SUB.
        /// </summary>
        public const ushort REC_IP_LOGINT_MASK = (1 << 4) + (1 << 5) + (1 << 6) + (1 << 7);    // 0000 0000 1111 0000
        /// <summary>
        /// The sum is 0x8111: complexity 1, subtype 16 (RECSUBTYPE_VCF), main 0x100 (RECTYPE_IP)
        /// and flag bit 15.
        /// </summary>
        public const ushort RECTYPE_LOG_VCF = (1 << 0) + (1 << 4) + (1 << 8) + (1 << 15);      // 1000 0001 0001 0001
        /// <summary>
        /// 0x8121 splits the same way: complexity 1, subtype 32 (RECSUBTYPE_POW), main 0x100 and
        /// flag 0x8000. RECTYPE_LOG_HARM (0x8133) differs in having complexity 3 and subtype 48
        /// (RECSUBTYPE_HARM).
        /// </summary>
        public const ushort RECTYPE_LOG_POW = 0x8121;
        public const ushort RECTYPE_LOG_HARM = 0x8133;
        /// <summary>
        /// 320 = 0x140: main 0x100 (RECTYPE_IP) plus subtype 64 (RECSUBTYPE_INR_VECT), with no
        /// complexity or flag bits.
        /// </summary>
        public const ushort RECTYPE_INRUSH = 320;

        /// <summary>
        /// 0x8353 splits into complexity 3, subtype 0x50 (80), main 0x300 (RECTYPE_PQ) and flag
        /// 0x8000.
        /// </summary>
        public const ushort RECTYPE_LOG_PQ = 0x8353;

        /// <summary>
        /// Equal to RECTYPE_MASK_SUB. Each WAVE value below is 512 plus a subtype step of 16, so
        /// RECTYPE_WAVE_HARM = 512 + 48 = 560.
        /// </summary>
        public const ushort RECTYPE_WAVE_MASK = 0xF0;
        public const ushort RECTYPE_WAVE_TRIG = (2<<8);
        public const ushort RECTYPE_WAVE_VCF  = (2<<8)+16;
        public const ushort RECTYPE_WAVE_POW  = (2<<8)+32;
        public const ushort RECTYPE_WAVE_HARM = (2<<8)+48;
        public const ushort RECTYPE_WAVE_VECT = (2<<8)+64;
        public const ushort RECTYPE_FREE      = 0x7FFF;

        /// <summary>
        /// A stop word combines status flags in bits 13..15 with reason bits 0..5; for example,
        /// COMPLETE | MANUAL = 0x8002.
        /// </summary>
        public const ushort RECSTOP_COMPLETE = 1<<15;
        public const ushort RECSTOP_RECOVERED = 1<<14;
        public const ushort RECSTOP_SCOPEBUF = 1<<13;
        public const ushort RECSTOP_UNKNOWN = 0;
        public const ushort RECSTOP_PROGRAM = 1;
        public const ushort RECSTOP_MANUAL = 2;
        public const ushort RECSTOP_MEMORY = 4;
        public const ushort RECSTOP_BATTERY = 8;
        public const ushort RECSTOP_MEMREC = 16;
        public const ushort RECSTOP_MEMERR = 32;

        public const ushort FIRM_DATA_LEN = 16;
        public const ushort SERIAL_NO_LEN = 10;
        public const ushort INST_NAME_LEN = 10;
        public const ushort USER_DATA_LEN = 20;
        public const ushort PROD_DATE_LEN = 6;

        public const ushort PMINUS_MASK = 0x0001;       // negative active power bit
        public const ushort QMINUS_MASK = 0x0002;       // negative reactive power bit
        public const ushort U_ACTIVE_MASK = 0x0004;     // button [U-h]: enabled if 1
        public const ushort I_ACTIVE_MASK = 0x0008;     // button [I-h]: enabled if 1
        /// <summary>
        /// 0x000C equals U_ACTIVE_MASK | I_ACTIVE_MASK, so this one mask covers both button bits.
        /// </summary>
        public const ushort UI_ACTIVE_MASK = 0x000C;    // never displayed bits!
        public const ushort POW_MASK = 0x0010;
        public const ushort FREQ_MASK = 0x0080;

        public const ulong WAVEFORM_SNAPSHOT_LENGTH_ms = 200;

        public const ushort MEASTYPE_W3 = 0;
        public const ushort MEASTYPE_W4 = 1;

        public const ushort LINE_FREQUENCY_60Hz = 0x8000;       // Line frequency 60Hz
    }
}
