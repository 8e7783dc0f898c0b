/*
 * Reads a name from the instrument with the CNAME_READ command, only on instrument and firmware
 * combinations that support it.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;
using System.Text;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class CustomerNameReadCmd : CommandBase<string>
    {
        public static bool IsCmdSupported(FileVersion fileVersion)
        {
            // Instrument ids 1, 2 and 3 need firmware ids of at least 11, 6 and 2 respectively.
            // Ids 4 and 5 always qualify and any other id does not, so id 2 with firmware 5
            // returns false.
            switch (fileVersion.InstrumentId)
            {
                case 1: //PowerMaster
                    if (fileVersion.FirmwareId >= 11)
                    {
                        return true;
                    }
                    break;
                case 2: //Advanced PowerMaster
                    if (fileVersion.FirmwareId >= 6)
                    {
                        return true;
                    }
                    break;
                case 3: //Power Quality Analyser
                    if (fileVersion.FirmwareId >= 2)
                    {
                        return true;
                    }
                    break;
                case 4: //Power Quality Analyser EX
                    return true;
                case 5: //Power Quality Analyser XT
                    return true;
            }

            return false;
        }
        public override string GetCommandString()
        {
            return "~CNAME_READ\n\r";
        }

        protected override bool IsFinishedSuccessful()
        {
            // Success needs "OK;" followed by exactly six letters or digits and the line end.
            return MatchInternalDataToRegex(@"OK;[a-zA-Z0-9]{6}\n\r").Success;
        }

        protected override bool IsFinishedWithError()
        {
            return MatchInternalDataToRegex(@"ERROR\n\r").Success;
        }

        public override string GetSuccessArgument()
        {
            // Decodes all of InternalData as ASCII without removing any prefix or line end.
            return System.Text.Encoding.ASCII.GetString(InternalData.ToArray());
        }
    }
}
