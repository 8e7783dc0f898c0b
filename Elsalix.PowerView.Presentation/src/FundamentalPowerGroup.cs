/*
 * Builds the child nodes of the fundamental-power group for one power measurement method, using
 * the fundamental variants of the quantities such as p_f, q_f, s_f and pf_f. The constructor picks
 * one of three layouts. 3LL has four leaves and no filter entries. 3LN and 4LL put neutral-phase
 * entries into each leaf's filter list and add method-specific quantity types. Only 3LN adds a
 * fifth leaf for tan_f. A method matching none of the three adds no children. GroupName and
 * GroupIcon supply the group's own localized label and bitmap.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class FundamentalPowerGroup : MultipleGroupNodeGroup
    {
        #region Construction and destructions
        //Constructor with single record
        public FundamentalPowerGroup(PowerMeasurementMethodEnum measurementMethod)
        {
            //3LL

            if(measurementMethod == PowerMeasurementMethodEnum.Method3LL)
            {
                // 3LL: the active power leaf holds p_f and tf_f; icons are chosen by the base
                // quantity (p, q, s, pf), so all three layouts show the same icons.
                AddNode(new QuantityLeafGroupNode(Localization.GetGroupName("ActivePE"),
                                                  Localization.GetSmallIconByQuantity(this, QuantityType.p),
                                                  new [] {QuantityType.p_f, QuantityType.tf_f}));

                AddNode(new QuantityLeafGroupNode(Localization.GetGroupName("ReactivePE"),
                                                 Localization.GetSmallIconByQuantity(this, QuantityType.q),
                                                 new [] {QuantityType.q_f, QuantityType.q_fn}));

                // The apparent power leaf collects s_f together with pvaprms and svaprms; 3LN and
                // 4LL each add one more type to this list.
                AddNode(new QuantityLeafGroupNode(Localization.GetGroupName("ApparentPE"),
                                                 Localization.GetSmallIconByQuantity(this, QuantityType.s),
                                                 new [] {QuantityType.s_f, QuantityType.pvaprms, QuantityType.svaprms}));

                AddNode(new QuantityLeafGroupNode(Localization.GetGroupName("PowerFactor"),
                                             Localization.GetSmallIconByQuantity(this, QuantityType.pf),
                                             new [] {QuantityType.pf_f}));

                // This early return ends the 3LL layout; the 3LN and 4LL checks below could no
                // longer match.
                return;
            }

            //3LN

            if (measurementMethod == PowerMeasurementMethodEnum.Method3LN)
            {
                // 3LN: the leaf is held in a variable so it can receive a filter entry before
                // AddNode is called.
                var powerGroupActivePower = new QuantityLeafGroupNode(Localization.GetGroupName("ActivePE"),
                                                  Localization.GetSmallIconByQuantity(this, QuantityType.p),
                                                  new[] { QuantityType.p_f, QuantityType.tf_f });

                // Each 3LN leaf gets the neutral-phase entry of its main fundamental quantity in
                // its filter list before it is added.
                powerGroupActivePower.AddToFilterList(new QuantityInfo(QuantityType.p_f, PhaseType.Neutral));
                AddNode(powerGroupActivePower);

                // The reactive leaf adds q_f_c in 3LN, where 4LL adds q_f_ind instead.
                var powerGroupReactivePower = new QuantityLeafGroupNode(Localization.GetGroupName("ReactivePE"),
                                                  Localization.GetSmallIconByQuantity(this, QuantityType.q),
                                                  new[] { QuantityType.q_f, QuantityType.q_fn, QuantityType.q_f_c });

                powerGroupReactivePower.AddToFilterList(new QuantityInfo(QuantityType.q_f, PhaseType.Neutral));
                AddNode(powerGroupReactivePower);

                var powerGroupApparentPower = new QuantityLeafGroupNode(Localization.GetGroupName("ApparentPE"),
                                                  Localization.GetSmallIconByQuantity(this, QuantityType.s),
                                                  new[] { QuantityType.s_f, QuantityType.pvaprms, QuantityType.svaprms, QuantityType.s_f_h });

                // Three neutral-phase entries go into the apparent leaf's filter list, one each
                // for pvaprms, svaprms and s_f; s_f_h gets none.
                powerGroupApparentPower.AddToFilterList(new QuantityInfo(QuantityType.pvaprms, PhaseType.Neutral));
                powerGroupApparentPower.AddToFilterList(new QuantityInfo(QuantityType.svaprms, PhaseType.Neutral));
                powerGroupApparentPower.AddToFilterList(new QuantityInfo(QuantityType.s_f, PhaseType.Neutral));
                AddNode(powerGroupApparentPower);

                // 3LN pairs pf_f with pf_f_h.
                var powerGroupPowerFactor = new QuantityLeafGroupNode(Localization.GetGroupName("PowerFactor"),
                                             Localization.GetSmallIconByQuantity(this, QuantityType.pf),
                                             new[] { QuantityType.pf_f, QuantityType.pf_f_h });

                powerGroupPowerFactor.AddToFilterList(new QuantityInfo(QuantityType.pf_f, PhaseType.Neutral));
                AddNode(powerGroupPowerFactor);

                // The tangens leaf exists only in the 3LN layout and has no filter entry.
                AddNode(new QuantityLeafGroupNode(Localization.GetGroupName("Tangens"),
                                             Localization.GetSmallIconByQuantity(this, QuantityType.tan_f),
                                             new[] { QuantityType.tan_f }));
            }

            //4LL

            if (measurementMethod == PowerMeasurementMethodEnum.Method4LL)
            {
                // 4LL: the active leaf and its filter entry are the same as in 3LN.
                var powerGroupActivePower = new QuantityLeafGroupNode(Localization.GetGroupName("ActivePE"),
                                                  Localization.GetSmallIconByQuantity(this, QuantityType.p),
                                                  new[] { QuantityType.p_f, QuantityType.tf_f });

                powerGroupActivePower.AddToFilterList(new QuantityInfo(QuantityType.p_f, PhaseType.Neutral));
                AddNode(powerGroupActivePower);

                var powerGroupReactivePower = new QuantityLeafGroupNode(Localization.GetGroupName("ReactivePE"),
                                                  Localization.GetSmallIconByQuantity(this, QuantityType.q),
                                                  new[] { QuantityType.q_f, QuantityType.q_fn, QuantityType.q_f_ind });

                powerGroupReactivePower.AddToFilterList(new QuantityInfo(QuantityType.q_f, PhaseType.Neutral));
                AddNode(powerGroupReactivePower);

                // The fourth apparent type here is pvaprms_h rather than the s_f_h that 3LN uses;
                // the three filter entries match those of 3LN.
                var powerGroupApparentPower = new QuantityLeafGroupNode(Localization.GetGroupName("ApparentPE"),
                                                  Localization.GetSmallIconByQuantity(this, QuantityType.s),
                                                  new[] { QuantityType.s_f, QuantityType.pvaprms, QuantityType.svaprms, QuantityType.pvaprms_h });

                powerGroupApparentPower.AddToFilterList(new QuantityInfo(QuantityType.pvaprms, PhaseType.Neutral));
                powerGroupApparentPower.AddToFilterList(new QuantityInfo(QuantityType.svaprms, PhaseType.Neutral));
                powerGroupApparentPower.AddToFilterList(new QuantityInfo(QuantityType.s_f, PhaseType.Neutral));
                AddNode(powerGroupApparentPower);

                // 4LL pairs pf_f with ind_c_pf_f and, unlike 3LN, adds no tangens leaf after this
                // one.
                var powerGroupPowerFactor = new QuantityLeafGroupNode(Localization.GetGroupName("PowerFactor"),
                                             Localization.GetSmallIconByQuantity(this, QuantityType.pf),
                                             new[] { QuantityType.pf_f, QuantityType.ind_c_pf_f});

                powerGroupPowerFactor.AddToFilterList(new QuantityInfo(QuantityType.pf_f, PhaseType.Neutral));
                AddNode(powerGroupPowerFactor);
            }
        }
        #endregion
        

        #region Properties
        public override string GroupName
        {
            // The label is looked up under the key "Fundamental" on every read.
            get { return Localization.GetGroupName("Fundamental"); }
        }

        public override System.Drawing.Bitmap GroupIcon
        {
            get { return Properties.Resources.FundamentalYellow; }
        }
        #endregion
    }
}
