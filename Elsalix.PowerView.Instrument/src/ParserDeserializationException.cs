/*
 * Thrown by NativeData.GetRawObject when the buffer cannot be deserialized into the native struct
 * and the handling mode is anything other than ReturnResultOnly.
 */
using System;

namespace Elsalix.PowerView.Instrument
{
    public class ParserDeserializationException : ApplicationException
    {

        public ParserDeserializationException() : base("Deserialization error")
        {
        }

        public ParserDeserializationException(string message)
            : base(message)
        {
        }

        public ParserDeserializationException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
