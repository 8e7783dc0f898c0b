// Stand-in for Stimulsoft.Report.Chart's object model: series, axes, constant lines, strips and their styling, as the program sets them.
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    public interface IStiSeries
    {
        string ArgumentDataColumn { get; set; }
        string ValueDataColumn { get; set; }
        string CoreTitle { get; set; }
        string TitleValue { get; set; }
        bool ShowShadow { get; set; }
        StiChart Chart { get; set; }
    }

    public interface IStiBaseLineSeries : IStiSeries
    {
        Color LineColor { get; set; }
        StiLineMarker LineMarker { get; set; }
        StiMarker Marker { get; set; }
        StiSeriesLabels SeriesLabels { get; set; }
        StiSeriesTopN TopN { get; set; }
    }

    public interface IStiSteppedLineSeries : IStiBaseLineSeries
    {
    }

    public interface IStiClusteredColumnSeries : IStiSeries
    {
        StiBrush Brush { get; set; }
        Color BorderColor { get; set; }
    }

    public abstract class StiSeries : IStiSeries
    {
        public string ArgumentDataColumn { get; set; }
        public string ValueDataColumn { get; set; }
        public string CoreTitle { get; set; }
        public string TitleValue { get; set; }
        public bool ShowShadow { get; set; }
        public bool ShowNulls { get; set; } = true;
        public string DrillDownPageGuid { get; set; }
        public StiChart Chart { get; set; }
        public StiSeriesLabels SeriesLabels { get; set; }
        public StiSeriesTopN TopN { get; set; }
        public StiTrendLine TrendLine { get; set; }

        /// <summary>When set, the chart's style (its palette) colours the series instead of the series' own colour.</summary>
        public bool AllowApplyStyle { get; set; }

        /// <summary>Legend text: the title, or the value column.</summary>
        internal string LegendText => !string.IsNullOrEmpty(TitleValue) ? TitleValue : CoreTitle ?? ValueDataColumn ?? "";
    }

    public class StiLineSeries : StiSeries, IStiBaseLineSeries
    {
        public Color LineColor { get; set; } = Color.SteelBlue;
        public Color LineColorNegative { get; set; } = Color.Firebrick;
        public float LineWidth { get; set; } = 1.5f;
        public StiLineMarker LineMarker { get; set; }
        public StiMarker Marker { get; set; }
    }

    /// <summary>A line drawn in steps: each value holds until the next argument.</summary>
    public class StiSteppedLineSeries : StiLineSeries, IStiSteppedLineSeries
    {
    }

    public class StiClusteredColumnSeries : StiSeries, IStiClusteredColumnSeries
    {
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.SteelBlue);
        public Color BorderColor { get; set; } = Color.Gray;
    }

    /// <summary>Columns whose values stack on those of the earlier stacked series.</summary>
    public class StiStackedColumnSeries : StiClusteredColumnSeries
    {
    }

    public class StiPieSeries : StiSeries
    {
        public StiBrush Brush { get; set; }
        public Color BorderColor { get; set; } = Color.White;
    }

    public class StiSeriesCollection : List<IStiSeries>
    {
    }

    public class StiMarker
    {
        public Color BorderColor { get; set; }
        public StiBrush Brush { get; set; }
        public float Size { get; set; } = 6;
        public bool Visible { get; set; } = true;
    }

    public class StiLineMarker : StiMarker
    {
    }

    public abstract class StiSeriesLabels
    {
        public Color BorderColor { get; set; }
        public Color LabelColor { get; set; }
        public Size MarkerSize { get; set; }
        public string ValueTypeSeparator { get; set; }
        public StiBrush Brush { get; set; }
        public Font Font { get; set; }
        public StiChart Chart { get; set; }
        public bool Visible { get; set; }
    }

    public class StiCenterAxisLabels : StiSeriesLabels
    {
    }

    /// <summary>
    /// Empty in this stub, so a series' top-N settings are only a reference here; Stimulsoft's
    /// StiSeriesTopN carries the settings that keep only the largest values, such as its mode and
    /// count.
    /// </summary>
    public class StiSeriesTopN
    {
    }

    public abstract class StiTrendLine
    {
        public Color LineColor { get; set; }
        public bool ShowShadow { get; set; }
    }

    public class StiTrendLineNone : StiTrendLine
    {
    }

    public interface IStiConstantLines
    {
        string AxisValue { get; set; }
    }

    /// <summary>A fixed line across the plot at one axis value.</summary>
    public class StiConstantLines : IStiConstantLines
    {
        public enum StiOrientation { Horizontal, Vertical }

        public string Text { get; set; } = "";
        public bool AllowApplyStyle { get; set; } = true;
        public bool TitleVisible { get; set; } = true;
        public string AxisValue { get; set; } = "0";
        public Color LineColor { get; set; } = Color.Red;
        public StiOrientation Orientation { get; set; }
        public float LineWidth { get; set; } = 1;
    }

    public class StiConstantLinesCollection : List<IStiConstantLines>
    {
    }

    /// <summary>A shaded band of the plot between two axis values.</summary>
    public class StiStrips
    {
        public enum StiOrientation { Horizontal, Vertical }

        public StiOrientation Orientation { get; set; }
        public string MinValue { get; set; } = "0";
        public string MaxValue { get; set; } = "0";
        public bool ShowBehind { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool TitleVisible { get; set; }
        public string Text { get; set; } = "";
        public StiBrush StripBrush { get; set; } = new StiSolidBrush(Color.FromArgb(60, 144, 238, 144));
    }

    public class StiStripsCollection : List<StiStrips>
    {
    }

    public class StiLegend
    {
        /// <summary>Number of legend columns; 0 puts all entries in one row.</summary>
        public int Columns { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class StiChartTitle
    {
        public string Text { get; set; } = "";
        public Font Font { get; set; } = new Font("Arial", 10f, FontStyle.Bold);
        public bool Visible { get; set; } = true;
    }

    public class StiAxisLabels
    {
        public float Step { get; set; }
        public float Angle { get; set; }
        public string Format { get; set; } = "";
        public Font Font { get; set; } = new Font("Arial", 7f);
    }

    public class StiAxisTicks
    {
        public float Step { get; set; }
    }

    public class StiAxisTitle
    {
        public string Text { get; set; } = "";
        public Font Font { get; set; } = new Font("Arial", 8f);
    }

    public class StiAxisRange
    {
        public StiAxisRange(bool auto, double minimum, double maximum)
        {
            Auto = auto;
            Minimum = minimum;
            Maximum = maximum;
        }

        public bool Auto { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; }
    }

    public class StiAxis
    {
        internal StiAxis(StiAxisArea area)
        {
            Area = area;
        }

        public StiAxisArea Area { get; }
        public StiAxisLabels Labels { get; set; } = new StiAxisLabels();
        public StiAxisTicks Ticks { get; set; } = new StiAxisTicks();
        public StiAxisTitle Title { get; set; } = new StiAxisTitle();
        public StiAxisRange Range { get; set; } = new StiAxisRange(true, 0, 0);
    }

    public abstract class StiArea
    {
    }

    public class StiAxisArea : StiArea
    {
        public StiAxisArea()
        {
            XAxis = new StiAxis(this);
            YAxis = new StiAxis(this);
        }

        public StiAxis XAxis { get; set; }
        public StiAxis YAxis { get; set; }
    }
}
