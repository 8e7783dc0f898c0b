/*
 * Turns a MaxPowerEntityResult into table rows, numbered from 1 in list order. Each entity's Index
 * counts from the result's FirstIndex. Its start time is the time-axis entry one position before
 * that, and its stop time adds the interval duration. Rows are produced lazily, so the caller's
 * ToList drives the work.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.EnergyDemand.ReportRows
{
    class MaxPowerDemandRowBuilder : IReportRows<MaxPowerDemandRow>
    {
        private readonly DateTime[] _dateTimes;
        /// <summary>
        /// In seconds, as passed to AddSeconds.
        /// </summary>
        private readonly double _intervalDuration;
        private readonly MaxPowerEntityResult _result;

        public MaxPowerDemandRowBuilder(DateTime[] dateTimes, double intervalDuration, MaxPowerEntityResult result)
        {
            _dateTimes = dateTimes;
            _intervalDuration = intervalDuration;
            _result = result;
        }

        public IEnumerable<MaxPowerDemandRow> Build()
        {
            var list = _result.MaxPowerEntity;
            var firstIndex = _result.FirstIndex;

            var rowNumber = 1;
            foreach (var maxPowerEntity in list)
            {
                var maxPowerDemandRow = new MaxPowerDemandRow();
                maxPowerDemandRow.Set("Index", rowNumber++);
                DateTime start;

                // With FirstIndex 0 and Index 0, the position is -1, so the start is taken as one
                // interval before the first timestamp. For example, a first timestamp of 10:15
                // with 900 s gives a start of 10:00 and a stop of 10:15.
                if (maxPowerEntity.Index + firstIndex - 1 == -1)
                {
                    start = _dateTimes[0].AddSeconds(-_intervalDuration);
                }
                else
                {
                    // For example, Index 3 with FirstIndex 10 reads _dateTimes[12].
                    start = _dateTimes[maxPowerEntity.Index + firstIndex - 1];
                }

                maxPowerDemandRow.SetString("TimeStart", Localization.GetLongDateTimeWithoutMs(start));
                maxPowerDemandRow.SetString("TimeStop", Localization.GetLongDateTimeWithoutMs(GetStopTime(start)));
                maxPowerDemandRow.Set("TotPower", maxPowerEntity.Value);

                yield return maxPowerDemandRow;
            }
        }
        private DateTime GetStopTime(DateTime start)
        {
            return start.AddSeconds(_intervalDuration);
        }
    }
}
