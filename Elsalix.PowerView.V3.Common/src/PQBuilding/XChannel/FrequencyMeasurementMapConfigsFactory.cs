/*
 * Picks the frequency map configuration from the interval. Values below 10 select
 * Frequency200MsMeasurementMapConfigs, and 10 or above select Frequency10SMeasurementMapConfigs.
 * Both receive the same navigator. Example: 9 gives the 200 ms variant, and 10 gives the 10 s
 * variant.
 */
using System.Xml.XPath;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    
    internal class FrequencyMeasurementMapConfigsFactory : IGetMapConfigs
    {
        #region private variable 

        private readonly int _interval;
        private readonly XPathNavigator _navigator;

        #endregion



        public FrequencyMeasurementMapConfigsFactory(XPathNavigator navigator, int interval)
        {
            _navigator = navigator;
            _interval = interval;
        }

        public BaseMapConfigs GetMapConfigs()
        {
            if (_interval < 10)
            {
                return new Frequency200MsMeasurementMapConfigs(_navigator);
            }

            return new Frequency10SMeasurementMapConfigs(_navigator);
        }
    }

}
