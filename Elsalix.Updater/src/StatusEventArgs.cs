using System;

namespace Elsalix.Updater
{
    /// <summary>
    ///   Event args to pass our event information.
    /// </summary>
    public class StatusEventArgs : EventArgs
    {
        /// <summary>
        ///   Message
        /// </summary>
        private readonly string _message;

        /// <summary>
        ///   Gets the message.
        /// </summary>
        /// <value> The message. </value>
        public string Message
        {
            get { return _message; }
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="StatusEventArgs" /> class.
        /// </summary>
        /// <param name="message"> The message. </param>
        public StatusEventArgs(string message)
        {
            // Stored as given, null included. UpdateForm shows it directly in the status label and
            // in its error box.
            _message = message;
        }
    }
}
