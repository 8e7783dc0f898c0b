namespace Elsalix.PowerView.Reporting {

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Elsalix.PowerView.PQ;

    /// <summary>
    /// POS algoritm has been changed to fulfill GOST requirements.
    /// This class makes deviations inside tolerance 'synthetic'.
    /// As a result, all non-zero deviations are outside and GOST POS algoritm can be used.
    /// </summary>
    internal class GostSpecificIntervalsProvider: IIntervalsProvider {

        private readonly IIntervalsProvider _parent;
        private readonly IPQCriteriaProvider _criteriaProvider;
        private readonly PQDataSingleRecord _rec;
        private readonly double _nominalVoltage;
        private IList<IMeasurementInfo> _measurements;

        /// <summary>
        /// Gets the parent for this provider.
        /// </summary>
        /// <value>The parent provider.</value>
        public IIntervalsProvider ParentProvider {
            get {
                return _parent;
            }
        }

        /// <summary>
        /// Gets the flags.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<int> GetFlags() {
            return this._rec.PQRecord.Flags;
        }

        /// <summary>
        /// Gets the <see cref="IPQCriteriaProvider"/> instance for this provider.
        /// </summary>
        /// <value>The <see cref="IPQCriteriaProvider"/> instance for this provider.</value>
        public IPQCriteriaProvider CriteriaProvider {
            get {
                return _criteriaProvider;
            }
        }

        /// <summary>
        /// Gets the event groups.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<PQEvent> GetEventGroups() {
            return this._rec.PQRecord.PQEventGroups;
        }

        /// <summary>
        /// Gets the record.
        /// </summary>
        /// <value>The record.</value>
        public PQDataSingleRecord Record {
            get {
                return _rec;
            }
        }

        /// <summary>
        /// Gets the nominal voltage.
        /// </summary>
        /// <value>The nominal voltage.</value>
        public double NominalVoltage {
            get {
                return _nominalVoltage;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GostSpecificIntervalsProvider"/> class.
        /// </summary>
        /// <param name="rec">The rec.</param>
        /// <param name="parentProvider">The parent provider.</param>
        /// <param name="criteriaProvider">The criteria provider.</param>
        public GostSpecificIntervalsProvider(PQDataSingleRecord rec, IIntervalsProvider parentProvider, IPQCriteriaProvider criteriaProvider) {
            _parent = parentProvider;
            _rec = rec;

            var parentCriteria = criteriaProvider.List;
            var criteria = new List<PQCriteria>();

            for(int i=0;i<parentCriteria.Count;i++) {
                var crit = parentCriteria[i];

                // Only the rms voltage criterion is split; the last one found sets the nominal
                // voltage, and every other criterion is passed through unchanged.
                if (crit.QuantityInfo.QuantityType == QuantityType.VrmsDeviations) {
                    _nominalVoltage = crit.ReferenceValue;
                    criteria.AddRange(GetDeviationCriteria(crit));
                } else {
                    criteria.Add(crit);
                }
            }

            // A zero reference value would make the deviation formula divide by zero, so 220 V is
            // used when no rms voltage criterion supplied one.
            if(_nominalVoltage == 0) {
                _nominalVoltage = 220;
            }

            // The criteria provider is rebuilt under the GOST standard from the adjusted criteria
            // list, with settings taken from the record itself.
            var settings = CriteriaProviderFactory.GetAnalysisSettingsForRecord(rec);
            _criteriaProvider = new ListCriteriaProvider(PQStandard.GOST_R54149_2010, settings, criteria);
        }

        /// <summary>
        /// Gets the timestamps from IPQTimePeriodInfo object.
        /// </summary>
        /// <returns></returns>
        public IList<System.DateTime> GetTimestamps() {
            return _rec.PQTimeAxis.ActualDateTime;
        }

        /// <summary>
        /// Returns the collection of <see cref="IMeasurementInfo"/> objects.
        /// </summary>
        /// <returns>Collection of <see cref="IMeasurementInfo"/> objects.</returns>
        public IEnumerable<IMeasurementInfo> GetMeasurements(bool includeFlaggedData) {

            // The list is built once and cached, and the includeFlaggedData argument is not
            // applied, since the parent is always asked with flagged data included.
            if (_measurements == null) {

                var measurements = new List<IMeasurementInfo>(_parent.GetMeasurements(true));

                // The split is skipped when the parent already supplies positive or negative
                // deviations, so such series are never added twice.
                if(!measurements.Any(p=>p.QuantityInfo.QuantityType == QuantityType.VrmsDeviationsPos || p.QuantityInfo.QuantityType == QuantityType.VrmsDeviationsNeg)) {

                    double nomVoltage = _nominalVoltage;

                    // Only ten-minute rms series for individual phases are split; series with
                    // phase number zero or other interval types are left as they are.
                    var rmsVoltage = measurements.Where(p=>p.QuantityInfo.QuantityType == QuantityType.VrmsDeviations && p.IntervalType == IntervalType.Interval10Min && p.QuantityInfo.PhaseNumber > 0).ToArray();

                    foreach (var meas in rmsVoltage) {
                        var data = meas.Data;
                        int len = data.Count;

                        var posData = new float[len];
                        var negData = new float[len];

                        double ratio = PQConversion.GetRatioFromUnitPrefix(meas.UnitInfo.UnitPrefix);
                        for(int i=0;i<len;i++) {
                            float val = data[i];

                            // A missing reading stays missing in both series rather than reading
                            // as zero deviation.
                            if(float.IsNaN(val)) {
                                negData[i] = float.NaN;
                                posData[i] = float.NaN;
                                continue;
                            }

                            // Values are scaled to plain volts first so the comparison with
                            // nominal is in the same unit, for example 0.231 kV times 1000 gives
                            // 231 V.
                            double newVal = val*ratio;
                            // The deviation is the distance from nominal as a percentage of it, so
                            // 231 V against 220 V gives 5.0 and 209 V gives 5.0 as well.
                            var deviation = (float)((Math.Abs(newVal-nomVoltage)/nomVoltage)*100.0);

                            // Each reading is written into only one of the two series; the other
                            // keeps the array default of zero, so within-tolerance readings never
                            // show as deviations on the opposite side.
                            if(newVal < nomVoltage) {
                                negData[i] = deviation;
                            } else {
                                posData[i] = deviation;
                            }
                        }

                        measurements.Add(new MeasurementInfo(posData, meas.QuantityInfo.SetQuantityType(QuantityType.VrmsDeviationsPos), meas.IntervalType, new UnitInfo(Unit.Percent)));
                        measurements.Add(new MeasurementInfo(negData, meas.QuantityInfo.SetQuantityType(QuantityType.VrmsDeviationsNeg), meas.IntervalType, new UnitInfo(Unit.Percent)));
                    }
                }

                _measurements = measurements;
            }

            return _measurements;
        }

        /// <summary>
        /// Returns the collection of <see cref="PQEvent"/> objects.
        /// </summary>
        /// <returns>Collection of <see cref="PQEvent"/> objects.</returns>
        public IEnumerable<PQEvent> GetEvents() {
            return _parent.GetEvents();
        }

        /// <summary>
        /// Generates deviation criteria.
        /// </summary>
        /// <param name="rmsVoltageCriteria">The rms voltage criteria.</param>
        /// <returns>collection of new criteria.</returns>
        private static IEnumerable<PQCriteria> GetDeviationCriteria(PQCriteria rmsVoltageCriteria) {
            // Both new criteria have a zero lower bound; the under-voltage limit uses the
            // magnitude of the minimum threshold, so -10 becomes 10.
            yield return new PQCriteria(rmsVoltageCriteria.QuantityInfo.SetQuantityType(QuantityType.VrmsDeviationsPos), new UnitInfo(Unit.Percent), 0, 0, rmsVoltageCriteria.MaxThreshold, rmsVoltageCriteria.PercentOfIntervalsToConsider);
            yield return new PQCriteria(rmsVoltageCriteria.QuantityInfo.SetQuantityType(QuantityType.VrmsDeviationsNeg), new UnitInfo(Unit.Percent), 0, 0, Math.Abs(rmsVoltageCriteria.MinThreshold), rmsVoltageCriteria.PercentOfIntervalsToConsider);
        }
    }
}
