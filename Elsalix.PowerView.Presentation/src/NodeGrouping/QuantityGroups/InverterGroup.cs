/*
 * A leaf group named by the localized inverter category, with a fixed inverter icon. Its quantity
 * list is every QuantityType value that PQConversion.IsInverterMeasurement accepts, computed once
 * when the group is constructed.
 */
using System;
using System.Drawing;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
    public class InverterGroup : QuantityLeafGroupNode
    {
        /// <summary>
        /// Holds every inverter quantity (PQConversion.IsInverterMeasurement).
        /// </summary>
        public InverterGroup()
            : base(Localization.GetQuantityCategory(QuantityCategory.Inverter),
                Enum.GetValues(typeof(QuantityType)).Cast<QuantityType>().Where(PQConversion.IsInverterMeasurement).ToArray())
        {
        }

        public override Bitmap GroupIcon
        {
            get
            {
                return Localization.GetSmallIconInverter();
            }
        }
    }
}
