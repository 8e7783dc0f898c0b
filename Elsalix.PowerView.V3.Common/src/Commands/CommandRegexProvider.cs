/*
 * Supplies the error-reply patterns for the SD file commands, chosen by protocol version: older
 * protocols expect a bare ERROR line, and newer ones also allow a code after ERROR.
 */
namespace Elsalix.PowerView.V3.Common.Commands
{
    internal static class CommandRegexProvider
    {
        /// <summary>
        /// An optional ";0x" or ";0X" prefix followed by one or more characters from the class,
        /// placed between ERROR and the line end.
        /// </summary>
        private static string HexRegex => @"(?:;0[xX])?[\0-9a-zA-Z]+";

        private static string NewLine => @"\n\r";

        public static string F_OPENErrorRegexString(int protocolVersion)
        {
            return @"ERROR" + HexRegex + NewLine;
        }

        public static string F_CLOSEErrorRegexString()
        {
            return @"ERROR" + NewLine;
        }

        public static string F_WRITEErrorRegexString(int protocolVersion)
        {
            return protocolVersion == 0 ? @"ERROR" + NewLine : @"ERROR" + HexRegex + NewLine;
        }

        public static string F_READErrorRegexString(int protocolVersion)
        {
            // F_READ error replies begin with a literal '<' before ERROR.
            return protocolVersion == 0 ? @"\<ERROR" + NewLine : @"\<ERROR" + HexRegex + NewLine;
        }

        public static string F_SEEKErrorRegexString(int protocolVersion)
        {
            return protocolVersion == 0 ? @"ERROR" + NewLine : @"ERROR" + HexRegex + NewLine;
        }

        public static string F_SIZEErrorRegexString(int protocolVersion)
        {
            return protocolVersion == 0 ? @"ERROR" + NewLine : @"ERROR" + HexRegex + NewLine;
        }

        public static string F_INFOErrorRegexString(int protocolVersion)
        {
            return protocolVersion == 0 ? @"ERROR" + NewLine : @"ERROR" + HexRegex + @"\n\r";
        }

        public static string FIX_FILEErrorRegexString(int protocolVersion)
        {
            // Here the coded form starts at version 2, while the other version-dependent commands
            // switch at any version other than 0.
            return protocolVersion >= 2 ? @"ERROR" + HexRegex + NewLine : @"ERROR" + NewLine;
        }
    }
}
