/*
 * Event arguments holding a received byte array, stored by reference, not copied.
 */
using System;

namespace Elsalix.PowerView.Connections
{
    public class InstrumentRawDataReceivedEventArgs : EventArgs
    {
        public byte[] DataReceived;

        public InstrumentRawDataReceivedEventArgs(byte[] dataReceived) { DataReceived = dataReceived; }
    }
}
