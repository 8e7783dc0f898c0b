/*
 * Builds small HTML fragments for report text: bold, superscript, subscript and font-colour
 * wrappers, plus pass/fail status strings in dark red or forest green. The colour helpers all
 * funnel into one of the TextColorRGB overloads.
 */
using System.Drawing;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Reporting.Common
{
    public static class HtmlHelper
    {
        public static string TextBold(string str)
        {
            // Unlike the sub- and superscript wrappers, this result begins with a space.
            return $" <b>{str}</b>";
        }

        public static string TextSuperscript(string str)
        {
            return $"<sup>{str}</sup>";
        }

        public static string TextSubscript(string str)
        {
            return $"<sub>{str}</sub>";
        }

        public static string TextBlue(string str)
        {
            return TextColorRGB(str, Color.Blue);
        }

        public static string TextRed(string str)
        {
            return TextColorRGB(str, Color.Red);
        }

        public static string TextColorRGB(string str, Color color)
        {
            // Only the R, G and B channels are written, so alpha is dropped. A trailing space
            // follows the closing tag; for example, red gives <font color="rgb(255,0,0)">x</font>
            // with a space after it.
            return $"<font color=\"rgb({color.R},{color.G},{color.B})\">" + str + "</font> ";
        }

        public static string TextColorRGB(string str, string rgb)
        {
            // The rgb text is inserted exactly as given, with no quotes added around it.
            return $"<font color=" + rgb + ">" + str + "</font> ";
        }

        public static string ColoredStatusString(bool? state)
        {
            // A null state yields an empty string, with no status text at all.
            if (!state.HasValue)
            {
                return "";
            }

            if (!state.Value)
            {
                // The Failed and Passed labels come from the localization keys ReportFailed and
                // ReportPassed.
                return TextColorRGB(Localization.GetString("ReportFailed"), Color.DarkRed);
            }

            return TextColorRGB(Localization.GetString("ReportPassed"), Color.ForestGreen);
        }

        public static string ColoredStatusString(this string text, bool? state)
        {
            // A null state discards the given text and returns an empty string.
            if (!state.HasValue)
            {
                return "";
            }

            if (!state.Value)
            {
                return TextColorRGB(text, Color.DarkRed);
            }

            return TextColorRGB(text, Color.ForestGreen);
        }
    }
}
