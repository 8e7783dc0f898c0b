/*
 * Thrown by CookieHelper under ThrowAllExceptions when an expected section marker is absent; the
 * ushort constructor puts the cookie in the message as four hex digits, such as 0xDAD0.
 */
using System;

namespace Elsalix.PowerView.Instrument
{
    public class ParserCookieNotFoundException : ApplicationException
    {

        public ParserCookieNotFoundException() : base("Expected data not found (cookie)")
        {
        }

        public ParserCookieNotFoundException(ushort cookie) : base(string.Format("Expected data not found (cookie 0x{0:X4})", cookie))
        {
        }

        public ParserCookieNotFoundException(string message)
            : base(message)
        {
        }

        public ParserCookieNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
