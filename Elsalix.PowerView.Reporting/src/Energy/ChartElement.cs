/*
 * Builds a Stimulsoft report section from a group header band holding one bold header text,
 * followed by a data band holding a single chart. The constructor creates the four components, and
 * AddChartWithHeader configures the header first, then the chart. It then appends both bands to
 * the report's first page. Every component is placed on page 0, so the report passed in must
 * already have a page when AddChartWithHeader runs.
 */
using System;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;

namespace Elsalix.PowerView.Reporting.Energy
{
    public class ChartElement
    {
        private StiGroupHeaderBand _groupHeaderBand;
        private StiText _headerText;
        private StiReport _stiReport;
        private StiDataBand _dataBand;

		public StiChart Chart { get; private set; }

		/// <summary>
		/// Only stores the report and creates the components; the first page is not read until
		/// AddChartWithHeader.
		/// </summary>
		public ChartElement(StiReport stiReport)
        {
            _stiReport = stiReport;

            _groupHeaderBand = new StiGroupHeaderBand();
			_headerText = new StiText();
            _dataBand = new StiDataBand();
			Chart = new StiChart();
        }

        public StiReport AddChartWithHeader(string hGlobName)
        {
            AddHeader(hGlobName);
            
            AddChart();

            // The header band comes first in the array, ahead of the data band that holds the
            // chart.
            _stiReport.Pages[0].Components.AddRange(new StiComponent[] { _groupHeaderBand, _dataBand });
            
            return _stiReport;
        }

		private void AddChart()
		{
            // Uses the same 19 by 11 rectangle as the data band, so the chart occupies the whole
            // band.
            Chart.ClientRectangle = new RectangleD(0, 0, 19, 11);
			((StiAxisArea)Chart.Area).XAxis.Labels.Angle = 30;

			CreateDataband();
            // Clearing first leaves the band holding only this chart if AddChart runs more than
            // once.
            _dataBand.Components.Clear();
			_dataBand.Components.AddRange(new StiComponent[] { Chart });
		}

        private void CreateDataband()
        {
            _dataBand.ClientRectangle = new RectangleD(0, 0, 19, 11);
            // A new GUID is generated on every call.
            _dataBand.Guid = Guid.NewGuid().ToString();
            // An empty array means no sort columns.
            _dataBand.Sort = new string[0];

            _dataBand.Border = new StiBorder(StiBorderSides.None, Color.Black, 1d, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            _dataBand.Brush = new StiSolidBrush(Color.Transparent);

            _dataBand.Page = _stiReport.Pages[0];
            _dataBand.Parent = _stiReport.Pages[0];
        }

        private void AddHeader(string hGlobName)
        {
            CreateHeaderBand();

            _headerText.AllowHtmlTags = true;
            _headerText.ClientRectangle = new RectangleD(0, 0, 19, 0.8);
            _headerText.DockStyle = StiDockStyle.Fill;
            _headerText.Text = "Get me sum text!";
            // The caller's name is applied to the header text as its globalized name.
            _headerText.GlobalizedName = hGlobName;
            _headerText.TextQuality = StiTextQuality.Wysiwyg;
            _headerText.Type = StiSystemTextType.DataColumn;
            _headerText.VertAlignment = StiVertAlignment.Center;

            _headerText.Border = new StiBorder(StiBorderSides.None, Color.FromArgb(255, 105, 105, 105), 1, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.FromArgb(255, 105, 105, 105)), false);
            _headerText.Brush = new StiSolidBrush(Color.Transparent);
            _headerText.Font = new Font("Calibri", 14, FontStyle.Bold);
            _headerText.Margins = new StiMargins(0, 0, 0, 0);
            _headerText.TextBrush = new StiSolidBrush(Color.Black);
            _headerText.TextOptions = new StiTextOptions(false, false, false, 0.0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);

            _headerText.Page = _stiReport.Pages[0];
            _headerText.Parent = _stiReport.Pages[0];
			
            // Clearing first leaves the header band holding only the header text if AddHeader runs
            // again.
            _groupHeaderBand.Components.Clear();
            _groupHeaderBand.Components.AddRange(new StiComponent[] { _headerText });
        }

        private void CreateHeaderBand()
        {
            // The band is 0.8 tall, matching the header text's height, and the text fills it
            // through DockStyle.Fill.
            _groupHeaderBand.ClientRectangle = new RectangleD(0, 0.4, 19, 0.8);
            _groupHeaderBand.Border = new StiBorder(StiBorderSides.None, Color.Black, 1d, StiPenStyle.Solid, false, 4, new StiSolidBrush(Color.Black), false);
            _groupHeaderBand.Brush = new StiSolidBrush(Color.Transparent);

            _groupHeaderBand.Page = _stiReport.Pages[0];
            _groupHeaderBand.Parent = _stiReport.Pages[0];
        }
    }
}
