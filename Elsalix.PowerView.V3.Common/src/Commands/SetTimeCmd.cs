/*
 * Sets the instrument clock from an InstrumentTimeResponse; IsCmdSupported limits it to protocol
 * version 3 and above.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;
namespace Elsalix.PowerView.V3.Common.Commands
{
    public class SetTimeCmd : CommandBase
    {        
        private readonly InstrumentTimeResponse _response;

        public SetTimeCmd(InstrumentTimeResponse response)
        {
            _response = response;
        }

        public static bool IsCmdSupported(int protocolVersion)
        {
            return protocolVersion >= 3;
        }

        protected override bool IsFinishedSuccessful()
        {
            // Success is any "SER0" in the received data, with no line end required.
            return MatchInternalDataToRegex("SER0").Success;
        }

        public override string GetCommandString()
        {
            // The field order differs from the GET reply: GpsRtc and the offset in minutes come
            // first, so a two-hour offset is sent as 120 ahead of the date fields.
            return string.Format("~TIME;SET;{0};{1};{2};{3};{4};{5};{6};{7}\n\r",
                _response.GpsRtc,
                _response.TimeZone.TotalMinutes,
                _response.DateTime.Year,
                _response.DateTime.Month,
                _response.DateTime.Day,
                _response.DateTime.Hour,
                _response.DateTime.Minute,
                _response.DateTime.Second
             );
        }
    }
}
