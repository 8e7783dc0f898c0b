/*
 * Walks the records once and keeps the first record and a time for each record. For file versions
 * that carry flags, it also keeps each record's flag, then returns everything in a
 * RecordAnalysisInfo. The same time list serves the time-axis interface, which throws until
 * Analyze has run. Calling Analyze again reads the source again and replaces both lists.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.PQBuilding.GeneralRecord;
using Elsalix.PowerView.V3.Common.Xml;


namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    using System.Xml.XPath;

    public class RecordAnalyzer : ITimeAxisDataProvider
    {
        private readonly IEnumerable<XRecordResultsWrapper> _enumerator;
        private List<DateTime> _timeDataList;
        private List<int> _flagList;

        public RecordAnalyzer(IEnumerable<XRecordResultsWrapper> enumerator)
        {
            _enumerator = enumerator;
        }

        public RecordAnalysisInfo Analyze(FileVersion fileversion)
        {
            // Stays null when the source yields no records.
            XRecordResultsWrapper firstElement = null;
            _timeDataList = new List<DateTime>();
            _flagList = new List<int>();
            foreach (var element in _enumerator)
            {
                if (firstElement == null)
                {
                   firstElement = element;
                }

                _timeDataList.Add(GetStartTimeData(element));

                // Flags are read unless the instrument is 1 with firmware below 9, or the
                // instrument is 2 with firmware below 2. For example, instrument 1 with firmware 8
                // skips flags, and firmware 9 reads them.
                if (fileversion.InstrumentId != 1 || fileversion.FirmwareId >= 9)
                {
                    if (fileversion.InstrumentId != 2 || fileversion.FirmwareId >= 2)
                    {
                        var flag = GetFlag(element);
                        // A record without a flag element adds nothing, so FlagData can be shorter
                        // than TimeData and then no longer lines up with it by index.
                        if (flag.HasValue)
                        {
                            _flagList.Add(flag.Value);
                        }
                    }
                }
            }
            return new RecordAnalysisInfo(firstElement, _timeDataList, _flagList);
        }

        private static int? GetFlag(XRecordResultsWrapper element)
        {
            var flagElement = element.Flag();
            // Throws if the flagElement text is not an integer.
            return flagElement == null ? (int?) null : Int32.Parse(flagElement.Value);
        }

        private static DateTime GetStartTimeData(XRecordResultsWrapper element)
        {
            // The time kept for each record is taken from its LastTime element.
            return element.LastTime().ConvertTimeStructure();
        }

        IEnumerable<DateTime> ITimeAxisDataProvider.GetData()
        {
            if (_timeDataList == null)
            {
                throw new InvalidOperationException("Record has not yet been initialized!");
            }
            // Returns the list from the latest Analyze; a later Analyze assigns a new list instead
            // of changing this one.
            return _timeDataList;
        }
    }
}
