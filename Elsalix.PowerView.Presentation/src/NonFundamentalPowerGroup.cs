/*
 * Builds a fixed set of three non-fundamental power leaves: active, reactive and apparent. Each
 * leaf gets a localized name, an icon chosen by the base power quantity and the hunf-style
 * quantity types it collects. Unlike the fundamental and combined groups, this layout does not
 * depend on a power measurement method, and no filter entries are added.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class NonFundamentalPowerGroup : MultipleGroupNodeGroup
    {
        #region Construction and destructions
        /// <summary>
        /// The reactive leaf gathers three quantity types, the apparent leaf two and the active
        /// leaf one.
        /// </summary>
        public NonFundamentalPowerGroup()
        {
            // active power
            AddNode(new QuantityLeafGroupNode(Localization.GetGroupName("ActivePE"),
                                             Localization.GetSmallIconByQuantity(this, QuantityType.p),
                                             new[] {QuantityType.p_hunf}));

            // reactive power
            AddNode(new QuantityLeafGroupNode(Localization.GetGroupName("ReactivePE"),
                                             Localization.GetSmallIconByQuantity(this, QuantityType.q),
                                             new[] {QuantityType.q_hunf, QuantityType.q_hunf_c, QuantityType.q_hunf_ind}));

            // apparent power
            AddNode(new QuantityLeafGroupNode(Localization.GetGroupName("ApparentPE"),
                                             Localization.GetSmallIconByQuantity(this, QuantityType.s),
                                             new[] {QuantityType.s_hunf, QuantityType.svahrms}));
        }
        #endregion 

        #region Properties
        public override string GroupName
        {
            get { return Localization.GetGroupName("NonFundamental"); }
        }

        public override System.Drawing.Bitmap GroupIcon
        {
            get { return Properties.Resources.HarmonicslYellow; }
        }
        #endregion
    }
}
