// Stand-in for DW.RtfWriter.RtfDocument: collects styled paragraphs and pictures and writes them as a real RTF document.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace DW.RtfWriter
{
    public class RtfDocument
    {
        private readonly List<(string text, RtfStyle style, Image image)> _paragraphs = new List<(string, RtfStyle, Image)>();

        public RtfStyles Styles { get; } = new RtfStyles();

        /// <summary>Adds an empty paragraph.</summary>
        public void AddParagraph()
        {
            AddParagraph("", Styles.Default);
        }

        public void AddParagraph(string text)
        {
            AddParagraph(text, Styles.Default);
        }

        /// <summary>Adds a paragraph in the given style; line breaks in the text become RTF line breaks.</summary>
        public void AddParagraph(string text, RtfStyle style)
        {
            _paragraphs.Add((text ?? "", style ?? Styles.Default, null));
        }

        /// <summary>Adds a paragraph holding the picture (written as PNG data).</summary>
        public void AddImage(Image image)
        {
            _paragraphs.Add(("", Styles.Default, (Image)image.Clone()));
        }

        public string ToRtf()
        {
            var rtf = new StringBuilder();
            rtf.Append("{\\rtf1\\ansi\\ansicpg1252\\deff0\\uc1");
            rtf.Append("{\\fonttbl{\\f0\\fswiss\\fcharset0 Arial;}}");
            rtf.Append("{\\stylesheet");
            foreach (var style in Styles.All)
                rtf.Append("{").Append(style.FormattingControls).Append(' ').Append(Escape(style.Name)).Append(";}");
            rtf.Append("}\r\n");

            foreach (var (text, style, image) in _paragraphs)
            {
                rtf.Append("\\pard\\plain").Append(style.FormattingControls).Append(' ');
                if (image != null)
                    AppendPicture(rtf, image);
                rtf.Append(Escape(text.Replace("\r\n", "\n").Replace('\r', '\n')));
                rtf.Append("\\par\r\n");
            }

            rtf.Append("}");
            return rtf.ToString();
        }

        /// <summary>Writes the picture as a \pict group with PNG data in hex; its goal size is its pixel size at 96 dpi.</summary>
        private static void AppendPicture(StringBuilder rtf, Image image)
        {
            byte[] png;
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                png = stream.ToArray();
            }
            rtf.Append("{\\pict\\pngblip\\picw").Append(image.Width).Append("\\pich").Append(image.Height)
               .Append("\\picwgoal").Append(image.Width * 15).Append("\\pichgoal").Append(image.Height * 15).Append("\r\n");
            foreach (var b in png)
                rtf.Append(b.ToString("x2"));
            rtf.Append('}');
        }

        /// <summary>Escapes RTF's special characters; text beyond ASCII is written as \uN? escapes.</summary>
        private static string Escape(string text)
        {
            var escaped = new StringBuilder(text.Length);
            foreach (var c in text)
            {
                switch (c)
                {
                    case '\\': escaped.Append("\\\\"); break;
                    case '{': escaped.Append("\\{"); break;
                    case '}': escaped.Append("\\}"); break;
                    case '\n': escaped.Append("\\line "); break;
                    case '\t': escaped.Append("\\tab "); break;
                    default:
                        if (c < 0x80)
                            escaped.Append(c);
                        else
                            escaped.Append("\\u").Append((short)c).Append('?');
                        break;
                }
            }
            return escaped.ToString();
        }
    }
}
