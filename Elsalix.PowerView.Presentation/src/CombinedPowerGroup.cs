/*
 * Builds the child nodes of the combined-power group for one power measurement method. It creates
 * active power, reactive power, apparent power and power factor leaves, and gives each a localized
 * name, a small icon chosen by quantity and the quantity types it collects. All the logic is in
 * the constructor. The three method branches differ only in the extra quantity types attached to
 * each leaf and in which leaves get neutral-phase entries in their filter lists. A method matching
 * none of the three branches leaves the group with no children. GroupName and GroupIcon supply the
 * fixed label and bitmap of the group itself.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class CombinedPowerGroup : MultipleGroupNodeGroup
    {
        #region Construction and destructions
        //Constructor
        public CombinedPowerGroup(PowerMeasurementMethodEnum measurementMethod)
        {
            //3LL

            if(measurementMethod == PowerMeasurementMethodEnum.Method3LL)
            {
                // 3LL: the active power leaf collects p together with tf, the same pair that the
                // 3LN and 4LL branches use.
                AddNode(new QuantityLeafGroupNode(Localization.GetGroupName("ActivePE"),
                                                  Localization.GetSmallIconByQuantity(this, QuantityType.p), new [] {
                                                                                                             QuantityType.p, QuantityType.tf
                                             }));

                AddNode(new QuantityLeafGroupNode(Localization.GetGroupName("ReactivePE"),
                                                  Localization.GetSmallIconByQuantity(this, QuantityType.q),
                                                  new [] {QuantityType.q}));

                // In 3LL the apparent power leaf carries unbalance_s, while 3LN uses unbalance_s_h
                // and 4LL uses unbalance_s_h_capacitive in its place.
                QuantityLeafGroupNode powerGroupApparentPower = new QuantityLeafGroupNode(Localization.GetGroupName("ApparentPE"),
                                                                                           Localization.GetSmallIconByQuantity(this, QuantityType.s),
                                                                                           new [] {QuantityType.s, QuantityType.unbalance_s});
                // Puts the neutral-phase s entry into this leaf's filter list; every branch does
                // the same for its apparent power leaf.
                powerGroupApparentPower.AddToFilterList(new QuantityInfo(QuantityType.s, PhaseType.Neutral));
                AddNode(powerGroupApparentPower);

                // Unlike in 3LN and 4LL, the 3LL power factor leaf holds only pf and gets no
                // neutral-phase filter entry.
                QuantityLeafGroupNode powerGroupPowerFactor = new QuantityLeafGroupNode(Localization.GetGroupName("PowerFactor"),
                                                                                           Localization.GetSmallIconByQuantity(this, QuantityType.pf),
                                                                                           new [] {QuantityType.pf});
                AddNode(powerGroupPowerFactor);
                // Returning here stops the later method checks from running, though they could not
                // match anyway because measurementMethod is Method3LL.
                return;
            }

            //3LN

            if (measurementMethod == PowerMeasurementMethodEnum.Method3LN)
            {
                AddNode(new QuantityLeafGroupNode(Localization.GetGroupName("ActivePE"),
                                                  Localization.GetSmallIconByQuantity(this, QuantityType.p), new[] {
                                                                                                             QuantityType.p, QuantityType.tf
                                                                                                         }));

                // 3LN: the reactive leaf holds only q, as in 3LL, and is kept in a variable before
                // it is added.
                QuantityLeafGroupNode powerGroupReactivePower = new QuantityLeafGroupNode(Localization.GetGroupName("ReactivePE"),
                                                  Localization.GetSmallIconByQuantity(this, QuantityType.q),
                                                  new[] { QuantityType.q });
                AddNode(powerGroupReactivePower);

                QuantityLeafGroupNode powerGroupApparentPower = new QuantityLeafGroupNode(Localization.GetGroupName("ApparentPE"),
                                 Localization.GetSmallIconByQuantity(this, QuantityType.s),
                                 new[] { QuantityType.s, QuantityType.unbalance_s_h });
                powerGroupApparentPower.AddToFilterList(new QuantityInfo(QuantityType.s, PhaseType.Neutral));
                AddNode(powerGroupApparentPower);

                // The 3LN power factor leaf lists pf_h ahead of pf, and its filter list takes the
                // neutral-phase pf entry.
                QuantityLeafGroupNode powerGroupPowerFactor = new QuantityLeafGroupNode(Localization.GetGroupName("PowerFactor"),
                                 Localization.GetSmallIconByQuantity(this, QuantityType.pf),
                                 new[] { QuantityType.pf_h, QuantityType.pf });
                powerGroupPowerFactor.AddToFilterList(new QuantityInfo(QuantityType.pf, PhaseType.Neutral));
                AddNode(powerGroupPowerFactor);
            }

            //4LL

            if (measurementMethod == PowerMeasurementMethodEnum.Method4LL)
            {
                AddNode(new QuantityLeafGroupNode(Localization.GetGroupName("ActivePE"),
                                                  Localization.GetSmallIconByQuantity(this, QuantityType.p), new[] {
                                                                                                             QuantityType.p, QuantityType.tf
                                                                                                         }));

                // 4LL: the reactive leaf also collects q_h_capacitive, which neither of the other
                // layouts has.
                QuantityLeafGroupNode powerGroupReactivePower = new QuantityLeafGroupNode(Localization.GetGroupName("ReactivePE"),
                                  Localization.GetSmallIconByQuantity(this, QuantityType.q),
                                  new[] { QuantityType.q, QuantityType.q_h_capacitive });
                AddNode(powerGroupReactivePower);

                QuantityLeafGroupNode powerGroupApparentPower = new QuantityLeafGroupNode(Localization.GetGroupName("ApparentPE"),
                                                  Localization.GetSmallIconByQuantity(this, QuantityType.s),
                                                  new[] { QuantityType.s, QuantityType.unbalance_s_h_capacitive });
                powerGroupApparentPower.AddToFilterList(new QuantityInfo(QuantityType.s, PhaseType.Neutral));
                AddNode(powerGroupApparentPower);

                // 4LL pairs pf with pf_h_capacitive and, like 3LN, adds the neutral-phase pf entry
                // to the filter list.
                QuantityLeafGroupNode powerGroupPowerFactor = new QuantityLeafGroupNode(Localization.GetGroupName("PowerFactor"),
                                                  Localization.GetSmallIconByQuantity(this, QuantityType.pf),
                                                  new[] { QuantityType.pf_h_capacitive, QuantityType.pf});
                powerGroupPowerFactor.AddToFilterList(new QuantityInfo(QuantityType.pf, PhaseType.Neutral));
                AddNode(powerGroupPowerFactor);
            }
        }
        #endregion

        #region Properties
        public override string GroupName
        {
            // The label is looked up in the localization table under the key "Combined" on every
            // read.
            get { return Localization.GetGroupName("Combined"); }
        }
        
        public override System.Drawing.Bitmap GroupIcon
        {
            // A fixed bitmap from the project resources, used whatever the measurement method.
            get { return Properties.Resources.CombinedYellow; }
        }
        #endregion
    }
}
