/*
 * Shows records in a read-only grid, exposed through GridControl, whose StartTime column displays
 * the current culture's date and time with milliseconds.
 */
using DevExpress.Utils;
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.ViewControls
{
	public partial class RvcViewerV3 : UserControl, ISupportGridControl
	{
		public DevExpress.XtraGrid.GridControl GridControl => gcRvc;

		public RvcViewerV3()
		{
			InitializeComponent();
			SetDateTimePattern();
		}

		private void SetDateTimePattern()
		{
			var resultPattern = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " " +
								System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern;

			// Appends milliseconds after the seconds token, so "H:mm:ss" becomes "H:mm:ss.fff";
			// ":ss" is tried first so two-digit seconds stay whole.
			resultPattern = Regex.Replace(resultPattern, @"(:ss|:s)", "$1.fff");

			this.repositoryItemDateEdit1.DisplayFormat.FormatString = resultPattern;
		}
	}
}
