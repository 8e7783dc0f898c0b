/*
 * Salt is fixed at construction, while Key starts at 0 and is the only writable member.
 */
using System;

namespace Elsalix.PowerView.Connections
{
    public class SecretKeyEventArgs : EventArgs
    {
        public uint Salt { get; }

        public uint Key { get; set; }

        public SecretKeyEventArgs(uint salt)
        {
            Salt = salt;
        }
    }
}
