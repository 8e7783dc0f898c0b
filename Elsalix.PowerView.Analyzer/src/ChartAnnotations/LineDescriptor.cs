using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using DravoTec.WinForms;

namespace Elsalix.PowerView.Analyzer.ChartAnnotations
{
    /// <summary>
    /// Border line of an analyzer annotation, as stored in the view snapshot
    /// </summary>
    public class LineDescriptor
    {
        [XmlIgnore]
        public Color Color { get; set; }

        /// <summary>
        /// Color of the line in HTML format, used only for XML serialization.
        /// </summary>
        [XmlAttribute]
        public string LineColor
        {
            get { return ColorTranslator.ToHtml(Color); }
            set { Color = ColorTranslator.FromHtml(value); }
        }

        [XmlAttribute]
        public int Width { get; set; }

        [XmlAttribute]
        public DashStyle Style { get; set; }

        public void FromLine(Line line)
        {
            Color = line.Color;
            Width = line.Width;
            Style = line.Style;
        }

        public LineDescriptor GetDeepCopy()
        {
            return (LineDescriptor)MemberwiseClone();
        }
    }
}
