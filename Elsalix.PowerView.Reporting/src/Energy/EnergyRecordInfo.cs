/*
 * Wraps one recorded data set for the energy report and adds state used only by the report: a
 * chart colour, a charting window and the tariffs used for pricing. The window starts as the
 * record's actual start and stop times and can be narrowed through StartChartingAt and
 * StopChartingAt.
 */
using System;
using System.Drawing;
using Itenso.TimePeriod;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Properties;

namespace Elsalix.PowerView.Reporting.Energy
{
    public class EnergyRecordInfo
    {
        public PQDataSingleRecord Record { get; private set; }

        public Color Color { get; set; }

        /// <summary>
        /// Reads and writes straight through to the wrapped record, so renaming here renames the
        /// record itself.
        /// </summary>
        public string Name
        {
            get { return Record.Name; }
            set { Record.Name = value; }
        }

        private DateTime _startChartingAt;

        private DateTime _stopChartingAt;

        public ITimePeriod ReportRange
        {
            // Builds a new TimeRange on every read, so changing the returned period does not move
            // the stored start and stop.
            get { return new TimeRange(_startChartingAt, _stopChartingAt, false); }
        }

        public DateTime StartChartingAt
        {
            get { return _startChartingAt; }
            set { _startChartingAt = value; }
        }

        public DateTime StopChartingAt
        {
            get { return _stopChartingAt; }
            set { _stopChartingAt = value; }
        }

        public TariffCollection Tariffs { get; private set; }

        public EnergyRecordInfo(PQDataSingleRecord record)
        {
            Tariffs = new TariffCollection();
            // Every new record begins with the single tariff from Tariff.GetTestTariff.
            Tariffs.Add(Tariff.GetTestTariff());
            // The record is read before Record is assigned, so a null record fails here with a
            // NullReferenceException.
            _startChartingAt = record.PQRecordProperties.ActualStartTime;
            _stopChartingAt = record.PQRecordProperties.ActualStopTime;
            Record = record;
        }

        public Bitmap Icon
        {
            get { return Properties.Resources.IconRecordIpLarge; }
        }
    }
}
