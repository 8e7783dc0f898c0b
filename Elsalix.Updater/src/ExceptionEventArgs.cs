/*
 * Wraps one exception as event data so handlers can read it through the Exception property.
 */
using System;

namespace Elsalix.Updater
{
    public class ExceptionEventArgs : EventArgs
    {
        public Exception Exception { get; }

        public ExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }
    }
}
