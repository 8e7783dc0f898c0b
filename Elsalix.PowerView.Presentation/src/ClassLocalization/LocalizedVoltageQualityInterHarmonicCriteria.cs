/*
 * Adds an editable harmonic number to voltage quality criteria, writing it back into the
 * criteria's QuantityInfo.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.ClassLocalization
{
    public class LocalizedVoltageQualityInterHarmonicCriteria : LocalizedVoltageQualityCriteria
    {
        public int HarmonicNumber
        {
            get { return _criteria.QuantityInfo.HarmonicNumber; }
            set
            {
                // Zero or negative numbers are silently ignored; otherwise SetHarmonicNumber's
                // result replaces QuantityInfo.
                if (value > 0)
                {
                    _criteria.QuantityInfo = _criteria.QuantityInfo.SetHarmonicNumber(value);
                }
            }
        }
        public LocalizedVoltageQualityInterHarmonicCriteria(PQCriteria criteria)
            : base(criteria)
        {

        }

        public LocalizedVoltageQualityInterHarmonicCriteria()
        {
        }
    }
}
