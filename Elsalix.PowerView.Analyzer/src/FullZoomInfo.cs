using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer {
    /// <summary>
    /// Defines zoom information data for a full view (records, events, segments)
    /// This information is recorded for one of instances (items in <see cref="View"/> collection)
    /// and are aggregated from zoom info for X and all valid Y (armed) axes
    /// </summary>
    public class FullZoomInfo : ViewProperty {
        private AxisZoomInfo _xAxisInfo;
        private AxisZoomList _axesInfoList;

        /// <summary>
        /// Gets or sets the x axis info.
        /// </summary>
        /// <value>The X axis info.</value>
        public AxisZoomInfo XAxisInfo {
            get {
                return _xAxisInfo;
            }
            set {
                _xAxisInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets the y axes info list.
        /// </summary>
        /// <value>The Y axes info list.</value>
        public AxisZoomList AxesInfoList {
            get {
                return _axesInfoList;
            }
            set {
                _axesInfoList = value;
            }
        }

        /// <summary>
        /// The list and the X axis info are stored by reference, not copied.
        /// </summary>
        public FullZoomInfo(AxisZoomList list, AxisZoomInfo xAxisInfo) {
            _axesInfoList = list;
            _xAxisInfo = xAxisInfo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FullZoomInfo"/> class.
        /// Needed for Serialization support 
        /// </summary>
        public FullZoomInfo()
            : this(new AxisZoomList(), new AxisZoomInfo(QuantityInfo.Empty, UnitInfo.Empty)) {
            // Needed for serialization
        }

        protected override ViewProperty GetCopyAndRewireInternal(PQDataSingleRecord oldRec, PQDataSingleRecord newRec) {
            // The instance from the parameterless constructor already holds an empty list and an
            // empty X info; both are replaced below.
            var newZoomInfo = new FullZoomInfo();
            newZoomInfo.AxesInfoList = new AxisZoomList();
            foreach (AxisZoomInfo axisInfo in _axesInfoList) {
                // Every entry is copied so that zooming in the rewired view does not change this
                // view's stored zoom; the copies still share quantity and unit references.
                newZoomInfo.AxesInfoList.Add(axisInfo.GetDeepCopy());
            }
            newZoomInfo.XAxisInfo = _xAxisInfo.GetDeepCopy();
            return newZoomInfo;
        }

        public override PQ.IPropertyDescriptionNode GetPropertyDescriptionNode() {
            List<IPropertyDescriptionNode> lst = new List<IPropertyDescriptionNode>();
            lst.Add(new PropertyDescriptionNode(_xAxisInfo.ToString()));
            // X axis first, then each Y axis in list order, each shown through its ToString text.
            lst.AddRange(
                from info in _axesInfoList.Cast<AxisZoomInfo>()
                select new PropertyDescriptionNode(info.ToString())
                );
            return new PropertyDescriptionNode(this.Name, lst);
        }
    }
}
