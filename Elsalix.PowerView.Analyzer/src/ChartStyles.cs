using System.Drawing;
using System.Drawing.Drawing2D;
using DravoTec.WinForms;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;
using Chart = DravoTec.WinForms.Chart;

namespace Elsalix.PowerView.Analyzer
{
  /// <summary>
  /// every time chart needs to show something, Setup data are passed to him for conversion
  /// </summary>
  internal class ChartStyles
  {
    private readonly Chart _chart;
    public uint DefaultBackColor;
    public uint DefaultLineColor;

    private const int ColorGain = 25;
    private const int MaxRGBComponent = 230;

    public ChartStyles(object chart)
    {
      // chart must be a DravoTec Chart, because SetSeriesStyle reads _chart.Gallery.
      _chart = chart as Chart;
      string[] hexaColors = new string[]
        {
          "#3366cc", "#cd5c5c", "#739100", "#48d1cc",
          "#092c99", "#8b0000", "#295a11", "#008080", "#ff69b4", "#c71585",
          "#ff8c00",
          "#40b040"
        };
      uint[] colors = new uint[hexaColors.Length];
      uint[] areaColors = new uint[hexaColors.Length];
      uint[] areaColorsWithAlpha = new uint[hexaColors.Length];

      for (int i = 0; i < hexaColors.Length; i++)
      {
        Color lineColor = ColorTranslator.FromHtml(hexaColors[i]);  // #FF0000 etc.

        byte r = lineColor.R;
        byte g = lineColor.G;
        byte b = lineColor.B;
        // Components below 230 are raised by 25, so the result is at most 254 and fits a byte.
        // Alpha 128 is half transparent. Example: 100,150,240 becomes 125,175,240.
        Color backgroundColor = Color.FromArgb(128, (r < MaxRGBComponent ? r + ColorGain : r), (g < MaxRGBComponent ? g + ColorGain : g), (b < MaxRGBComponent ? b + ColorGain : b));

        
        colors[i] = (uint) ColorTranslator.ToOle(lineColor);
        areaColors[i] = (uint)ColorTranslator.ToOle(backgroundColor);
        
        // ToOle drops alpha, so a transparency byte of 0x28 is ORed into the top byte.
        areaColorsWithAlpha[i] = 0x28000000 | areaColors[i];
      }

      DefaultBackColor = (uint)(0x3c000000 | ColorTranslator.ToOle(ColorTranslator.FromHtml("#BFEBB8")));
      // Index 11 needs a palette of at least twelve entries.
      DefaultLineColor = colors[11];
    }


    /// <summary>
    /// sets fields for one Series, who actually doesn't have a number but index 0-11 
    /// </summary>
    public void SetSeriesStyle(int itemNo, ChannelAxis channelAxis, ValueMeasurement interval, ChartDataSetup setup)
    {
      Log.DebugWriteLine(this, "SetSeriesStyle start");
      // create standard series
      SeriesConfiguration series = new SeriesConfiguration(
        Localization.GetSymbolPhaseUnitInterval(interval, DisplayFormatting.PlainText),
        _chart.Gallery, channelAxis.Color);

      series.LineWidth = GetWidth(interval);
      series.AxisID = channelAxis.Properties.ActualAxisID;
      // it should be dependent on setting
      if (SettingsHelper<ViewOptions>.Current.Display.DisplayPowerAndEnergyUsingStepChart)
      {
        if (channelAxis.Intervals.QuantityInfo.QuantityCategory == QuantityCategory.Power ||
          channelAxis.Intervals.QuantityInfo.QuantityCategory == QuantityCategory.Energy)
          series.Gallery = DravoTec.WinForms.Gallery.Step;
      }
      // Average intervals are dotted, Max is dashed, and all others keep the default
      // style.
      if (IntervalTypeFilters.IsAvgOn(interval.IntervalType))
      {
        series.LineStyle = DashStyle.Dot;
      }
      else if (interval.IntervalType == IntervalType.RmsMax)
      {
        series.LineStyle = DashStyle.Dash;
      }
      setup.Series.Add(series);

      // field is something like "differently processed axis"
      setup.Fields.Add(new FieldMap("Field" + itemNo.ToString(), FieldUsage.Value));
      Log.DebugWriteLine(this, "SetSeriesStyle done");

    }

    /// <summary>
    /// fills BandSeries if exists - setup Y values
    /// </summary>
    public void SetBandAreaMin(int itemNo, ChannelAxis channelAxis, ValueMeasurement interval, ChartDataSetup setup)
    {
      Log.DebugWriteLine(this, "SetBandAreaMin");
      bool minRange = channelAxis.IsMinMaxRange;
      SeriesConfiguration bandSeries = new SeriesConfiguration(Localization.GetSymbolPhaseUnit(interval) + "(range)", Gallery.Area);
      bandSeries.Color = GetLighterColor(channelAxis.Color);
      Log.DebugWriteLine(this, "LineWidth/Style tic");

      // A min/max range band takes the interval's line width; any other band uses 1.
      if (minRange)
      {
        bandSeries.LineWidth = GetWidth(interval);
        bandSeries.AxisID = channelAxis.Properties.ActualAxisID;
        if (interval.IntervalType == IntervalType.RmsMin)
        {
          bandSeries.LineStyle = DashStyle.Dot;
        }
      }
      else
      {
        bandSeries.LineWidth = 1;
        bandSeries.AxisID = channelAxis.Properties.ActualAxisID;
      }

      setup.Series.Add(bandSeries);
      // The band's lower values come from this FromValue field; SetBandAreaMax adds the matching
      // Value field for the upper values.
      setup.Fields.Add(new FieldMap("Field" + itemNo.ToString(), FieldUsage.FromValue));
      Log.DebugWriteLine(this, "LineWidth/Style tac");
    }

    private static Color GetLighterColor(Color color)
    {
      byte r = color.R;
      byte g = color.G;
      byte b = color.B;
      return Color.FromArgb(128, (r < MaxRGBComponent ? r + ColorGain : r), (g < MaxRGBComponent ? g + ColorGain : g), (b < MaxRGBComponent ? b + ColorGain : b));
    }

    /// <summary>
    /// fills BandSeries if exists - setup Y2 values
    /// </summary>
    public static void SetBandAreaMax(int itemNo, ChartDataSetup setup)
    {
      setup.Fields.Add(new FieldMap("Field" + itemNo.ToString(), FieldUsage.Value));
    }


    private static short GetWidth(IPQMeasurementInfo pqCommonQuantityData)
    {
      // Average is drawn 1 wide; every other interval type is drawn 2 wide.
      if (pqCommonQuantityData.IntervalType == IntervalType.RmsAvg)
        return 1;
      return 2;
    }
  }
}
