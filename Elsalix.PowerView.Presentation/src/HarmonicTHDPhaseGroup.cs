/*
 * Groups harmonic data under one node named by the localization key "HarmTHD". It has child leaves
 * for voltage and current harmonics, and it passes the thd_f, thd_fn and thd_rms quantity types to
 * the base.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class HarmonicTHDPhaseGroup : MultipleGroupOrQuantityLeafGroup
    {
        // Constructor
        public HarmonicTHDPhaseGroup()
            : base(GetGroups(), Localization.GetGroupName("HarmTHD"), new QuantityType[]
            {
                QuantityType.thd_f,
                QuantityType.thd_fn,
                QuantityType.thd_rms
            })
        {
        }

        #region Class members
        /// <summary>
        /// This method is static because it is called from the base-constructor argument list,
        /// where instance members cannot be used.
        /// </summary>
        private static List<DataNode> GetGroups()
        {
            var list = new List<DataNode>
                       {
                           new QuantityLeafGroupNode(QuantityType.u_harmonics),
                           new QuantityLeafGroupNode(QuantityType.i_harmonics)
                       };
            return list;
        }

        #endregion

        #region Properties
        public override System.Drawing.Bitmap GroupIcon
        {
            get { return Localization.GetSmallIconIpByQuantity(QuantityType.u_harmonics); }
        }
        #endregion
    }
}
