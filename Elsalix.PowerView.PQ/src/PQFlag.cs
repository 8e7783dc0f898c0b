/*
 * Wraps an integer bit mask and tests it against named flag bits, while a shared null instance
 * answers false to every test.
 */
namespace Elsalix.PowerView.PQ
{
    /// <summary>
    /// The Power Quality flag.
    /// </summary>
    public class PQFlag : IPQFlag
    {
        /// <summary>
        /// Each member is a distinct single bit, from 1 up to 1 &lt;&lt; 20, so members can be
        /// OR-combined and tested together.
        /// </summary>
        [System.Flags]
        public enum FlagCode
        {
            FlagL31 = 0x00000001 << 0,
            FlagL23 = 0x00000001 << 1,
            FlagL12 = 0x00000001 << 2,
            FlagL3 = 0x00000001 << 3,
            FlagL2 = 0x00000001 << 4,
            FlagL1 = 0x00000001 << 5,
            FlagG = 0x00000001 << 6,
            FlagOUe = 0x00000001 << 7,
            FlagOUn = 0x00000001 << 8,
            FlagOU3 = 0x00000001 << 9,
            FlagOU2 = 0x00000001 << 10,
            FlagOU1 = 0x00000001 << 11,
            FlagOIn = 0x00000001 << 12,
            FlagOI3 = 0x00000001 << 13,
            FlagOI2 = 0x00000001 << 14,
            FlagOI1 = 0x00000001 << 15,
            FlagSyn = 0x00000001 << 16,
            FlagRangeIL = 0x00000001 << 17,
            FlagRangeIn = 0x00000001 << 18,
            FlagRubbish = 0x00000001 << 19,
            FlagInterrupt = 0x00000001 << 20,
        }

        private readonly int _inputFlag;

        public PQFlag(int inputFlag)
        {
            _inputFlag = inputFlag;
        }

        /// <summary>
        /// True only if every bit of partialFlag is set in the mask; for example, mask 0x21 with
        /// FlagL31|FlagL1 (0x21) gives true, but FlagL31|FlagL23 (0x03) gives false. A flag value
        /// of 0 always gives true here.
        /// </summary>
        public virtual bool CheckFlag(FlagCode partialFlag)
        {
            return ((_inputFlag & (int)partialFlag) == (int)partialFlag);
        }

        /// <summary>
        /// Unlike new PQFlag(0), this instance returns false even when checking a zero flag.
        /// </summary>
        public static readonly PQFlag Null = new NullPQFlag();
        private class NullPQFlag : PQFlag
        {
            public NullPQFlag() : base(0)
            { }

            public override bool CheckFlag(FlagCode partialFlag)
            {
                return false;
            }
        }
    }
}
