using System;
using System.IO;

namespace Elsalix.PowerView.Connections
{
    /// <summary>
    /// <see cref="PortNotFoundException"/> is thrown when the port cannot opened because it is already in use by another process 
    /// or has not initialized correctly (JRE, ADB).
    /// </summary>
    public class PortNotFoundException : IOException
    {
        /// <summary>
        /// Raised when a port cannot be opened; deriving from IOException keeps existing
        /// IOException handlers catching it.
        /// </summary>
        public PortNotFoundException()
        {

        }
        public PortNotFoundException(string message) : base(message)
        {

        }
        public PortNotFoundException(string message, int hResult) : base(message, hResult)
        {

        }
        public PortNotFoundException(string message, System.Exception innerException) : base(message, innerException)
        {

        }
    }
}
