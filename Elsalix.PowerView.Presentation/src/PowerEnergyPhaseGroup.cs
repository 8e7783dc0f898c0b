/*
 * Builds the power-and-energy tree node from two child leaf groups, one per energy direction, each
 * given its own fixed array of quantity types. The display name and small icon are fetched from
 * Localization on each property read rather than stored.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Import and export receive the same thirteen quantities; only the order of the lists differs.
    /// </summary>
    public class PowerEnergyPhaseGroup : MultipleGroupNodeGroup
    {
        #region Construction and destruction
        /// <summary>
        /// Motor is added before Generator, and each call passes a newly created array to its
        /// EnergyDirectionLeafGroup.
        /// </summary>
        public PowerEnergyPhaseGroup()
        {
            // The import and export lists must be kept in step by hand when a quantity is added.
            AddNode(new EnergyDirectionLeafGroup(EnergyDirection.Motor, new [] {
                                                                          QuantityType.p, QuantityType.tf, QuantityType.q,
                                                                          QuantityType.q_f_c, QuantityType.q_h_capacitive, QuantityType.tf_plus,
                                                                          QuantityType.s, QuantityType.unbalance_s_h_capacitive, QuantityType.s_plus_h,
                                                                          QuantityType.pf, QuantityType.pf_h,
                                                                          QuantityType.pf_h_capacitive, QuantityType.pf_f
                                                                      }));
            
            // The Generator array holds the same thirteen entries but puts pf_h_capacitive ninth
            // instead of twelfth, ahead of s_plus_h, pf and pf_h. The other entries keep the Motor
            // order.
            AddNode(new EnergyDirectionLeafGroup(EnergyDirection.Generator, new [] {
                                                                          QuantityType.p, QuantityType.tf, QuantityType.q,
                                                                          QuantityType.q_f_c, QuantityType.q_h_capacitive, QuantityType.tf_plus,
                                                                          QuantityType.s, QuantityType.unbalance_s_h_capacitive, QuantityType.pf_h_capacitive,
                                                                          QuantityType.s_plus_h, QuantityType.pf,
                                                                          QuantityType.pf_h, QuantityType.pf_f
                                                                      }));
        }
        #endregion

        #region Properties
        public override string GroupName
        {
            // The "PowerEnergy" key is looked up on every get, so the text is whatever
            // Localization returns at that moment.
            get { return Localization.GetGroupName("PowerEnergy"); }
        }

        public override System.Drawing.Bitmap GroupIcon
        {
            // The bitmap comes straight from Localization, and this getter neither caches nor
            // disposes it.
            get { return Localization.GetSmallIconIpPowerEnergy(); }
        }
        #endregion
    }
}
