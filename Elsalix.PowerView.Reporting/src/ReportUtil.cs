/*
 * Shared helpers for Stimulsoft reports. They switch style fonts for Korean, map a power-quality
 * standard to its template file name, keep editable field values in one temporary file between
 * runs, and wrap text in the font tags used in report text.
 */
using System;
using System.Drawing;
using System.IO;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;
using Stimulsoft.Report;

namespace  Elsalix.PowerView.Reporting
{
	public static class ReportUtil
	{
		/// <summary>
		/// Only for the ko-KR culture does each style get Malgun Gothic, keeping its existing size
		/// and style. Any other culture leaves the styles unchanged.
		/// </summary>
		public static void UseLocalizedStyle(StiReport report)
		{
			foreach (StiStyle style in report.Styles)
			{
				if(Localization.CurrentCulture.Name.Equals("ko-KR"))
					style.Font = new Font("Malgun Gothic", style.Font.Size, style.Font.Style);
			}
		}

        /// <summary>
        /// None and Custom give an empty name, and any standard not listed throws
        /// NotImplementedException.
        /// </summary>
        public static string GetTemplateFileName(PQStandard standard){
            if(standard == PQStandard.GOST_R30_2012)
                return "GOST.mrt";
            else if(standard == PQStandard.EN50160)
                return "EN50160.mrt";
            else if (standard == PQStandard.Chinese)
                return "CHINESE.mrt";
            else if (standard == PQStandard.EVMENO)
                return "EVMENO.mrt";
            else if (standard == PQStandard.KOREAN)
                return "KOREAN.mrt";
            else if (standard == PQStandard.KOREAN_V2)
                return "KOREAN_V2.mrt";
            else if(standard == PQStandard.IEEE519)
                return "IEEE519.mrt";
            else if(standard == PQStandard.EnergyRecorder)
                return "ENERGY.mrt";
            else if (standard == PQStandard.None || standard == PQStandard.Custom)
                return "";
            else
                throw new NotImplementedException(); 
        }

        /// <summary>
        /// Reads the file written by SaveFields and then deletes it, so saved values are restored
        /// only once. Any failure, such as a missing file, is only logged. If loading throws, the
        /// delete is skipped and the file stays.
        /// </summary>
        public static void LoadFields(StiReport report)
        {
            try
            {
                report.LoadEditableFields(UserFolders.GetTemporaryFilePath("Temp", "rep_var", ".tmp"));
                File.Delete(UserFolders.GetTemporaryFilePath("Temp", "rep_var", ".tmp"));
            }
            catch (Exception e)
            {
                Log.DebugWriteLine("PV was unable to load report editable fields. " + e);
            }
        }

        public static void SaveFields(StiReport report)
        {
            try
            {
                report.SaveEditableFields(UserFolders.GetTemporaryFilePath("Temp", "rep_var", ".tmp"));
            }
            catch (Exception e)
            {
                Log.DebugWriteLine("PV was unable to save report editable fields. " + e);
            }
        }

        /// <summary>
        /// The result starts with a space before the bold tag.
        /// </summary>
        public static string TextBold(string str)
        {
            return " <b>" + str + "</b>";
        }

        public static string TextBlue(string str)
        {
            return "<font color=\"blue\">" + str + "</font>";
        }

        public static string TextRed(string str)
        {
            return "<font color=\"red\">" + str + "</font>";
        }

        /// <summary>
        /// For Color.FromArgb(255, 0, 0) and "x" this gives &lt;font
        /// color="rgb(255,0,0)"&gt;x&lt;/font&gt; followed by a trailing space. Alpha is ignored.
        /// </summary>
        public static string TextColorRGB(string str, Color color)
        {
            return String.Format("<font color=\"rgb({0},{1},{2})\">", color.R, color.G, color.B) + str + "</font> ";
        }

	}
}
