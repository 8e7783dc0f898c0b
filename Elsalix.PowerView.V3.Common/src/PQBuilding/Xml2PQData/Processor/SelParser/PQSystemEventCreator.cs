/*
 * Accumulates one system event from a section of the log. The constructor reads the event number
 * from the '#' header line, and each body line passed to Create fills one named field of the same
 * PQSystemAlarm.
 */
using Elsalix.PowerView.PQ;
using System;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.Processor.SelParser
{
    class PQSystemEventCreator : ICreateSelObject<PQSystemAlarm>
    {
        private readonly PQSystemAlarm _iInfo;

        /// <summary>
        /// Leading spaces and tabs and a trailing '\r' are removed first. For a header such as
        /// '#EVENT 12' the split gives 'EVENT' and '12', so Id becomes 12, while any other header
        /// leaves Id at its default.
        /// </summary>
        public PQSystemEventCreator(string str)
        {
            _iInfo = new PQSystemAlarm();
            string trimmedString = str.TrimStart(' ','\t').TrimEnd('\r');
            if (trimmedString.StartsWith("#"))
            {
                var strId = trimmedString.TrimStart('#').Split(' ');
                if (strId[0].Equals("EVENT"))
                {
                    _iInfo.Id = int.Parse(strId[1]);
                }
            }
        }

        public PQSystemAlarm Create(string str)
        {
            string trimmedString = str.TrimStart(' ', '\t').TrimEnd('\r');
            

            if (trimmedString.StartsWith("*"))
            {
                // Splitting at the first colon only keeps colons inside the value, so '*
                // Timestamp: 10:15:30.000, ...' gives the key 'Timestamp'. A '*' line with no
                // colon throws IndexOutOfRangeException on strPair[1].
                var strPair = trimmedString.TrimStart('*').Split(new char[] {':'}, 2);
                string value = strPair[1].Trim();
                // Keys must match exactly after trimming. Unknown keys and lines not starting with
                // '*' are ignored, and the same instance is returned each time.
                switch (strPair[0].Trim())
                {
                    case "Type":
                        _iInfo.Type = value;
                        break;
                    case "Timestamp":
                        _iInfo.TimeStamp = new DateTimeParser(value).Parse();
                        break;
                    case "Description":
                        _iInfo.Description = value;
                        break;
                    case "Message":
                        _iInfo.Message = value;
                        break;
                }
            }

            return _iInfo;
        }

        public PQSystemAlarm Object { get { return _iInfo;} }
    }
}
