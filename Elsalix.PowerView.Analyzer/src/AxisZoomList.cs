/*
 * Keeps the saved zoom states of a chart's axes in a list and looks one up by the quantity and
 * unit of an axis.
 */
using System.Collections.Generic;
using DravoTec.WinForms;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer {
    /// <summary>
    /// Advanced <see cref="List&lt;T&gt;"/> descendant to be used for <see cref="AxisZoomInfo"/> object management
    /// </summary>
    public class AxisZoomList : List<AxisZoomInfo> {
        /// <summary>
        /// Returns the first entry, in list order, that IsSameInfoAs accepts, or null when none
        /// match or the list is empty.
        /// </summary>
        public AxisZoomInfo FindZoomInfoByQuantity(ISupportQuantityUnit quantityInfo) {
            foreach (var axisZoomInfo in this) {
                if (axisZoomInfo.IsSameInfoAs(quantityInfo)) {
                    return axisZoomInfo;
                }
            }
            return null;
        }

        public AxisZoomList() {
        }

        public AxisZoomList(IEnumerable<AxisZoomInfo> source)
            : base(source) {
        }
    }
}
