/*
 * Reads the time axis from the intermediate XML file at the stored path, and reopens the file on
 * each GetData call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.GeneralRecord
{
    public class TimeAxisDataProvider: ITimeAxisDataProvider
    {
        private readonly string _intermediateXmlPath;

        public TimeAxisDataProvider(string intermediateXmlPath)
        {
            _intermediateXmlPath = intermediateXmlPath;
        }

        public IEnumerable<DateTime> GetData()
        {
            // ToArray completes the read before the using block disposes the reader. A lazy
            // sequence would be enumerated only after disposal.
            using(GeneralRecordXmlTextReader reader = new GeneralRecordXmlTextReader(_intermediateXmlPath))
                return reader.GetTimeArray().ToArray();
        }
    }
}
