// Stand-in's exports: writes rendered pages as PDF (one image per page, with the page's texts as an invisible,
// searchable text layer), HTML (text and images) or Word-readable RTF (text).
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Export
{
    internal static class StiExporter
    {
        public static void ExportPdf(StiReport report, string path)
        {
            var pages = report.RenderedPages.ToList();
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                var offsets = new List<long>();
                void Write(string text)
                {
                    var bytes = Encoding.ASCII.GetBytes(text);
                    stream.Write(bytes, 0, bytes.Length);
                }
                void BeginObject(int number)
                {
                    while (offsets.Count < number) offsets.Add(0);
                    offsets[number - 1] = stream.Position;
                    Write(number + " 0 obj\n");
                }

                Write("%PDF-1.4\n");
                // Objects: 1 catalog, 2 page tree, then per page: page, content, image.
                var kids = string.Join(" ", pages.Select((p, i) => (3 + i * 3) + " 0 R"));
                BeginObject(1);
                Write("<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
                BeginObject(2);
                Write("<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>\nendobj\n");
                const float toPoints = 72f / 100f;
                var width = StiPage.PageWidth * toPoints;
                var height = StiPage.PageHeight * toPoints;
                for (var i = 0; i < pages.Count; i++)
                {
                    var pageObject = 3 + i * 3;
                    byte[] jpeg;
                    int pixelWidth, pixelHeight;
                    // Each rendered page becomes one JPEG that fills the page, so the PDF holds no
                    // vector text or shapes; Stimulsoft's PDF export draws text and graphics as
                    // vectors instead.
                    using (var bitmap = StiPagePainter.ToBitmap(pages[i], 150))
                    using (var memory = new MemoryStream())
                    {
                        bitmap.Save(memory, ImageFormat.Jpeg);
                        jpeg = memory.ToArray();
                        pixelWidth = bitmap.Width;
                        pixelHeight = bitmap.Height;
                    }
                    var content = Latin1.GetBytes(FormattableString.Invariant($"q {width:0.##} 0 0 {height:0.##} 0 0 cm /Im0 Do Q\n") + TextLayer(pages[i], height, toPoints));
                    BeginObject(pageObject);
                    Write(FormattableString.Invariant($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {width:0.##} {height:0.##}] /Resources << /XObject << /Im0 {pageObject + 2} 0 R >> /Font << /F1 << /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >> >> >> /Contents {pageObject + 1} 0 R >>\nendobj\n"));
                    BeginObject(pageObject + 1);
                    Write("<< /Length " + content.Length + " >>\nstream\n");
                    stream.Write(content, 0, content.Length);
                    Write("endstream\nendobj\n");
                    BeginObject(pageObject + 2);
                    Write("<< /Type /XObject /Subtype /Image /Width " + pixelWidth + " /Height " + pixelHeight +
                          " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length " + jpeg.Length + " >>\nstream\n");
                    stream.Write(jpeg, 0, jpeg.Length);
                    Write("\nendstream\nendobj\n");
                }
                var xref = stream.Position;
                Write("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
                foreach (var offset in offsets)
                    Write(offset.ToString("0000000000") + " 00000 n \n");
                Write("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            }
        }

        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        /// <summary>
        /// The texts of the page at their places, drawn invisibly (render mode 3) over the page image, one line per row.
        /// </summary>
        private static string TextLayer(StiPage page, float height, float toPoints)
        {
            var layer = new StringBuilder();
            foreach (var item in page.Items.Where(x => !string.IsNullOrEmpty(x.Text)))
            {
                var size = item.Font.SizeInPoints;
                var x = (item.Bounds.X + 2) * toPoints;
                var y = height - (item.Bounds.Y + 2) * toPoints - size;
                layer.Append(FormattableString.Invariant($"BT 3 Tr /F1 {size:0.##} Tf {size * 1.2f:0.##} TL {x:0.##} {y:0.##} Td"));
                foreach (var line in item.Text.Replace("\r", "").Split('\n'))
                    layer.Append(" (").Append(EscapePdfString(line)).Append(") Tj T*");
                layer.Append(" ET\n");
            }
            return layer.ToString();
        }

        /// <summary>
        /// Characters outside Latin-1 come out as '?' in the hidden text layer, since only the
        /// standard Helvetica font is named; Stimulsoft's PDF export can embed fonts and keep such
        /// text.
        /// </summary>
        private static string EscapePdfString(string text)
        {
            var escaped = new StringBuilder();
            foreach (var c in text)
            {
                if (c == '\\' || c == '(' || c == ')') escaped.Append('\\').Append(c);
                else if (c < ' ' || c > '\u00ff') escaped.Append('?');
                else escaped.Append(c);
            }
            return escaped.ToString();
        }

        public static void ExportHtml(StiReport report, string path)
        {
            var html = new StringBuilder("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>")
                .Append(WebUtility.HtmlEncode(report.ReportName)).Append("</title></head><body>\n");
            foreach (var page in report.RenderedPages)
            {
                html.Append("<div style=\"position:relative;width:").Append(StiPage.PageWidth).Append("px;height:")
                    .Append(StiPage.PageHeight).Append("px;border:1px solid #ccc;margin:8px;font-family:Arial\">\n");
                foreach (var item in page.Items)
                {
                    var style = FormattableString.Invariant($"position:absolute;left:{item.Bounds.X}px;top:{item.Bounds.Y}px;width:{item.Bounds.Width}px;height:{item.Bounds.Height}px;");
                    if (item.Image != null)
                    {
                        using (var memory = new MemoryStream())
                        {
                            new System.Drawing.Bitmap(item.Image).Save(memory, ImageFormat.Png);
                            html.Append("<img style=\"").Append(style).Append("object-fit:contain\" src=\"data:image/png;base64,")
                                .Append(Convert.ToBase64String(memory.ToArray())).Append("\">\n");
                        }
                    }
                    if (item.Text != null)
                        html.Append("<div style=\"").Append(style).Append(FormattableString.Invariant($"font-size:{item.Font.SizeInPoints}pt;"))
                            .Append(item.Font.Bold ? "font-weight:bold;" : "").Append("\">")
                            .Append(WebUtility.HtmlEncode(item.Text).Replace("\n", "<br>")).Append("</div>\n");
                }
                html.Append("</div>\n");
            }
            File.WriteAllText(path, html.Append("</body></html>\n").ToString(), Encoding.UTF8);
        }

        public static void ExportRtf(StiReport report, string path)
        {
            var rtf = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}}\n");
            foreach (var page in report.RenderedPages)
            {
                // Text items flow as plain paragraphs, ordered top to bottom and then left to
                // right, so their positions, images and colours are lost; Stimulsoft's RTF export
                // keeps the page layout.
                foreach (var item in page.Items.Where(i => i.Text != null).OrderBy(i => i.Bounds.Y).ThenBy(i => i.Bounds.X))
                {
                    rtf.Append("\\pard\\fs").Append((int)(item.Font.SizeInPoints * 2)).Append(item.Font.Bold ? "\\b " : "\\b0 ");
                    foreach (var c in item.Text)
                    {
                        if (c == '\\' || c == '{' || c == '}') rtf.Append('\\').Append(c);
                        else if (c == '\n') rtf.Append("\\line ");
                        else if (c > 127) rtf.Append("\\u").Append((short)c).Append('?');
                        else rtf.Append(c);
                    }
                    rtf.Append("\\par\n");
                }
                rtf.Append("\\page\n");
            }
            File.WriteAllText(path, rtf.Append("}").ToString(), Encoding.ASCII);
        }
    }
}
