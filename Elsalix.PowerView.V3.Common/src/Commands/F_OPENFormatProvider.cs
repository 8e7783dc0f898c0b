/*
 * Format string for the SD F_OPEN command, taking two arguments.
 */
namespace Elsalix.PowerView.V3.Common.Commands
{
    internal static class F_OPENFormatProvider
    {
        public static string F_OPENFormat()
        {
            return "~SD;F_OPEN;{0};{1}\n\r";
        }        
    }
}
