/*
 * P/Invoke declarations for the kernel32 functions LoadLibrary, GetProcAddress and FreeLibrary,
 * which load a DLL, look up an exported function and release the module.
 */
using System;
using System.Runtime.InteropServices;

namespace Elsalix.PowerView.V3.Common.Native
{
    public static class Kernel32Methods
    {
        [DllImport("kernel32.dll")]
        public static extern SafeLibraryHandle LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GetProcAddress(SafeLibraryHandle hModule, string procedureName);

        [DllImport("kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr hModule);
    }
}
