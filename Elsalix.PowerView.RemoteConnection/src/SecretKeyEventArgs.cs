/*
 * Event data that carries a read-only salt, fixed at construction, alongside a writable key value
 * that receivers of the event can assign.
 */
using System;

namespace Elsalix.PowerView.RemoteConnection
{
    public class SecretKeyEventArgs : EventArgs
    {
        private readonly uint _salt;
        /// <summary>
        /// Stays zero until Key is assigned.
        /// </summary>
        private uint _key;
        public uint Salt
        {
            get 
            {
                return _salt;
            }
        }

        public uint Key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
            }
        }

        public SecretKeyEventArgs(uint salt)
        {
            _salt = salt;
        }
    }
}
