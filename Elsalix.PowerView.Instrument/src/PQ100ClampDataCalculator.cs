using Elsalix.PowerView.Common.Fourier;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public class PQ100ClampDataCalculator : BaseClampDataCalculator
    {
        /// <summary>
        /// PQ100 clamp readings are not multiplied by ten for the milliampere range.
        /// </summary>
        protected override bool ShouldMultiply_mA_x10 => false;

        protected override ClampType GetClampType(ushort nativeCode)
        {
            // Only the low 5 bits pick the clamp, so codes 0x00 to 0x1F are possible. Codes 0x1A
            // to 0x1F map to Unknown, and code 0 means no clamp.
            switch ((nativeCode & 0x1F))
            {
                case 0x00: // Wrong or missing clamp
                    return ClampType.Undefined;

                case 0x01: // 10A AC/DC Clamp
                    return ClampType.ClampType_10A_AC_DC;
                case 0x02: // 10A/100A AC/DC Clamp X1000
                    return ClampType.ClampType_10A_AC_DC_X1000;
                case 0x03: // 10A/100A AC/DC Clamp X100
                    return ClampType.ClampType_100A_AC_DC_X100;
                case 0x04: // 10A/100A AC/DC Clamp X10
                    return ClampType.ClampType_100A_AC_DC_X10;
                case 0x05: // S200 AC/DC Clamp
                    return ClampType.ClampType_S200;
                case 0x06: // 1A AC/DC Clamp
                    return ClampType.ClampType_1A_AC_DC;

                // Three range codes map to one clamp type, so the range is not kept here.
                case 0x07: // 1A/10A/100A AC/DC Clamp X1000
                case 0x08: // 1A/10A/100A AC/DC Clamp X100
                case 0x09: // 1A/10A/100A AC/DC Clamp X10
                    return ClampType.ClampType_A1281_1_10_100_AC_DC_X1000;

                case 0x0A: // 20A AC Clamp 
                case 0x0B: // 20A AC/DC Clamp 
                case 0x0C: // 20A AC/DC Clamp 
                    return ClampType.ClampType_20A1128_81252_20_200A_AC_DC_X100;
                case 0x0D: // 10A/100A/1000A AC/DC Clamp
                case 0x0E: // 10A/100A/1000A AC/DC Clamp
                case 0x0F: // 10A/100A/1000A AC/DC Clamp 
                    return ClampType.ClampType_10A1083_81251_10_100_1000A_AC_DC;

                case 0x10: // MN92_1000A1045/10EE30mV_A AC Rogowski 
                case 0x11: // MN92_1000A1045/10EE30mV_A AC Rogowski 
                case 0x12: // MN92_1000A1045/10EE30mV_A AC Rogowski
                    return ClampType.ClampType_MN92_1000A_MA_N;

                case 0x13: // RK6_1000A AC Rogowski
                case 0x14: // RK6_1000A AC Rogowski other version
                case 0x15: // RK6_1000A AC Rogowski
                    return ClampType.ClampType_RK6_1000A;

                case 0x16: // IXF_3000A IXF_3000A AC Rogowski
                case 0x17: // IXF_3000A IXF_3000A AC Rogowski
                case 0x18: // IXF_3000A IXF_3000A AC Rogowski
                case 0x19: // IXOS_3000A AC Rogowski
                    return ClampType.ClampType_IXF_3000A;
                default:
                    return ClampType.Unknown;
            }
        }

        /// <summary>
        /// Uses the same low 5 bits as GetClampType. Codes 5, 6 and 0x19 give a secondary of 5, and
        /// every other code, including unknown ones, gives 1.
        /// </summary>
        protected override double GetSecondary(PQClampData clampData)
        {
            ulong code = (clampData.NativeConstants.ClampCode & 0x1F);
            if (code == 0x05 || code == 0x06 || code == 0x19)
            {
                return 5;
            }
            else
            {
                return 1;
            }
        }
    }
}
