/*
 * Holds a span on an axis as a lower and an upper value, together with the axis properties it
 * belongs to. All three stay settable after construction.
 */
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer {
    public class AxisRegionDefinition {
        private IAxisProperties _properties;
        private double _min;
        private double _max;

        public IAxisProperties Properties {
            get { return _properties; }
            set { _properties = value; }
        }

        public double Min {
            get { return _min; }
            set { _min = value; }
        }

        public double Max {
            get { return _max; }
            set { _max = value; }
        }

        /// <summary>
        /// Bounds are stored exactly as given, with no ordering check between min and max.
        /// </summary>
        public AxisRegionDefinition(IAxisProperties properties, double min, double max) {
            _properties = properties;
            _max = max;
            _min = min;
        }
    }
}
