/*
 * Event data that carries which clipboard command was requested; the command is set only once, by
 * the constructor.
 */
using System;

namespace Elsalix.PowerView.Analyzer.Views
{
    public class ClipboardItemsEventArgs : EventArgs
    {
        public ClipboardCommandType Command { get; }

        public ClipboardItemsEventArgs(ClipboardCommandType commandType)
        {
            Command = commandType;
        }
    }
}
