/*
 * Converts between the VoltScanner's raw byte and bit formats and the program's types: dates and
 * times, the basic settings word, event type codes, 24-bit numbers and a byte checksum. The
 * methods hold no state, and only the two checksum overloads call each other. Encoding and
 * decoding are not fully symmetric: date encoding drops milliseconds, and settings encode to a
 * byte but decode from a ushort.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public class VoltScannerNativeMethods
    {
        #region Public Methods

        public DateTime DecodeDateTime(int yearHi, int yearLo, int month, int day, int hh, int mm, int ss, int fff)
        {
            // The year arrives split into hundreds and remainder, so hi 12 and lo 34 give 1234.
            // Out-of-range parts make the DateTime constructor throw ArgumentOutOfRangeException.
            return new DateTime(yearHi * 100 + yearLo, month, day, hh, mm, ss, fff, DateTimeKind.Local);
        }

        public byte[] EncodeDateTime(DateTime time)
        {
            // Seven bytes in this order: year hundreds, year remainder, month, day, hour, minute,
            // second. Milliseconds are not encoded.
            byte[] lCodedDateTime = new byte[7];

            // store date and time into array
            lCodedDateTime[0] = (byte)(time.Year / 100); //year
            lCodedDateTime[1] = (byte)(time.Year % 100); //year
            lCodedDateTime[2] = (byte)time.Month; //month					
            lCodedDateTime[3] = (byte)time.Day; //day
            lCodedDateTime[4] = (byte)time.Hour; //hour
            lCodedDateTime[5] = (byte)time.Minute;  //minute				
            lCodedDateTime[6] = (byte)time.Second; //Second

            return lCodedDateTime;
        }

        public VSBasicSettings DecodeBasicSettings(ushort value)
        {
            // Each of the low four bits picks one of two options, and higher bits are ignored. For
            // example, 0x0005 gives Periodics, Freq50, Volt120 and Linear.
            var lMode = (value & 0x0001) > 0 ? VSMode.Periodics : VSMode.Events;
            var lFreq = (value & 0x0002) > 0 ? VSFrequency.Freq60 : VSFrequency.Freq50;
            var lVoltage = (value & 0x0004) > 0 ? VSVoltage.Volt120 : VSVoltage.Volt230;
            var lMemory = (value & 0x0008) > 0 ? VSMemory.Circular : VSMemory.Linear;

            return new VSBasicSettings()
            {
                Mode = lMode,
                Frequency = lFreq,
                Voltage = lVoltage,
                Memory = lMemory
            };
        }

        public byte EncodeBasicSettings(VSBasicSettings settings)
        {
            // Sets the same bits that DecodeBasicSettings reads, so the result is at most 0x0F and
            // the cast to byte loses nothing.
            ushort value = 0;
            if (settings.Mode == VSMode.Periodics)
            {
                value += 0x0001;
            }
            if (settings.Frequency == VSFrequency.Freq60)
            {
                value += 0x0002;
            }
            if (settings.Voltage == VSVoltage.Volt120)
            {
                value += 0x0004;
            }
            if (settings.Memory == VSMemory.Circular)
            {
                value += 0x0008;
            }
            return (byte)value;
        }

        public VSEventInfo DecodeEventType(ushort evType)
        {
            // These two codes are checked first; under the bit rules below, 9 would fall in group
            // 2 and 44 in group 3. They keep the raw value as NativeCode, while every other case
            // uses a fixed index from 0 to 8.
            if (evType == 9 /*0x0009*/ || evType == 44 /*0x002C*/)
            {
                return new VSEventInfo(evType, PQ.EventType.Interruption, 1 /*phase1*/, 265, 500);
            }

            // Bits 2 and 3 choose the group. For example, 0x0044 falls in group 1 with bit 0
            // clear, giving Swell with code 4.
            int lEvType = (evType & 0x000C) >> 2;
            switch (lEvType)
            {
                case 0:
                    // Bits 6 and 7 select lower or higher and phase 1 or 0. For example, 0x0080
                    // gives 2, a lower event on phase 0.
                    int lTransType = (evType & 0x00C0) >> 6;
                    switch (lTransType)
                    {
                        case 0:
                            return new VSEventInfo(0, PQ.EventType.LowerTransMagnetizingCurrent, 1 /*phase1*/, 2597, 2599);
                        case 1:
                            return new VSEventInfo(1, PQ.EventType.HigherTransMagnetizingCurrent, 1 /*phase1*/, 2597, 2599);
                        case 2:
                            return new VSEventInfo(2, PQ.EventType.LowerTransMagnetizingCurrent, 0 /*phase0*/, 2597, 2599);
                        case 3:
                            return new VSEventInfo(3, PQ.EventType.HigherTransMagnetizingCurrent, 0 /*phase0*/, 2597, 2599);
                    }
                    break;
                case 1:
                    int lTransHVType = evType & 0x0001;
                    switch (lTransHVType)
                    {
                        case 0:
                            return new VSEventInfo(4, PQ.EventType.Swell, 1/*phase1*/, 265, 32768);
                        case 1:
                            return new VSEventInfo(5, PQ.EventType.Transient, 1 /*phase1*/, 265, 500);
                    }
                    break;
                case 2:
                    // Group 2 ignores every other bit.
                    return new VSEventInfo(6, PQ.EventType.Transient, 0 /*phase0*/, 155, 500);

                case 3:
                    // Bit 1 chooses between the two phase 0 outcomes of this group.
                    int lNhDuType = (evType & 0x0002) >> 1;
                    switch (lNhDuType)
                    {
                        case 0:
                            return new VSEventInfo(7, PQ.EventType.RapidVoltageChange, 0 /*phase0*/, 64, 100);
                        case 1:
                            return new VSEventInfo(8, PQ.EventType.Flicker, 0 /*phase0*/, 64, 100);
                    }
                    break;
            }
            return null;
        }

        public int BytesToDec(byte b1, byte b2, byte b3)
        {
            // Reads a big-endian 24-bit value with b1 most significant, so 0x01, 0x02, 0x03 give
            // 66051. The maximum of 16777215 fits in an int.
            return b1 * 65536 + b2 * 256 + b3;
        }

        public byte GetChecksum(byte[] data)
        {
            // Sums the whole array; a null array throws NullReferenceException when Length is
            // read.
            return GetChecksum(data, data.Length);
        }

        public byte GetChecksum(byte[] data, int length)
        {
            byte checksum = 0;
            for (int i = 0; i < length; i++)
            {
                // Each byte is added modulo 256 in an unchecked context, so 200 then 100 leaves
                // 44. A length of 0 gives 0, and a length past the end of the array throws
                // IndexOutOfRangeException.
                checksum += data[i];
            }
            return checksum;
        }

        #endregion
    }
}
