// Stand-in for Stimulsoft.Report.StiOptions: process-wide viewer, export, appearance and localization settings read by the stand-in viewer and exports.
using System.Collections.Generic;
using System.Xml.Linq;

namespace Stimulsoft.Report
{
    public static class StiOptions
    {
        public static class Viewer
        {
            public static class Windows
            {
                public static bool ShowBookmarksPanel { get; set; } = true;
                public static bool ShowParametersButton { get; set; } = true;
                public static bool ShowFindTool { get; set; } = true;
                public static bool ShowContextMenu { get; set; } = true;
                public static bool ShowThumbsPanel { get; set; } = true;
                public static bool ShowEditorTool { get; set; } = true;
                public static bool ShowSelectTool { get; set; } = true;
                public static bool ShowPageDesignButton { get; set; } = true;
                public static bool ShowPageDeleteButton { get; set; } = true;
                public static bool ShowPageNewButton { get; set; } = true;
                public static bool ShowSaveDocumentFileButton { get; set; } = true;
                public static bool AllowAnimation { get; set; } = true;

                /// <summary>Which export formats the viewer's save menu offers.</summary>
                public static class Exports
                {
                    public static bool ShowBmp { get; set; } = true;
                    public static bool ShowCsv { get; set; } = true;
                    public static bool ShowDbf { get; set; } = true;
                    public static bool ShowDif { get; set; } = true;
                    public static bool ShowExcel { get; set; } = true;
                    public static bool ShowExcelXml { get; set; } = true;
                    public static bool ShowGif { get; set; } = true;
                    public static bool ShowHtml { get; set; } = true;
                    public static bool ShowHtml5 { get; set; } = true;
                    public static bool ShowJpeg { get; set; } = true;
                    public static bool ShowMetafile { get; set; } = true;
                    public static bool ShowMht { get; set; } = true;
                    public static bool ShowOds { get; set; } = true;
                    public static bool ShowOdt { get; set; } = true;
                    public static bool ShowPcx { get; set; } = true;
                    public static bool ShowPdf { get; set; } = true;
                    public static bool ShowPng { get; set; } = true;
                    public static bool ShowPowerPoint { get; set; } = true;
                    public static bool ShowRtf { get; set; } = true;
                    public static bool ShowSvg { get; set; } = true;
                    public static bool ShowSvgz { get; set; } = true;
                    public static bool ShowSylk { get; set; } = true;
                    public static bool ShowText { get; set; } = true;
                    public static bool ShowTiff { get; set; } = true;
                    public static bool ShowWord { get; set; } = true;
                    public static bool ShowXml { get; set; } = true;
                    public static bool ShowXps { get; set; } = true;
                }
            }
        }

        public static class Appearance
        {
            public static bool ShowFormsHelp { get; set; } = true;
        }

        public static class Export
        {
            public static class Word { public static bool RemoveEmptySpaceAtBottom { get; set; } = true; }
            public static class RichText { public static bool RemoveEmptySpaceAtBottom { get; set; } = true; }
            public static class Excel { public static bool RemoveEmptySpaceAtBottom { get; set; } = true; }
            public static class Html { public static bool RemoveEmptySpaceAtBottom { get; set; } = true; }
        }

        /// <summary>The viewer's own texts, loaded from a language file of &lt;Key&gt;Text&lt;/Key&gt; elements.</summary>
        public static class Localization
        {
            private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>();

            /// <summary>Reads every leaf element of the file; a missing or bad file throws.</summary>
            public static void Load(string fileName)
            {
                var document = XDocument.Load(fileName);
                lock (Texts)
                {
                    Texts.Clear();
                    foreach (var element in document.Descendants())
                    {
                        if (!element.HasElements)
                            Texts[element.Name.LocalName] = element.Value;
                    }
                }
            }

            /// <summary>The loaded text for the key, or the given English text.</summary>
            internal static string Get(string key, string english)
            {
                lock (Texts)
                    return Texts.TryGetValue(key, out var text) ? text : english;
            }
        }
    }
}
