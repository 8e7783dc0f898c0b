/*
 * Turns a GPS position string into degrees, minutes and seconds text for display. GetString takes
 * the first two matches of the pattern as latitude and longitude and applies the sign from their
 * cardinal letters. Each value then goes through SexagesimalAngle.FromDouble and is formatted with
 * an N/S or W/E suffix. Any input without exactly two matches yields Localization.NotAvailable.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    class GpsCoordinatesConverter
    {
        private class SexagesimalAngle
        {
            public bool IsNegative { get; set; }
            public int Degrees { get; set; }
            public int Minutes { get; set; }
            public int Seconds { get; set; }
            public int Milliseconds { get; set; }

            /// <summary>
            /// Example: -12.25 gives IsNegative true, Degrees 12, 900 seconds of fraction (15
            /// minutes, 0 seconds) and 0 ms.
            /// </summary>
            public static SexagesimalAngle FromDouble(double angleInDegrees)
            {
                //first normalize to -180..180 interval
                while (angleInDegrees < -180)
                    angleInDegrees += 360;
                while (angleInDegrees > 180)
                    angleInDegrees -= 360;

                var result = new SexagesimalAngle();
                result.IsNegative = angleInDegrees < 0;
                angleInDegrees = Math.Abs(angleInDegrees);
                result.Degrees = (int)Math.Floor(angleInDegrees);
                var delta = angleInDegrees - result.Degrees;
                // This is the whole fraction in seconds. It is later split into the remainder
                // under 60 and whole minutes.
                var seconds = (int)Math.Floor(3600.0 * delta);
                result.Seconds = seconds % 60;
                result.Minutes = (int)Math.Floor(seconds / 60.0);
                delta = delta * 3600.0 - seconds;
                // The leftover fraction of a second is truncated to milliseconds, not rounded.
                result.Milliseconds = (int)(1000 * delta);

                return result;
            }

            /// <summary>
            /// Shows signed degrees with no milliseconds and no hemisphere letter.
            /// </summary>
            public override string ToString()
            {
                int degreesSigned = IsNegative ? -Degrees : Degrees;
                return string.Format("{0}°{1:00}'{2:00}\"", degreesSigned, Minutes, Seconds);
            }

            /// <summary>
            /// Shows unsigned degrees with a hemisphere letter and the current culture's decimal
            /// separator. For -12.25 with a dot separator, "NS" gives 12°15'00.000"S. Any other
            /// format throws NotImplementedException.
            /// </summary>
            public string ToString(string format)
            {
                string decSeparator = Localization.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                switch (format)
                {
                    case "NS":
                        return string.Format("{0}°{1:00}'{2:00}{3}{4:000}\"{5}", Degrees,
                            Minutes, Seconds, decSeparator, Milliseconds, IsNegative ? 'S' : 'N');
                    case "WE":
                        return string.Format("{0}°{1:00}'{2:00}{3}{4:000}\"{5}", Degrees,
                            Minutes, Seconds, decSeparator, Milliseconds, IsNegative ? 'W' : 'E');
                    default:
                        throw new NotImplementedException();
                }
            }
        }
        /// <summary>
        /// Matches a cardinal letter, one space, then 1–3 digits, a dot and 1–4 digits, for example
        /// "N 55.1234".
        /// </summary>
        private readonly string _pattern = @"[NESW]{1}[ ][0-9]{1,3}(\.)[0-9]{1,4}";
        public string GetString(string input)
        {
            string result = "";
            var matchCollection = Regex.Matches(input, _pattern);

            if (matchCollection.Count != 2)
            {
                return Localization.NotAvailable;
            }

            string card = Regex.Match(matchCollection[0].Value, @"[NESW]{1}").Value; // lat control
            // The TryParse result is ignored, so text that fails to parse leaves 0.
            // InvariantCulture makes the dot the decimal separator whatever the UI culture is.
            double.TryParse(Regex.Match(matchCollection[0].Value, @"[0-9]*(\.){1}[0-9]*").Value, NumberStyles.Any, CultureInfo.InvariantCulture, out double result_num); // value
            // Only S negates the first value. Any other letter leaves it positive.
            if (card == "S")
            {
                result_num = -result_num;
            }
            string convertedLat = SexagesimalAngle.FromDouble(result_num).ToString("NS");
            
            result += convertedLat;

            card = Regex.Match(matchCollection[1].Value, @"[NESW]{1}").Value; // lon control
            double.TryParse(Regex.Match(matchCollection[1].Value, @"[0-9]*(\.){1}[0-9]*").Value, NumberStyles.Any, CultureInfo.InvariantCulture, out result_num); // value
            // Only W negates the second value.
            if (card == "W")
            {
                result_num = -result_num;
            }
            string convertedLong = SexagesimalAngle.FromDouble(result_num).ToString("WE");
            result += " " + convertedLong;

            return result;
        }
    }
}
