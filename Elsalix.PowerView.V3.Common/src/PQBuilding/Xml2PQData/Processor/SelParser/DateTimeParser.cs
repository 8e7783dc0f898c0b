/*
 * Parses timestamp text from the system-event log into a DateTime. It tries two exact
 * invariant-culture layouts in turn and returns DateTime.MaxValue when neither matches.
 */
using System;
using System.Globalization;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.Processor.SelParser
{
    public class DateTimeParser
    {
        private readonly string _str;

        public DateTimeParser(string str)
        {
            this._str = str;
        }

        public DateTime Parse()
        {
            DateTime parsedDateTime;
            string[] formats = { "HH:mm:ss.fff, dd.MMM.yyyy"};
			string[] formats2 = { "dd.MMM.yyyy HH:mm:ss.fff"};
			
            // This is the time-first layout, with a comma before the date. Month names must be
            // English abbreviations because InvariantCulture is used, and the date-first layout is
            // tried only if this one fails.
            if (DateTime.TryParseExact(_str, formats, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out parsedDateTime))
            {
                return parsedDateTime;
            }

            if (DateTime.TryParseExact(_str, formats2 , CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out parsedDateTime))
            {
                return parsedDateTime;
            }
			
            // MaxValue is also returned for null or empty input, since TryParseExact returns false
            // for those.
            return DateTime.MaxValue;
        }
    }
}
