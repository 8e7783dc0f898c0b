using System.Xml.Serialization;
using DravoTec.WinForms;
using Elsalix.PowerView.Common.Fourier;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer {
    /// <summary>
    /// Zoom window for one quantity/unit axis; min and max are kept either absolute or as offsets
    /// from the axis minimum.
    /// </summary>
    public class AxisZoomInfo : ISupportQuantityUnit {
        private double _axisMinimum;
        private double _axisMaximum;
        private bool _zoomActive;
        private QuantityInfo _quantityInfo;
        private UnitInfo _unitInfo;

        /// <summary>
        /// Parameterless constructor kept for XML deserialization; quantity and unit stay null
        /// until the serializer sets them.
        /// </summary>
        protected AxisZoomInfo() {
            // Needed for deserialization
        }

        public AxisZoomInfo(QuantityInfo quantityInfo, UnitInfo unitInfo) {
            _quantityInfo = quantityInfo;
            _unitInfo = unitInfo;
        }

        public AxisZoomInfo(ISupportQuantityUnit quantityUnitInfo) {
            _quantityInfo = quantityUnitInfo.QuantityInfo;
            _unitInfo = quantityUnitInfo.UnitInfo;
        }

        public AxisZoomInfo(ISupportQuantityUnit quInfo, Axis chartAxis, double min, double max, bool relative)
            : this(quInfo) {
            SaveZoomState(chartAxis, min, max, relative);
        }

        /// <summary>
        /// Gets or sets the binary part of FFT harmonics axis minimum value
        /// </summary>
        /// <value>The axis minimum.</value>
        [XmlAttribute]
        public double AxisMinimum {
            get { return _axisMinimum; }
            set { _axisMinimum = value; }
        }

        /// <summary>
        /// Gets or sets the binary part of FFT harmonics axis maximum value
        /// </summary>
        /// <value>The axis maximum.</value>
        [XmlAttribute]
        public double AxisMaximum {
            get { return _axisMaximum; }
            set { _axisMaximum = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether zoom is active on the axis.
        /// </summary>
        /// <value><c>true</c> if zoom is active; otherwise, <c>false</c>.</value>
        [XmlAttribute]
        public bool ZoomActive {
            get { return _zoomActive; }
            set { _zoomActive = value; }
        }

        public QuantityInfo QuantityInfo {
            get {
                return _quantityInfo;
            }
            set {
                _quantityInfo = value;
            }
        }

        public UnitInfo UnitInfo {
            get {
                return _unitInfo;
            }
            set {
                _unitInfo = value;
            }
        }

        /// <summary>
        /// Determines whenether target quantity is considered to be same as source quantity
        /// for zoom information match.
        /// </summary>
        /// <param name="quantityInfo">The quantity info.</param>
        public bool IsSameInfoAs(ISupportQuantityUnit quantityInfo) {
            // Consider it as the same quantity if only phase of quantites are different
            // (like when grouping axes into one for easier readability)
            return AxisChannelGroupingManager.IsSameAxisQuantity(this, quantityInfo);
        }

        public void SaveZoomState(Axis chartAxis) {
            SaveZoomState(chartAxis, false);
        }

        public void SaveZoomState(Axis chartAxis, bool relative) {
            double min;
            double max;
            chartAxis.GetScrollView(out min, out max);
            SaveZoomState(chartAxis, min, max, relative);
        }

        public void SaveZoomState(Axis chartAxis, double min, double max, bool relative) {
            // A scroll view equal to the full axis range counts as no zoom; the stored min and max
            // then keep their previous values.
            if (min != chartAxis.Min || max != chartAxis.Max) {
                _zoomActive = true;
                _axisMinimum = min;
                _axisMaximum = max;
                // Relative storage applies only to formatted axes. Example: axis Min 50, view
                // 100..150 is stored as 50..100.
                if (relative && chartAxis.DataFormat.Format != AxisFormat.None) {
                    _axisMinimum -= chartAxis.Min;
                    _axisMaximum -= chartAxis.Min;
                }
            }
            else {
                _zoomActive = false;
            }
        }

        /// <summary>
        /// Restores the zoom of the axis.
        /// </summary>
        /// <param name="chartAxis">The chart axis.</param>
        public void RestoreZoom(Axis chartAxis) {
            RestoreZoom(chartAxis, false);
        }

        /// <summary>
        /// Restores the zoom of the axis.
        /// </summary>
        /// <param name="chartAxis">The chart axis.</param>
        /// <param name="relative">if set to <c>true</c> indicates that the zoom is relative from fundamental harmonics a.k.a. 50 Hz.</param>
        public void RestoreZoom(Axis chartAxis, bool relative) {
            if (_zoomActive) {
                double min = _axisMinimum;
                double max = _axisMaximum;

                Common.Log.DebugWriteLine(this, "Relative:   min= ", min.ToString("0000.00"),
                        "max= ", max.ToString("0000.00"));
                // With AxisFormat.None the stored values are applied to Zoom as they are, with no
                // translation or clamping.
                if (chartAxis.DataFormat.Format != AxisFormat.None) {
                    if (relative) {
                        // Translate min and max to absolute values
                        min += chartAxis.Min;
                        max += chartAxis.Min;
                        Common.Log.DebugWriteLine(this, "Translated: min= ", min.ToString("0000.00"),
                            "max= ", max.ToString("0000.00"));
                    }

                    // Clamping keeps a zoom saved on a wider data range inside the current axis.
                    // Example: stored 10..900 on an axis 0..500 becomes 10..500.
                    if (min < chartAxis.Min) {
                        min = chartAxis.Min;
                    }

                    if (max > chartAxis.Max) {
                        max = chartAxis.Max;
                    }

                    // An empty or inverted window after clamping means the saved zoom lies outside
                    // the current data, so the axis is shown unzoomed.
                    if (max <= min) {
                        chartAxis.ZoomOff();
                        return;
                    }
                }

                chartAxis.Zoom(min, max);

            }
            else {
                chartAxis.ZoomOff();
            }
        }

        public override string ToString() {
            // Throws if UnitInfo is null, for example on an instance from the parameterless
            // constructor that has not been filled in.
            return "Axis " + Localization.GetSymbolPhaseUnit(this.QuantityInfo, this.UnitInfo.Unit, this.UnitInfo.UnitPrefix) +
                " - Zoom " + (_zoomActive ? "Active (min=" + _axisMinimum + ", max=" + _axisMaximum + ")" : "Inactive");
        }

        public AxisZoomInfo GetDeepCopy() {
            // Shallow copy: the doubles and the flag are copied, while QuantityInfo and UnitInfo
            // references are shared with the source.
            return (AxisZoomInfo)this.MemberwiseClone();
        }
    }
}
