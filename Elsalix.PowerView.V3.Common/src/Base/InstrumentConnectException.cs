/*
 * Exception type that carries only a message, handed straight to the base Exception.
 */
using System;

namespace Elsalix.PowerView.V3.Common.Base
{
    class InstrumentConnectException : Exception
    {
        public InstrumentConnectException(string msg)
            :
            base(msg)
        {
        }
    }
}
