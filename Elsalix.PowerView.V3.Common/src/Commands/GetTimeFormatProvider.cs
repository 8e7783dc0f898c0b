/*
 * Pattern for a time reply: "DATETIME;" followed by digits, dots, semicolons and hyphens.
 */
namespace Elsalix.PowerView.V3.Common.Commands
{
    internal static class GetTimeFormatProvider
    {
        public static string GetFormat()
        {
             return @"DATETIME;([\d\.\;-]+)";
        }
    }
}
