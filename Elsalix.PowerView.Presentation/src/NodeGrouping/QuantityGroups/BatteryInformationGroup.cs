/*
 * Leaf group that collects the battery temperature and battery level quantities under a localized
 * battery-info name, shown with the battery information icon.
 */
using System.Drawing;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
    public class BatteryInformationGroup : QuantityLeafGroupNode
    {
        public BatteryInformationGroup()
            : base(Localization.GetString("BatteryInfo"), null, PQ.QuantityType.BatteryTemperature, PQ.QuantityType.BatteryLevel)
        {}

        public override Bitmap GroupIcon
        {
            get { return Localization.GetSmallIconBatteryInformation(); }
        }
    }
}
