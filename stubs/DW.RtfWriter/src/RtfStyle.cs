// Stand-in for DW.RtfWriter's paragraph styles: the named styles a document offers, each written to the RTF style sheet.
namespace DW.RtfWriter
{
    public class RtfStyle
    {
        internal RtfStyle(int number, string name, float fontSize, bool bold, bool italic, float spaceAfter)
        {
            Number = number;
            Name = name;
            FontSize = fontSize;
            Bold = bold;
            Italic = italic;
            SpaceAfter = spaceAfter;
        }

        /// <summary>The style's number in the document's style sheet (\sN).</summary>
        internal int Number { get; }

        public string Name { get; }

        /// <summary>Size in points.</summary>
        public float FontSize { get; }

        public bool Bold { get; }

        public bool Italic { get; }

        /// <summary>Space after the paragraph, in points.</summary>
        public float SpaceAfter { get; }

        /// <summary>The RTF control words that switch to this style's formatting.</summary>
        internal string FormattingControls =>
            "\\s" + Number + "\\f0\\fs" + (int)System.Math.Round(FontSize * 2) + (Bold ? "\\b" : "") + (Italic ? "\\i" : "") +
            "\\sa" + (int)System.Math.Round(SpaceAfter * 20);
    }

    public class RtfStyles
    {
        internal RtfStyles()
        {
            Default = new RtfStyle(0, "Normal", 10, false, false, 0);
            Title = new RtfStyle(1, "Title", 20, true, false, 6);
            Subtitle = new RtfStyle(2, "Subtitle", 14, false, true, 6);
            FigureCaption = new RtfStyle(3, "Caption", 9, false, true, 3);
            TableHeaderCell = new RtfStyle(4, "Table Header", 10, true, false, 3);
        }

        public RtfStyle Default { get; }

        public RtfStyle Title { get; }

        public RtfStyle Subtitle { get; }

        public RtfStyle FigureCaption { get; }

        public RtfStyle TableHeaderCell { get; }

        internal RtfStyle[] All => new[] { Default, Title, Subtitle, FigureCaption, TableHeaderCell };
    }
}
