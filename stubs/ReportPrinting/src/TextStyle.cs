// Stand-in for ReportPrinting.TextStyle: the font, colour and spacing of a text section.
using System.Drawing;

namespace ReportPrinting
{
    public class TextStyle
    {
        public TextStyle(Font font, Color color, float spaceAfter)
        {
            Font = font;
            Color = color;
            SpaceAfter = spaceAfter;
        }

        public static TextStyle Heading1 { get; } = new TextStyle(new Font("Arial", 14f, FontStyle.Bold), Color.Black, 8f);

        public static TextStyle TableHeader { get; } = new TextStyle(new Font("Arial", 10f, FontStyle.Bold), Color.Black, 4f);

        public Font Font { get; }

        public Color Color { get; }

        /// <summary>Space below the text, in the page's units (hundredths of an inch).</summary>
        public float SpaceAfter { get; }
    }
}
