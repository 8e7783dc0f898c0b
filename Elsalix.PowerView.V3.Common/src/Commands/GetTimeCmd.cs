/*
 * Reads the instrument clock with TIME;GET and turns the DATETIME reply into an
 * InstrumentTimeResponse. The time-zone and GpsRtc fields are read only from protocol version 3
 * on.
 */
using System;
using System.Globalization;
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class GetTimeCmd : CommandBase<InstrumentTimeResponse>
    {
        private readonly int _protocolVersion;

        public GetTimeCmd(int protocolVersion)
        {
            _protocolVersion = protocolVersion;
        }

        protected override bool IsFinishedSuccessful()
        {
            return MatchInternalDataToRegex(GetTimeFormatProvider.GetFormat()).Success;
        }

        public override string GetCommandString()
        {
            return "~TIME;GET\n\r";
        }

        public override InstrumentTimeResponse GetSuccessArgument()
        {
            if (_protocolVersion < 3)
            {
                // After splitting on ';', index 0 holds "DATETIME" and indexes 1 to 6 hold year,
                // month, day, hour, minute and seconds.
                var inputData = MatchInternalDataToRegex(GetTimeFormatProvider.GetFormat()).ToString().Split(';');
                // Seconds are parsed as an invariant-culture float and truncated, so "12.7"
                // becomes 12. Older protocols get a zero time zone and a GpsRtc of 0.
                return new InstrumentTimeResponse(
                    new DateTime(int.Parse(inputData[1]), int.Parse(inputData[2]), int.Parse(inputData[3]), int.Parse(inputData[4]), int.Parse(inputData[5]), (int)float.Parse(inputData[6], CultureInfo.InvariantCulture)),
                    TimeSpan.Zero,
                    0
                    );
            }
            else
            {
                var inputData = MatchInternalDataToRegex(GetTimeFormatProvider.GetFormat()).ToString().Split(';');
                var time = new DateTime(
                    int.Parse(inputData[1]), int.Parse(inputData[2]), int.Parse(inputData[3]), 
                    int.Parse(inputData[4]), int.Parse(inputData[5]), (int)float.Parse(inputData[6], CultureInfo.InvariantCulture));
                // Field 7 is the time-zone offset in minutes, so "-60" gives minus one hour; field
                // 8 is GpsRtc.
                var timeZone = new TimeSpan(0, 0, int.Parse(inputData[7]), 0);
                var gpsRtc = int.Parse(inputData[8]);
                return new InstrumentTimeResponse(time, timeZone, gpsRtc);
            }
        }
    }
}
