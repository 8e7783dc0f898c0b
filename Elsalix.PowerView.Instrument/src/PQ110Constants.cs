/*
 * Holds the PQ110 flag masks for 16-bit words, several of which PQ110RecEntry reads from the
 * record entry's channel-group word. The `new` modifier hides the PQ100 members of the same names,
 * so only code that names PQ110Constants sees these values.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal class PQ110Constants : PQ100Constants
    {
        public new static readonly UInt16 REC_START_MAN_AUTO = 0x0001;
        public new static readonly UInt16 REC_CIRC_FLASH = 0x0002;
        public new static readonly UInt16 REC_FLASH_RECYCLED = 0x0004;
        public new static readonly UInt16 REC_INC_VCF = 0x0010;
        public new static readonly UInt16 REC_INC_PWR_ENG = 0x0020;
        public new static readonly UInt16 REC_INC_FLICK = 0x0040;
        public new static readonly UInt16 REC_INC_SYM = 0x0080;
        public new static readonly UInt16 REC_INC_HARM = 0x0100;
        public new static readonly UInt16 REC_INC_IHARM = 0x0200;
        public new static readonly UInt16 REC_INC_SIG = 0x0400;
        public new static readonly UInt16 REC_INC_VEVENT = 0x0800;
        public new static readonly UInt16 REC_INC_ALARM = 0x1000;
        public new static readonly UInt16 REC_INC_VIHARM = 0x2000;

        // External GPS                 
        public new static readonly UInt16 GPS_SYNCHRONIZED = 0x8000;

        /// <summary>
        /// The static field is created once per type and holds a PQ100LookupTables instance, which
        /// PQ110RecSpec obtains through the hiding property below.
        /// </summary>
        private static IQuantityLookupTables _lookupTables = new PQ100LookupTables();
        public new static IQuantityLookupTables QuantityLookupTables { get { return _lookupTables; } }
    }
}
