/*
 * Holds a cell's background and font colours, and lets XML serialization store them as HTML colour
 * strings through proxy properties while the Color properties are skipped by the serializer. A
 * shared Empty instance (white background, black font) stands for no formatting.
 */
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace Elsalix.PowerView.Analyzer.ViewSnapshots
{
    public class CellFormat
    {
        static readonly CellFormat _empty = new CellFormat(Color.White, Color.Black);

        Color _fontColor;

        public static CellFormat Empty
        {
            get { return _empty; }
        }

        public bool IsEmpty
        {
            // Compares by reference, so only the shared Empty instance counts; a copy of it, or a
            // new White-on-Black format, does not.
            get { return this == Empty; }
        }

        public static bool IsNullOrEmpty(CellFormat format)
        {
            return format == null || format == Empty;
        }

        [XmlIgnore]
        public Color CellColor { get; set; }

        /// <summary>
        /// Serialized proxy for CellColor; setting it parses the HTML string back through
        /// ColorTranslator, and it is hidden from property grids so only the Color shows.
        /// </summary>
        [XmlElement("CellColor")]
        [Browsable(false)]
        public string CellColorHtml
        {
            get
            {
                return ColorTranslator.ToHtml(CellColor);
            }
            set
            {
                CellColor = ColorTranslator.FromHtml(value);
            }
        }

        [XmlIgnore]
        public Color FontColor
        {
            get
            {

                return _fontColor;
            }
            set
            {
                _fontColor = value;
            }
        }

        [XmlElement("FontColor")]
        [Browsable(false)]
        public string FontColorHtml
        {
            get
            {
                return ColorTranslator.ToHtml(_fontColor);
            }
            set
            {
                _fontColor = ColorTranslator.FromHtml(value);
            }
        }

        public CellFormat()
        {

        }

        public CellFormat(Color color, Color fontColor)
        {
            CellColor = color;
            _fontColor = fontColor;
        }

        /// <summary>
        /// A shallow copy is enough because both values are Color structs; the copy is never
        /// reference-equal to Empty, so its IsEmpty is false.
        /// </summary>
        public CellFormat GetDeepCopy()
        {
            return (CellFormat)MemberwiseClone();
        }
    }
}
