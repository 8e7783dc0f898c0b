/*
 * Decides whether a vector fundamental interval set matches one wiring's phase type and phase
 * numbers, and describes the matching phases as text. The wiring-specific subclasses only pass in
 * those two values.
 */
using System.Linq;
using System.Text;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.Utils;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    internal class VfdFilterBase : IVfdFilter
    {
        private readonly PhaseType _pType;
        private readonly int[] _phaseNumbers;
        private const QuantityType QType = QuantityType.VectorFundamentalValues;

        public VfdFilterBase(PhaseType pType, int[] phaseNumbers)
        {
            _pType = pType;
            _phaseNumbers = phaseNumbers;
        }

        /// <summary>
        /// All three tests must pass: the phase type equals the configured one, the phase number is
        /// in the configured list, and the quantity type is VectorFundamentalValues. Any mismatch
        /// returns false.
        /// </summary>
        public bool IsSupported(MultipleIntervals intervals)
        {
            if (intervals.QuantityInfo.PhaseType != _pType)
            {
               return false;
            }

            if (_phaseNumbers.Contains(intervals.QuantityInfo.PhaseNumber) == false)
            {
               return false;
            }

            if (intervals.QuantityInfo.QuantityType != QuantityType.VectorFundamentalValues)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Joins the localized symbol of each configured phase with ", " between entries only. For
        /// example, {1, 2} yields two symbols and one separator, and an empty list yields an empty
        /// string.
        /// </summary>
        public string GetDescriptionSupported()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < _phaseNumbers.Length; i++)
            {
                var quantityInfo = new QuantityInfo(QType, _pType, _phaseNumbers[i]);
                sb.Append(Localization.GetSymbolPhase(quantityInfo));

                if (i != _phaseNumbers.Length - 1)
                {
                    sb.Append(", ");
                }
            }

            return sb.ToString();
        }
    }
}
