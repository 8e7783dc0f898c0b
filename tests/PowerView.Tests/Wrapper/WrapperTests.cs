using System.Drawing;
using DravoTec.WinForms.Internal.Highlight;
using SysaVo.DravoTec.Wrapper;
using Xunit;
using Inner = DravoTec.WinForms;

namespace PowerView.Tests.Wrapper
{
    /// <summary>
    /// The wrapper API (SysaVo.DravoTec.Wrapper) over the chart, behind the licence check (a licence string is
    /// set before the first chart).
    /// </summary>
    public class WrapperTests
    {
        static WrapperTests()
        {
            Inner.Chart.SetLicenseString("test");
        }

        [Fact]
        public void GalleryAxesAndSeriesSetThroughTheWrapperReachTheChart()
        {
            var chart = new Chart();
            Inner.Chart inner = chart.DravoTec7Object;
            chart.NSeries = 2;
            chart.NValues = 4;
            for (int s = 0; s < 2; s++)
                for (int p = 0; p < 4; p++)
                    chart.Value[s, p] = 10 * s + p;
            chart.Gallery = Gallery.Bar;
            chart.AxisY.Min = -5;
            chart.AxisY.Max = 40;
            chart.AxisY.Title.Text = "Volts";
            chart.Series[1].Gallery = Gallery.Lines;
            chart.Series[1].Color = Color.Red;

            // The wrapper's own numbering (Lines = 1, Bar = 2) is turned into the chart's.
            Assert.Equal(Inner.Gallery.Bar, inner.AllSeries.Gallery);
            Assert.Equal(Inner.Gallery.Lines, inner.Series[1].Gallery);
            Assert.Equal(Gallery.Lines, chart.Series[1].Gallery);
            Assert.Equal(Color.Red.ToArgb(), inner.Series[1].Color.ToArgb());
            Assert.Equal(-5, inner.AxisY.Min);
            Assert.Equal(40, inner.AxisY.Max);
            Assert.Equal("Volts", inner.AxisY.Title.Text);
            Assert.Equal(2, inner.Data.Series);
            Assert.Equal(4, inner.Data.Points);
            Assert.Equal(13, inner.Data[1, 3]);
        }

        [Fact]
        public void AGalleryObjectSetThroughTheWrapperSwitchesTheChartsGallery()
        {
            var chart = new Chart();
            var pie = new SysaVo.DravoTec.Wrapper.GalleryObj.Pie();
            chart.GalleryObj = pie;
            Assert.Equal(Inner.Gallery.Pie, chart.DravoTec7Object.Gallery);
            Assert.Same(pie.GalleryAttribute, chart.DravoTec7Object.GalleryAttributes);
        }

        [Fact]
        public void TheChartsHighlightReachesTheWrappersHighlightedEvent()
        {
            var chart = new Chart();
            SysaVo.DravoTec.Wrapper.Base.HighlightEventArgs seen = null;
            chart.Highlighted += (sender, e) => seen = e;
            Inner.Chart inner = chart.DravoTec7Object;
            inner.Data.Series = 2;
            inner.Data.Points = 3;
            // The user points at series 1, point 2 (a highlight source hands the item on).
            var args = new HighlightEventArgs(Inner.HighlightModes.On) { Resolver = new SeriesPointResolver(inner, 1, 2) };
            ((IHighlightManager)inner.Highlight).HighlightItem(inner, args);
            Assert.NotNull(seen);
            Assert.Same(args, seen.DravoTec7Object);
            // The chart's highlight settings (dimmed by default) give the mode its low bits.
            Assert.Equal(Inner.HighlightModes.On | Inner.HighlightModes.Dimmed, args.Mode & (Inner.HighlightModes.On | Inner.HighlightModes.Dimmed));
        }

        [Fact]
        public void SecondaryAxisAndLabelListsReadBackThroughTheWrapper()
        {
            var chart = new Chart();
            Inner.Chart inner = chart.DravoTec7Object;
            chart.NSeries = 3;
            chart.NValues = 4;
            // The secondary axis and what the wrapper reaches through it.
            chart.AxisY2.Min = 1;
            Assert.Equal(1, inner.AxisY2.Min);
            Assert.Equal(3, chart.Axis.Count);
            Assert.Equal(0, chart.ConstantLines.Count);
            Assert.Equal(0, chart.Stripes.Count);

            chart.Legend[1] = "Tue";
            Assert.Equal("Tue", chart.Legend[1]);
            chart.SerLeg[2] = "L3";
            Assert.Equal("", chart.SerLeg[0]);
            Assert.Equal(3, inner.Data.Series);
            Assert.Equal("L3", chart.SerLeg[2]);
        }

        [Fact]
        public void ClearingStripesOrSectionsThroughTheWrapperTakesJustThoseOffTheAxis()
        {
            var chart = new Chart();
            Inner.AxisSectionCollection sections = chart.DravoTec7Object.AxisY.Sections;
            chart.AxisY.Sections[0].From = 1;
            chart.Stripes[0].From = 2;
            Assert.Equal(2, sections.Count);
            chart.Stripes.Clear();
            Assert.Equal(1, sections.Count);
            Assert.Equal(1, sections[0].From);
            chart.AxisY.Sections.Clear();
            Assert.Equal(0, sections.Count);
        }
    }
}
