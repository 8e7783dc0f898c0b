/*
 * Supplies the customer-name write command template, where {0} takes the name and \n\r ends the
 * command.
 */
namespace Elsalix.PowerView.V3.Common.Commands
{
    internal class CNAME_WRITEFormatProvider
    {
        public static string CNAME_WRITEFormat()
        {
            return "~CNAME_WRITE;{0}\n\r";
        }
    }
}
