/*
 * Converts a clamp code word, a CT value, a hardware version and a current range into PQClampData.
 * GetSingleClampData reads bit fields of the code to build native scaling constants: secondary,
 * clamp equivalent, outK, outrangeI and intK. It does this in one of two branches, custom Rogowski
 * or normal clamp, and then applies a shared range correction. The constants go into
 * NativeClampConstants, and GetClampDataFromNativeClamp derives the type, base primary, secondary
 * and ratio from that object. ShouldMultiply_mA_x10 and the protected virtual helpers let
 * subclasses change single scaling steps.
 */
using System;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public class BaseClampDataCalculator : IClampDataCalculator
    {
        public virtual PQClampData GetSingleClampData(ushort Iclamp, ushort ct, ushort hw_version, double currentRange)
        {
            PQ92Native.CURRENT_SCALE bds = new PQ92Native.CURRENT_SCALE();

            // The untouched code is kept for the debug log and as the ClampCode that every later
            // helper decodes.
            ushort codeMirror = Iclamp;

            if ((Iclamp & 0x200) == 0x200)  // custom Rogowski
            {
                uint coef = 100;

                // Bits 0x60 pick the secondary; only 0x20 gives 5, and every other pattern gives
                // 1, both with a clamp equivalent of 5.
                switch ((Iclamp & 0x60))
                {
                    case 0x00:
                        bds.secondary = 1;
                        bds.clampequivalent = 5;
                        break;
                    case 0x20:
                        bds.secondary = 5;
                        bds.clampequivalent = 5;
                        break;
                    default:
                        bds.secondary = 1;
                        bds.clampequivalent = 5;
                        break;
                }

                // outK is ct divided by the secondary, for example ct 100 with secondary 5 gives
                // 20, and then outrangeI = 20 × 5 = 100.
                bds.outK = ct;
                bds.outK /= bds.secondary;

                bds.outrangeI = (uint)bds.outK * bds.clampequivalent;


                if ((Iclamp & 0x80) > 0)  // extended range Rogowski
                    coef = 1;

                // intK is outrangeI scaled by a factor that depends on hardware, then by coef,
                // then divided by 10. For example, outrangeI 100 on other hardware with 0x80 clear
                // gives 100 × 10 × 100 / 10 = 10000.
                bds.intK = bds.outrangeI;
                if (hw_version == 10) //IVA 6000
                {
                    if ((Iclamp & 0x1f) == 0x03)
                        bds.intK *= 12;  
                    else 
                        bds.intK *= 15;
                }
                else
                    bds.intK *= 10;

                bds.intK *= coef;
                bds.intK /= 10;


                // The cast truncates currentRange / 10: a range of 100 multiplies outrangeI by 10,
                // 15 by 1, and anything below 10 by 0.
                bds.outrangeI *= (uint)(currentRange / 10);

            }
            else //Normal clamp
            {

                // The top nibble of the code (0–15) is the primary multiplier;
                // GetClampDataFromNativeClamp reads the same bits as PrimaryMultiplier.
                bds.outK = (ushort)((Iclamp >> 12) & 0x0F);

                // Example: code 0x2004 with ct 5 gives outK 2 and outrangeI 10000; the divide by
                // 1000 below undoes the ×1000 when bit 0x100 or 0x80 is set.
                bds.outrangeI = (uint)ct * bds.outK;

                bds.outrangeI *= 1000;
                if ((((Iclamp & 0x100) > 0) || ((Iclamp & 0x0080) > 0)))
                    bds.outrangeI /= 1000;


                bds.intK = bds.outrangeI;
                // With bit 0x80 set and the hook true, intK gets ×10 and outrangeI /10; if the
                // hook returns false, the mA code falls through to the plain ×100.
                if (((Iclamp & 0x80) > 0) && ShouldMultiply_mA_x10)         //mA
                {
                    bds.intK *= 10;
                    bds.outrangeI /= 10;
                }
                else
                    bds.intK *= 100;
            }

            // Shared range correction: a large output range multiplies intK by 1000 for
            // non-Rogowski codes, for example 10000 from the code 0x2004 case. A small range
            // divides it by 1000 only when 0x80 is set and 0x100 is clear.
            if (bds.outrangeI > 9999)
            {
                if ((Iclamp & 0x200) != 0x200) //not Rogowski
                    bds.intK *= 1000;
            }
            else
            {
                if ((Iclamp & 0x180) == 0x80)
                    bds.intK /= 1000;
            }

            if (Log.DebuggingEnabled)
            {
                Log.WriteLine(this, String.Format("CURRCLAMPSET Native (code = {0:X4}) - {1}", codeMirror, bds.ToString()));
            }

            NativeClampConstants nativeClamp = new NativeClampConstants();
            nativeClamp.ClampCode = codeMirror;
            nativeClamp.IntK = bds.intK;
            nativeClamp.OutK = bds.outK;
            nativeClamp.OutRangeI = bds.outrangeI;
            nativeClamp.Secondary = bds.secondary;
            nativeClamp.ClampEquivalent = bds.clampequivalent;

            return GetClampDataFromNativeClamp(nativeClamp, ct, currentRange);
        }

        /// <summary>
        /// Subclasses return false to skip the mA-specific ×10 / ÷10 scaling in the normal-clamp
        /// branch.
        /// </summary>
        protected virtual bool ShouldMultiply_mA_x10
        {
            get
            {
                return true;
            }
        }

        protected virtual PQClampData GetClampDataFromNativeClamp(NativeClampConstants nativeClamp, ushort ct, double currentRange)
        {
            ushort nativeCode = (ushort)nativeClamp.ClampCode;
            PQClampData clampData = new PQClampData();

            clampData.NativeConstants = nativeClamp;
            clampData.PrimaryMultiplier = ((nativeCode & 0xF000) >> 12);
            clampData.ClampType = GetClampType(nativeCode);
            clampData.BasePrimary = GetBasePrimary(clampData, ct);
            clampData.Secondary = GetSecondary(clampData);
            // intK is read on a scale of 100000, so an intK of 10000 gives a ClampRatio of 0.1.
            clampData.ClampRatio = clampData.NativeConstants.IntK / (double)100000;
            clampData.SensitivityRangeInPercent = currentRange;

            if (Log.DebuggingEnabled)
                Log.WriteLine(this, string.Format("Parsed ClampData (code = {0:X4}) - {1}", nativeCode, clampData.ToString()));

            return clampData;
        }

        protected virtual ClampType GetClampType(ushort nativeCode)
        {
            // Bit 0x400 is tested first and wins over the low five bits; low-bit values from 23 to
            // 31 give Unknown.
            if ((nativeCode & 0x400) > 0)
                return ClampType.Rogowski;

            switch ((nativeCode & 0x1F))
            {
                case 0: return ClampType.ClassicMiniSafetyClamp;
                case 1: return ClampType.MiniSafetyClamp;
                case 2: return ClampType.SafetyClamp;
                case 3: return ClampType.ClassicSafetyClamp;
                case 4:
                case 5:
                case 6: return ClampType.StandardClamp;
                case 7:
                case 8:
                case 9: return ClampType.MiniFlexi;
                case 10:
                case 11:
                case 12: return ClampType.MaxiFlexi;
                case 13:
                case 14:
                case 15: return ClampType.MidiFlexi;
                case 16:
                case 17:
                case 18: return ClampType.MiniClampF2;
                case 19:
                case 20:
                case 21:
                case 22: return ClampType.TRMS;
                default: return ClampType.Unknown;
            }
        }

        protected virtual double GetSecondary(PQClampData clampData)
        {
            // Only the code is read here; the secondary computed for Rogowski clamps in
            // NativeConstants.Secondary is not used.
            ulong clampCode = (clampData.NativeConstants.ClampCode & 0x1F);
            //clamps with 5A input, otherwise it's 1A
            if ((clampCode == 2) || (clampCode == 3) || (clampCode == 22))
                return 5;

            return 1;
        }

        protected virtual double GetBasePrimary(PQClampData clampData, ushort ct)
        {
            // The mA test comes before the hA test, so a code with both 0x80 and 0x100 set is
            // treated as mA. For example, ct 5 on a normal clamp gives 0.005 for mA, 5 for hA and
            // 5000 otherwise.
            if (clampData.NativeConstants.ContainsFlags(0x200)) //Rogow
            {
                if (IsCONTROL_mA(clampData))	//mA
                    return ct / 100.0;

                return ct;  // A		                    
            }
            else //normal
            {
                if (IsCONTROL_mA(clampData))	//mA
                    return ct / 1000.0;

                if (IsCONTROL_hA(clampData))
                    return ct;

                return ct * 1000;               // A
            }
        }

        /// <summary>
        /// Both flag tests read the stored native code through ContainsFlags rather than any
        /// computed constant.
        /// </summary>
        protected bool IsCONTROL_mA(PQClampData clampData)
        {
            return clampData.NativeConstants.ContainsFlags(0x80);
        }

        protected bool IsCONTROL_hA(PQClampData clampData)
        {
            return clampData.NativeConstants.ContainsFlags(0x100);
        }
    }
}
