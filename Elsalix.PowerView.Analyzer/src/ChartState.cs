/*
 * Exposes an axis zoom tracker's zoom flag through IChartState. Pan always reads false and ignores
 * writes.
 */
using Elsalix.PowerView.Analyzer.ViewControls;

namespace Elsalix.PowerView.Analyzer {
    class ChartState : IChartState {
        private readonly AxisZoomTracker _axisZoomManager;

        public ChartState(AxisZoomTracker zoomManager) {
            _axisZoomManager = zoomManager;
        }

        /// <summary>
        /// Passes straight through to the tracker and keeps no copy of the flag.
        /// </summary>
        public bool Zoom {
            get { 
                return _axisZoomManager.ZoomActive; 
            }
            set { 
                _axisZoomManager.ZoomActive = value;
            }
        }

        public bool Pan {
            get { 
                return false;
            }
            set {
            }
        }
    }
}
