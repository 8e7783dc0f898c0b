/*
 * Computes IEEE 519 voltage results. Page1Model picks the voltage distortion band that contains
 * the bus voltage. VoltageHarmThdResults takes a percentile of each harmonic or THD measurement
 * and passes it only when it lies strictly below that band's harmonic or THD limit. Both methods
 * yield lazily, one row per measurement.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    using System.Linq;

    using global::Elsalix.PowerView.Common;
    using global::Elsalix.PowerView.PQ;

    public class Page1Model
    {
        private readonly double _uBus;
        private readonly ReportTypeEnum _reportType;
        private VoltageDistortionCriteria _voltageDistortionCriteria;
        private readonly List<VoltageDistortion> _voltageDistortionLimits = new List<VoltageDistortion>();

        public Page1Model(double uBus, ReportTypeEnum reportType)
        {
            this._uBus = uBus;
            this._reportType = reportType;
            this.Init();
        }

        private void Init()
        {
            this._voltageDistortionCriteria = new VoltageDistortionCriteria(this._reportType);
            this._voltageDistortionLimits.AddRange(this._voltageDistortionCriteria.GetDistortions());
        }

        /// <summary>
        /// Picks the first band with Low &lt; bus voltage &lt;= High, so a voltage equal to a
        /// band's High falls in that band; First throws when no band contains it, and the search
        /// runs again on every access.
        /// </summary>
        internal VoltageDistortion Limit
        {
            get
            {
                return this._voltageDistortionLimits.First(x => x.Low < this._uBus && x.High >= this._uBus);
            }
        }
    }

    public class VoltageHarmThdResults
    {
        private readonly Page1Model _pageModel;
        private readonly double _percentile;

        public VoltageHarmThdResults(
            Page1Model pageModel,
            double percentile)
        {
            this._pageModel = pageModel;
            this._percentile = percentile;
        }

        /// <summary>
        /// This method returns measurements to be used in report populating page2.
        /// </summary>
        /// <param name="measurements">Measurement data from a C3File</param>
        /// <returns>Measurements</returns>
        public IEnumerable<HarmonicValueMeasurement> CalculateHarm(IEnumerable<PQMeasurement> measurements)
        {
            foreach (var measurement in measurements)
            {
                // The rank count uses the full length, including non-finite samples, and only then
                // drops non-finite values from those taken; with 100 samples at percentile 95 the
                // 95 smallest are kept and the largest finite one becomes the value.
                // CurrentHarmonicsEvaluator instead ranks among finite samples only.
                var customPerc = measurement
                    .AsArray
                    .OrderBy(x => x)
                    .Take((int)((measurement.Length * this._percentile / 100d) + 0.5))
                    .Where(x => x.IsFinite());

                // When nothing remains, DefaultIfEmpty supplies 0, which is then compared with the
                // limit like any other value.
                double value = customPerc.DefaultIfEmpty().Max();

                bool result = value < this._pageModel.Limit.Harmonic;

                var ieee519HarmonicMeasurement = new HarmonicValueMeasurement(
                    measurement.QuantityInfo.HarmonicNumber,
                    measurement.QuantityInfo.PhaseNumber,
                    value,
                    result);

                yield return ieee519HarmonicMeasurement;
            }
        }

        /// <summary>
        /// This method returns measurements to be used in report populating page2.
        /// </summary>
        /// <param name="measurements">Measurement data from a C3File</param>
        /// <returns>Measurements</returns>
        public IEnumerable<HarmonicValueMeasurement> CalculateThd(IEnumerable<PQMeasurement> measurements)
        {
            foreach (var measurement in measurements)
            {
                // Same rank rule as CalculateHarm, but the taken values are not filtered for
                // finiteness.
                var customPerc = measurement
                    .AsArray
                    .OrderBy(x => x)
                    .Take((int)((measurement.Length * this._percentile / 100d) + 0.5));

                double value = customPerc.DefaultIfEmpty().Max();

                var result = value < this._pageModel.Limit.Thd;

                // THD rows carry -1 as harmonic number.
                var ieee519HarmonicMeasurement = new HarmonicValueMeasurement(
                    -1,
                    measurement.QuantityInfo.PhaseNumber,
                    value,
                    result);

                yield return ieee519HarmonicMeasurement;
            }
        }
    }
}
