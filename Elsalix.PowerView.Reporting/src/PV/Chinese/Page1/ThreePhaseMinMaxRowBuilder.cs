using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.PV.Chinese.DataRow;
using Elsalix.PowerView.Reporting.PV.Chinese.Interface;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.Reporting.PV.Chinese.Page1
{
    /// <summary>
    /// Gather all the information defines in the interface
    /// </summary>
    public class ThreePhaseMinMaxRowBuilder : IThreePhaseMinMaxRowBuilder2
    {
        /// <summary>
        /// Measurement for phase A
        /// </summary>
        private readonly IPQMeasurement _phaseA;

        /// <summary>
        /// Measurement for phase B
        /// </summary>
        private readonly IPQMeasurement _phaseB;

        /// <summary>
        /// Measurement for phase C
        /// </summary>
        private readonly IPQMeasurement _phaseC;

        /// <summary>
        /// Intrument settings form where we get the phase wiring
        /// </summary>
        private readonly PhaseWiring _wiring;

        /// <summary>
        /// PQ results for phase A
        /// </summary>
        private readonly PQCriteriaResult _resultA;

        /// <summary>
        /// PQ results for phase B
        /// </summary>
        private readonly PQCriteriaResult _resultB;

        /// <summary>
        /// PQ results for phase C
        /// </summary>
        private readonly PQCriteriaResult _resultC;

        /// <summary>
        /// Parameter string that will get written in the x
        /// </summary>
        private readonly string _parameter;

        /// <summary>
        /// Constructor for building the row
        /// </summary>
        /// <param name="phaseA">Measurement for phase A</param>
        /// <param name="phaseB">Measurement for phase B</param>
        /// <param name="phaseC">Measurement for phase C</param>
        /// <param name="wiring">Intrument settings form where we get the phase wiring</param>
        /// <param name="resultA">PQ results for phase A</param>
        /// <param name="resultB">PQ results for phase B</param>
        /// <param name="resultC">PQ results for phase C</param>
        /// <param name="parameter">Parameter string that will get written in the x</param>
        public ThreePhaseMinMaxRowBuilder(IPQMeasurement phaseA, IPQMeasurement phaseB, IPQMeasurement phaseC, PhaseWiring wiring, PQCriteriaResult resultA, PQCriteriaResult resultB, PQCriteriaResult resultC, string parameter)
        {
            _phaseA = phaseA;
            _phaseB = phaseB;
            _phaseC = phaseC;
            _wiring = wiring;
            _resultA = resultA;
            _resultB = resultB;
            _resultC = resultC;
            _parameter = parameter;
        }

        /// <summary>
        /// Build row
        /// </summary>
        /// <returns>Three phase min max row</returns>
        public ThreePhaseMinMaxRow Build()
        {
            // Phase A is always filled, so a null phase A measurement throws here.
            var result = new ThreePhaseMinMaxRow
            {
                Parameter = _parameter,

                MaximumA = EnumerableHelper.Max(_phaseA.AsArray),
                MinimumA = EnumerableHelper.Min(_phaseA.AsArray),
                MeanA = (float)_phaseA.AsArray.RootMeanSquare(),

                ProbabilityA = _resultA != null ? (float)_resultA.MaxPositiveError : float.NaN
            };

            // Single-phase rows leave the B and C fields at their defaults; any other wiring
            // requires B and C measurements to be non-null.
            if (_wiring != PhaseWiring.OneWire)
            {
                result.MaximumB = EnumerableHelper.Max(_phaseB.AsArray);
                result.MinimumB = EnumerableHelper.Min(_phaseB.AsArray);
                result.MeanB = (float)_phaseB.AsArray.RootMeanSquare();
                result.ProbabilityB = _resultB != null ? (float)_resultB.MaxPositiveError : float.NaN;

                result.MaximumC = EnumerableHelper.Max(_phaseC.AsArray);
                result.MinimumC = EnumerableHelper.Min(_phaseC.AsArray);
                result.MeanC = (float)_phaseC.AsArray.RootMeanSquare();
                result.ProbabilityC = _resultC != null ? (float)_resultC.MaxPositiveError : float.NaN;
            }

            // The GB limit comes from phase A's criteria only, and only when phase A had a result.
            if (!float.IsNaN(result.ProbabilityA))
            {
                result.GBValue = (float)_resultA.PQCriteria.MaxThreshold;
            }

            return result;
        }
    }
}
