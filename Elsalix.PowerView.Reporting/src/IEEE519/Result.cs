/*
 * Summary entry for one evaluated quantity over one date range, holding percentile, interval,
 * report type and a pass state, plus a fixed sort order derived from the quantity type.
 */
namespace Elsalix.PowerView.Reporting.IEEE519
{
    using System;

    using global::Elsalix.PowerView.PQ;

    public class Result
    {
        public ReportTypeEnum RecordIntervalType { get; set; }

        public QuantityType QType { get; }

        public double Percentile { get; }

        public double Interval { get; }

        public DateTime StartDate { get; }

        public DateTime EndDate { get; }

        /// <summary>
        /// Starts as passed and changes only through SetPassFail.
        /// </summary>
        public bool Passed { get; private set; } = true;

        public int OrderNo { get; }

        public Result(QuantityType qType, double percentile, double interval, DateTime startdate, DateTime endDate, ReportTypeEnum recordIntervalType)
        {
            this.QType = qType;
            this.Percentile = percentile;
            this.Interval = interval;
            this.StartDate = startdate;
            this.EndDate = endDate;
            this.OrderNo = this.GetOrderNo();
            this.RecordIntervalType = recordIntervalType;
        }

        public void SetPassFail(bool state)
        {
            this.Passed = state;
        }

        /// <summary>
        /// Order is voltage harmonic 1, voltage THD 2, current harmonic 3, current TDD 4; any other
        /// quantity type throws, so constructing a Result for it fails.
        /// </summary>
        private int GetOrderNo()
        {
            switch (this.QType)
            {
                case QuantityType.VoltageHarmonic:
                    return 1;
                case QuantityType.VoltageTHD:
                    return 2;
                case QuantityType.CurrentHarmonic:
                    return 3;
                case QuantityType.CurrentTDD:
                    return 4;
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
