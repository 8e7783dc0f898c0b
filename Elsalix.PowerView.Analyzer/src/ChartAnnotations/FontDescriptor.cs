using System.Drawing;
using System.Xml.Serialization;

namespace Elsalix.PowerView.Analyzer.ChartAnnotations
{
    /// <summary>
    /// Font of an analyzer annotation, as stored in the view snapshot
    /// </summary>
    public class FontDescriptor
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public float Size { get; set; }

        [XmlAttribute]
        public FontStyle Style { get; set; }

        /// <summary>
        /// Color of the text
        /// </summary>
        [XmlIgnore]
        public Color Color { get; set; }

        /// <summary>
        /// Color of the text in HTML format, used only for XML serialization.
        /// </summary>
        [XmlAttribute]
        public string TextColor
        {
            get { return ColorTranslator.ToHtml(Color); }
            set { Color = ColorTranslator.FromHtml(value); }
        }

        public void FromFont(Font font)
        {
            Name = font.Name;
            Size = font.Size;
            Style = font.Style;
        }

        public FontDescriptor GetDeepCopy()
        {
            return (FontDescriptor)MemberwiseClone();
        }
    }
}
