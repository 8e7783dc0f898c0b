/*
 * Device command that writes a customer name by sending "~CNAME_WRITE;<name>\n\r". An "OK\n\r"
 * reply counts as success and "ERROR\n\r" as failure. On success it returns the entire received
 * buffer decoded as ASCII.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class CustomerNameWriteCmd : CommandBase<string>
    {
        private readonly string _name;
        public CustomerNameWriteCmd(string name)
        {
            _name = name;
        }
        /// <summary>
        /// True only for file versions 26 to 29 and 32 to 39: 28 and 35 pass, while 30, 31 and 40
        /// do not.
        /// </summary>
        public static bool IsCmdSupported(int fileVersion)
        {
            return (fileVersion >= 32 && fileVersion < 40) || (fileVersion >= 26 && fileVersion < 30);
        }
        public override string GetCommandString()
        {
            return string.Format(CNAME_WRITEFormatProvider.CNAME_WRITEFormat(), _name);
        }
        protected override bool IsFinishedSuccessful()
        {
            return MatchInternalDataToRegex("OK\\n\\r").Success;
        }
        protected override bool IsFinishedWithError()
        {
            return MatchInternalDataToRegex("ERROR\\n\\r").Success;
        }
        public override string GetSuccessArgument()
        {
            return System.Text.Encoding.ASCII.GetString(base.InternalData.ToArray());
        }
    }
}
