using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.V3.Common.Commands
{
    /// <summary>
    /// Class utilizes the answer from the instrument when asking for opened files
    /// </summary>
    internal class InstrumentResponseDecoder
    {
        public const int MaxOpenFiles = 5;
        public const int RequestSDReset = 1;
        public const int DisableSDReset = 0;

        /// <summary>
        /// This method will break down the instrument code and return the open file
        /// numbers, which are always from 0 to 4. If the SD card is in reset, the code itself is returned first.
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        [Obsolete]
        public static IEnumerable<int> GetActiveFileNumberHandler(int code)
        {
            if (!CheckSDNotInReset(code))
            {
                yield return code;
            }

            // Checks bits 0 to 4, one per file; for example code 0b10101 yields 0, 2 and 4.
            for (var i = 0; i < MaxOpenFiles; i++)
            {
                if ((code & RequestSDReset) == 1)
                {
                    yield return i;
                }
                code >>= 1;
            }
        }

        private static bool CheckSDNotInReset(int code)
        {
            if ((code & 0xFFFF) == 0xFFFF)
            {
                return false;
            }
            return true;
        }
    }
}
