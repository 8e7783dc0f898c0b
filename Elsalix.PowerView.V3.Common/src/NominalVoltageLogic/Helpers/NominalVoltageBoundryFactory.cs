/*
 * Picks the boundary for a voltage ratio. A ratio of exactly 1 goes to the ratio-one factory and
 * is returned as it is. Any other ratio, zero and negatives included, goes to the larger-ratio
 * factory, whose End is capped.
 */
using Elsalix.PowerView.V3.Common.NominalVoltageLogic.Base;

namespace Elsalix.PowerView.V3.Common.NominalVoltageLogic.Helpers
{
    public class NominalVoltageBoundryFactory : INominalVoltageBoundryFactory
    {
        /// <summary>
        /// Only End of this value is read, as a cap of 990 000.
        /// </summary>
        private readonly NominalVoltageBoundryInfo _maxBoundryInfo = new NominalVoltageBoundryInfo(200f * 1000, 990f * 1000);
        private readonly INominalVoltageBoundryFactory _ratioOneFactory;
        private readonly INominalVoltageBoundryFactory _ratioMoreThanOneFactory;

        public NominalVoltageBoundryFactory(INominalVoltageBoundryFactory ratioOneFactory, INominalVoltageBoundryFactory ratioMoreThanOneFactory)
        {
            _ratioOneFactory = ratioOneFactory;
            _ratioMoreThanOneFactory = ratioMoreThanOneFactory;
        }

        public NominalVoltageBoundryInfo Create(int voltageRatio, float deltaStar)
        {
            if (voltageRatio == 1)
            {
                return _ratioOneFactory.Create(voltageRatio, deltaStar);
            }
            var boundryInfo = _ratioMoreThanOneFactory.Create(voltageRatio, deltaStar);
            // Ratio 1000 with deltaStar 1 gives 50 000 to 1 000 000, which is capped to 50 000 to
            // 990 000; ratio 2 gives 100 to 2 000 and passes through.
            if (boundryInfo.End > _maxBoundryInfo.End)
            {
                return new NominalVoltageBoundryInfo(boundryInfo.Start, _maxBoundryInfo.End);
            }
            return boundryInfo;
        }
    }
}
