using System;
using System.Runtime.InteropServices;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Describes the runtime the program runs on, for the log.
    /// </summary>
    public static class GetDotNetVersion
    {
        public static string GetVersion()
        {
            return "Runtime: " + RuntimeInformation.FrameworkDescription + ", CLR " + Environment.Version + (Environment.Is64BitProcess ? ", 64-bit" : ", 32-bit");
        }
    }
}
