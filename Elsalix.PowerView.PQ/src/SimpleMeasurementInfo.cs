/*
 * Holds a quantity, an interval type and a unit in readonly fields that are set once by the
 * constructor. It exposes them through get-only properties as an IPQMeasurementInfo.
 */
namespace Elsalix.PowerView.PQ
{
    public class SimpleMeasurementInfo : IPQMeasurementInfo
    {
        private readonly QuantityInfo _qInfo;
        private readonly UnitInfo _uInfo;
        private readonly IntervalType _iType;

        public QuantityInfo QuantityInfo
        {
            get
            {
                return _qInfo;
            }
        }

        public UnitInfo UnitInfo
        {
            get
            {
                return _uInfo;
            }
        }

        public IntervalType IntervalType
        {
            get
            {
                return _iType;
            }
        }

        /// <summary>
        /// The arguments come in the order quantity, interval, unit, and none of them is checked
        /// for null.
        /// </summary>
        public SimpleMeasurementInfo(QuantityInfo qInfo, IntervalType iType, UnitInfo uInfo)
        {
            _qInfo = qInfo;
            _iType = iType;
            _uInfo = uInfo;
        }
    }
}
