using System.Drawing;
using DravoTec.WinForms;
using DravoTec.WinForms.Annotation;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.ChartAnnotations
{
    /// <summary>
    /// Makes the chart object of a stored annotation: the shape its type names, tagged with the
    /// annotation, and formatted (colours, border, text, font) and placed (its corners projected
    /// to axis values) once it belongs to the chart.
    /// </summary>
    internal class AnnotationFactory : IAnnotationFactory
    {
        private readonly IBoundsProjection _projection;
        private readonly IAxisProjection _anchorAxes;
        private readonly IAxisProjection _chartAxes;

        /// <summary>
        /// anchorAxes are the axes of the annotations' anchor quantity, chartAxes the chart's own x and y axes.
        /// </summary>
        public AnnotationFactory(IBoundsProjection projection, IAxisProjection anchorAxes, IAxisProjection chartAxes)
        {
            _projection = projection;
            _anchorAxes = anchorAxes;
            _chartAxes = chartAxes;
        }

        public IAnnotationObjectPostFormatter CreateFrom(AxisAnnotation info)
        {
            return new PostFormatter(Create(info.Descriptor.Type), info, _projection, _anchorAxes, _chartAxes);
        }

        private static AnnotationObject Create(AnnotationType type)
        {
            switch (type)
            {
                case AnnotationType.Balloon:
                    return new AnnotationBalloon();
                case AnnotationType.TextBox:
                    return new AnnotationText();
                case AnnotationType.Circle:
                    return new AnnotationCircle();
                case AnnotationType.Arrow:
                case AnnotationType.Marker1:
                case AnnotationType.Marker2:
                    return new AnnotationArrow();
                default:
                    return new AnnotationRectangle();
            }
        }

        private class PostFormatter : IAnnotationObjectPostFormatter
        {
            private readonly AxisAnnotation _info;
            private readonly IBoundsProjection _projection;
            private readonly IAxisProjection _anchorAxes;
            private readonly IAxisProjection _chartAxes;

            public PostFormatter(AnnotationObject annotationObject, AxisAnnotation info, IBoundsProjection projection, IAxisProjection anchorAxes, IAxisProjection chartAxes)
            {
                AnnotationObject = annotationObject;
                AnnotationObject.Tag = info;
                _info = info;
                _projection = projection;
                _anchorAxes = anchorAxes;
                _chartAxes = chartAxes;
            }

            public AnnotationObject AnnotationObject { get; }

            public void ApplyFormatting()
            {
                AnnotationDescriptor descriptor = _info.Descriptor;
                if (!descriptor.BackColor.IsEmpty)
                    AnnotationObject.Color = descriptor.BackColor;
                if (!descriptor.Border.Color.IsEmpty)
                {
                    AnnotationObject.Border.Color = descriptor.Border.Color;
                    AnnotationObject.Border.Width = descriptor.Border.Width;
                    AnnotationObject.Border.Style = descriptor.Border.Style;
                }

                var text = AnnotationObject as AnnotationText;
                if (text != null)
                {
                    text.Text = descriptor.Text;
                    if (!string.IsNullOrEmpty(descriptor.Font.Name) && descriptor.Font.Size > 0)
                        text.Font = new Font(descriptor.Font.Name, descriptor.Font.Size, descriptor.Font.Style);
                    if (!descriptor.Font.Color.IsEmpty)
                        text.TextColor = descriptor.Font.Color;
                }

                Point<double> topLeft = ToChartAxes(_projection.GetTopLeftProjection(descriptor.Location));
                Point<double> bottomRight = ToChartAxes(_projection.GetRightBottomProjection(descriptor.Location, descriptor.Size));
                AnnotationObject.Attach(topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y);
            }

            /// <summary>
            /// The object is attached in values of the chart's own axes, so a value of the anchor's y axis (another
            /// pane's) is attached at its pixel position.
            /// </summary>
            private Point<double> ToChartAxes(Point<double> value)
            {
                return new Point<double>(value.X, _chartAxes.GetProjection(_anchorAxes.GetInverseProjection(value)).Y);
            }
        }
    }

    /// <summary>
    /// Pixel and axis value conversion for the axes of one chart.
    /// </summary>
    internal class CoordinateManager : ICoordinateManager
    {
        private readonly IChartData _chartData;

        public CoordinateManager(IChartData chartData)
        {
            _chartData = chartData;
        }

        public IPixelValueConverter GetTranslatorByAxisInfo(ISupportQuantityUnit axisInfo)
        {
            return new AxisPixelValueConverter(_chartData.FindAxisByQuantityUnit(axisInfo) ?? _chartData.Chart.AxisY);
        }

        public IPixelValueConverter GetTranslatorByAxisNumber(int no)
        {
            return new AxisPixelValueConverter(_chartData.GetYAxisByNumber(no) ?? _chartData.Chart.AxisY);
        }

        public IPixelValueConverter GetXAxisTranslator()
        {
            return new AxisPixelValueConverter(_chartData.Chart.AxisX);
        }

        private class AxisPixelValueConverter : IPixelValueConverter
        {
            private readonly Axis _axis;

            public AxisPixelValueConverter(Axis axis)
            {
                _axis = axis;
            }

            public double PixelToQuantity(int pixel) => _axis.PixelToValue(pixel);

            public int QuantityToPixel(double value) => _axis.ValueToPixel(value);
        }
    }

    /// <summary>
    /// Pixel positions of a chart to the values of the x axis and of one quantity's y axis, and
    /// back.
    /// </summary>
    internal class PixelToAxisProjection : IAxisProjection
    {
        private readonly IPixelValueConverter _x;
        private readonly IPixelValueConverter _y;

        public PixelToAxisProjection(ICoordinateManager coordinates, ISupportQuantityUnit axisInfo)
        {
            _x = coordinates.GetXAxisTranslator();
            _y = coordinates.GetTranslatorByAxisInfo(axisInfo);
        }

        /// <summary>
        /// The chart's own axes: the x axis and the first y axis.
        /// </summary>
        public PixelToAxisProjection(ICoordinateManager coordinates)
        {
            _x = coordinates.GetXAxisTranslator();
            _y = coordinates.GetTranslatorByAxisNumber(0);
        }

        public Point<double> GetProjection(Point<double> originalPosition)
        {
            return new Point<double>(_x.PixelToQuantity((int)originalPosition.X), _y.PixelToQuantity((int)originalPosition.Y));
        }

        public Point<double> GetInverseProjection(Point<double> projection)
        {
            return new Point<double>(_x.QuantityToPixel(projection.X), _y.QuantityToPixel(projection.Y));
        }
    }

    /// <summary>
    /// Bounds of an annotation anchored to axis values at both corners: its size holds the
    /// opposite corner in axis values, so it grows and shrinks with zoom.
    /// </summary>
    internal class AnchoredBoundsProjection : IBoundsProjection
    {
        public AnchoredBoundsProjection(ICoordinateManager coordinates, ISupportQuantityUnit axisInfo)
        {
        }

        public Point<double> GetTopLeftProjection(Point<double> topLeft) => topLeft;

        public Point<double> GetRightBottomProjection(Point<double> topLeft, Point<double> widthHeight) => widthHeight;
    }

    /// <summary>
    /// Bounds of an annotation anchored at its top left corner with a size in pixels, so it keeps
    /// its size on zoom: the opposite corner is the anchor's pixel position plus the size, in
    /// axis values.
    /// </summary>
    internal class FixedBoundsProjection : IBoundsProjection
    {
        private readonly PixelToAxisProjection _projection;

        public FixedBoundsProjection(ICoordinateManager coordinates, ISupportQuantityUnit axisInfo)
        {
            _projection = new PixelToAxisProjection(coordinates, axisInfo);
        }

        public Point<double> GetTopLeftProjection(Point<double> topLeft) => topLeft;

        public Point<double> GetRightBottomProjection(Point<double> topLeft, Point<double> widthHeight)
        {
            Point<double> pixels = _projection.GetInverseProjection(topLeft);
            return _projection.GetProjection(new Point<double>(pixels.X + widthHeight.X, pixels.Y + widthHeight.Y));
        }
    }
}
