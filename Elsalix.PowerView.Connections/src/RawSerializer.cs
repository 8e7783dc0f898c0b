using System;
using System.Runtime.InteropServices;

namespace Elsalix.PowerView.Connections
{
    /// <summary>
    /// Turns raw bytes into a marshalled struct (sequential layout, as the instrument sends it).
    /// The last object built is kept for GetObject.
    /// </summary>
    public class RawSerializer
    {
        private object _object;

        public bool TryDeserialization(byte[] buffer, int offset, Type anyStruct)
        {
            _object = null;
            var size = Marshal.SizeOf(anyStruct);
            if (buffer == null || offset < 0 || buffer.Length - offset < size)
                return false;
            var ptr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(buffer, offset, ptr, size);
                _object = Marshal.PtrToStructure(ptr, anyStruct);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        public object GetObject()
        {
            return _object;
        }
    }
}
