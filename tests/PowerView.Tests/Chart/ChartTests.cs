using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DravoTec.WinForms;
using DravoTec.WinForms.Internal;
using Xunit;

namespace PowerView.Tests.ChartLibrary
{
    /// <summary>
    /// The chart library (DravoTec.WinForms): charts built from data, laid out and painted, its file
    /// formats and its commands. Every test starts behind the licence check: a licence string is
    /// set before the first chart is created.
    /// </summary>
    public class ChartTests
    {
        static ChartTests()
        {
            DravoTec.WinForms.Chart.SetLicenseString("test");
        }

        static DravoTec.WinForms.Chart NewChart(Gallery gallery)
        {
            var chart = new DravoTec.WinForms.Chart();
            chart.Data.Series = 2;
            chart.Data.Points = 5;
            for (int s = 0; s < 2; s++)
                for (int p = 0; p < 5; p++)
                    chart.Data[s, p] = (s + 1) * p * 1.5;
            chart.Gallery = gallery;
            return chart;
        }

        /// <summary>Hosts the chart in a shown form, so the frame lays out its bars and the plot.</summary>
        static Form Show(DravoTec.WinForms.Chart chart)
        {
            var form = new Form { ClientSize = new Size(500, 350) };
            chart.Dock = DockStyle.Fill;
            form.Controls.Add(chart);
            form.Show();
            Application.DoEvents();
            chart.Refresh();
            return form;
        }

        static Rectangle PlotArea(DravoTec.WinForms.Chart chart)
        {
            return chart.renderContext.m_rcChart;
        }

        [Theory]
        [InlineData(Gallery.Lines)]
        [InlineData(Gallery.Bar)]
        public void ChartFromDataScalesItsAxesAndLaysOutPlotAndLegend(Gallery gallery)
        {
            var chart = NewChart(gallery);
            using (Form form = Show(chart))
            {
                Assert.Equal(0, chart.AxisY.Min);
                Assert.True(chart.AxisY.Max >= 12);
                Rectangle plot = PlotArea(chart);
                Assert.False(plot.IsEmpty);
                // Values grow upwards inside the plot area.
                Assert.Equal(plot.Bottom, chart.AxisY.ValueToPixel(chart.AxisY.Min));
                Assert.True(chart.AxisY.ValueToPixel(12) < chart.AxisY.ValueToPixel(6));
                Assert.True(chart.AxisY.ValueToPixel(12) >= plot.Top);
                Assert.Equal(plot, chart.Panes[0].GetInnerRectangle(chart.renderContext));

                // The legend is docked below the drawing surface and takes its room from it.
                Control legend = (Control)((IDockableBar)chart.LegendBox).Control;
                Control surface = chart.DrawWindow;
                Assert.True(legend.Visible);
                Assert.True(legend.Top >= surface.Bottom);
                Assert.True(surface.Height < chart.ClientSize.Height);

                // A resized form lays the chart out again in its new size.
                int right = chart.AxisX.ValueToPixel(4);
                form.ClientSize = new Size(800, 500);
                Application.DoEvents();
                chart.Refresh();
                Assert.True(chart.AxisX.ValueToPixel(4) > right);
                Assert.Equal(PlotArea(chart).Bottom, chart.AxisY.ValueToPixel(chart.AxisY.Min));
            }
        }

        [Fact]
        public void PanesShareThePlotAreaByProportion()
        {
            var chart = NewChart(Gallery.Lines);
            var lower = new Pane();
            chart.Panes.Add(lower);
            chart.Series[1].AxisY = lower.Axes[0];
            using (Show(chart))
            {
                Rectangle top = chart.Panes[0].GetInnerRectangle(chart.renderContext);
                Rectangle bottom = lower.GetInnerRectangle(chart.renderContext);
                Assert.True(top.Bottom <= bottom.Top);
                Assert.InRange(top.Height - bottom.Height, -2, 2);
                // Each pane's axis maps its own range onto its own rectangle.
                Assert.Equal(top.Bottom, chart.AxisY.ValueToPixel(chart.AxisY.Min));
                Assert.Equal(bottom.Bottom, lower.Axes[0].ValueToPixel(lower.Axes[0].Min));
                Assert.Equal(12, lower.Axes[0].Max, 0);
            }
        }

        [Fact]
        public void WithoutAValidLicenceThePlotShowsTheLicenceMessage()
        {
            var chart = NewChart(Gallery.Lines);
            Assert.True(chart.HasLicenseError);
            string code;
            Assert.Equal("LicError", chart.CheckLicenseStatus(out code));

            chart.Size = new Size(300, 200);
            using (var png = new MemoryStream())
            {
                chart.Export(FileFormat.Bitmap, png);
                png.Position = 0;
                using (var bitmap = new Bitmap(png))
                    Assert.Equal(new Size(300, 200), bitmap.Size);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void BehindAValidLicenceStateBarsArePaintedUpToTheirValues(bool onSecondaryAxis)
        {
            var chart = NewChart(Gallery.Bar);
            chart.Size = new Size(400, 300);
            AxisY axis = chart.AxisY;
            if (onSecondaryAxis)
            {
                // The second series, a hundred times larger, is painted on its own scale.
                for (int p = 0; p < 5; p++)
                    chart.Data[1, p] *= 100;
                axis = chart.AxisY2;
                axis.Min = 0;
                axis.Max = 2400;
                chart.Series[1].AxisY = axis;
            }
            using (var bitmap = PaintedBitmap(chart))
            {
                Color second = chart.GetPaletteColor(1);
                int top = int.MaxValue;
                for (int y = 0; y < bitmap.Height; y++)
                    for (int x = 0; x < bitmap.Width; x++)
                        if (bitmap.GetPixel(x, y).ToArgb() == second.ToArgb())
                            top = Math.Min(top, y);
                // The second series' highest bar reaches the pixel its axis gives its value.
                double highest = chart.Data[1, 4];
                Assert.InRange(top, axis.ValueToPixel(highest) - 1, axis.ValueToPixel(highest) + 2);
            }
        }

        [Theory]
        [InlineData(-1)]
        [InlineData(2)]
        public void AHighlightedSeriesOrPointIsPainted(int point)
        {
            var chart = NewChart(Gallery.Bar);
            chart.Size = new Size(400, 300);
            chart.CreateBitmap(null).Dispose();
            // The second series is highlighted as a whole, or one of its points as the legend does.
            if (point < 0)
                chart.Highlight.HighlightItem(chart.Series[1]);
            else
                chart.LegendBox.Highlight.HighlightPoint(chart, 1, point);
            var colors = PaintedColors(chart);
            Assert.Contains(chart.GetPaletteColor(1).ToArgb(), colors);
            // The other series is painted dimmed: its colour at alpha 32 over the white plot.
            Color first = chart.GetPaletteColor(0);
            Func<int, int, bool> dimmed = (v, d) => Math.Abs(255 + (d - 255) * 32 / 255.0 - v) < 1;
            Assert.DoesNotContain(first.ToArgb(), colors);
            Assert.Contains(colors, c => dimmed(Color.FromArgb(c).R, first.R) && dimmed(Color.FromArgb(c).G, first.G) && dimmed(Color.FromArgb(c).B, first.B));
        }

        [Theory]
        [InlineData(Gallery.Bar)]
        [InlineData(Gallery.Lines)]
        public void APointWithItsOwnColourLeavesTheOthersInTheirSeriesColours(Gallery gallery)
        {
            var chart = NewChart(gallery);
            chart.Size = new Size(400, 300);
            chart.Points[1, 2].Color = Color.Green;
            var colors = PaintedColors(chart);
            Assert.Contains(Color.Green.ToArgb(), colors);
            Assert.Contains(chart.GetPaletteColor(0).ToArgb(), colors);
            Assert.Contains(chart.GetPaletteColor(1).ToArgb(), colors);
        }

        [Fact]
        public void AYAxisTitleStandsLeftOfTheLabelsAndAngledXLabelsHangBelowTheAxis()
        {
            var chart = NewChart(Gallery.Lines);
            chart.Size = new Size(400, 300);
            chart.AxisY.Title.Text = "Voltage (V)";
            chart.AxisY.Title.TextColor = Color.Lime;
            chart.AxisX.LabelAngle = 45;
            for (int p = 0; p < 5; p++)
                chart.AxisX.Labels[p] = "Point " + (p + 1);
            chart.AxisX.TextColor = Color.Magenta;
            using (var bitmap = PaintedBitmap(chart))
            {
                Rectangle plot = PlotArea(chart);
                var title = new System.Collections.Generic.List<Point>();
                var labels = new System.Collections.Generic.List<Point>();
                int yLabelsLeft = int.MaxValue;
                for (int y = 0; y < bitmap.Height; y++)
                    for (int x = 0; x < bitmap.Width; x++)
                    {
                        Color c = bitmap.GetPixel(x, y);
                        if (c.G > 200 && c.R < 100 && c.B < 100)
                            title.Add(new Point(x, y));
                        else if (c.R > 200 && c.B > 200 && c.G < 100)
                            labels.Add(new Point(x, y));
                        else if (c.R < 100 && c.G < 100 && c.B < 100 && x < plot.Left - 2 && y > plot.Top && y < plot.Bottom)
                            yLabelsLeft = Math.Min(yLabelsLeft, x);
                    }
                // The title reads upward left of the Y labels, so it stands taller than wide.
                Assert.True(title.Max(p => p.X) < yLabelsLeft);
                Assert.True(title.Max(p => p.Y) - title.Min(p => p.Y) > 2 * (title.Max(p => p.X) - title.Min(p => p.X)));
                // The 45 degree X labels run upward to their ticks, so they hang below the axis line.
                Assert.True(labels.Count > 0 && labels.Min(p => p.Y) > plot.Bottom);
            }
        }

        /// <summary>The chart painted to a bitmap behind a valid licence state.</summary>
        static Bitmap PaintedBitmap(DravoTec.WinForms.Chart chart)
        {
            LicenseFlags requested = chart.License.RequestedFlags;
            chart.License.RequestedFlags = 0;
            try
            {
                return chart.CreateBitmap(null);
            }
            finally
            {
                chart.License.RequestedFlags = requested;
            }
        }

        /// <summary>The colours of the chart painted to a bitmap behind a valid licence state.</summary>
        static System.Collections.Generic.HashSet<int> PaintedColors(DravoTec.WinForms.Chart chart)
        {
            using (var bitmap = PaintedBitmap(chart))
            {
                var colors = new System.Collections.Generic.HashSet<int>();
                for (int y = 0; y < bitmap.Height; y++)
                    for (int x = 0; x < bitmap.Width; x++)
                        colors.Add(bitmap.GetPixel(x, y).ToArgb());
                return colors;
            }
        }

        [Theory]
        [InlineData(FileFormat.Xml, Gallery.Lines)]
        [InlineData(FileFormat.Xml, Gallery.Bar)]
        [InlineData(FileFormat.Binary, Gallery.Bar)]
        public void ExportAndImportGiveBackTheSameChart(FileFormat format, Gallery gallery)
        {
            var chart = NewChart(gallery);
            chart.Data[1, 3] = -2.25;
            chart.Panes.Add(new Pane());
            // The value axis (in its pane), a custom grid line on it and a title go with the chart.
            chart.AxisY.Max = 20;
            chart.AxisY.CustomGridLines.Add(new CustomGridLine { Value = 7.5, Text = "Limit" });
            chart.Titles.Add(new TitleDockable("Sales"));
            // A series' own name, colour and gallery, and the 3D and border flags of all series.
            chart.Series[1].Text = "Volts";
            chart.Series[1].Color = Color.Red;
            chart.Series[1].Gallery = Gallery.Area;
            chart.View3D.Enabled = true;
            chart.AllSeries.Border.UseForLines = true;
            // Its tool bar and menu bar are made, as a caller who shows them does.
            chart.ToolBar.Visible = true;
            chart.MenuBar.Visible = true;
            var stream = new MemoryStream();
            chart.Export(format, stream);

            var copy = new DravoTec.WinForms.Chart();
            // Its command set exists (as a shown tool bar's does), so the axis commands are
            // updated while the panes are read back.
            Assert.NotNull(copy.Commands);
            stream.Position = 0;
            copy.Import(format, stream);
            Assert.Equal(gallery, copy.Gallery);
            Assert.Equal(2, copy.Panes.Count);
            Assert.Same(copy.Panes[0], copy.AxisY.Pane);
            Assert.Equal(2, copy.Data.Series);
            Assert.Equal(5, copy.Data.Points);
            for (int s = 0; s < 2; s++)
                for (int p = 0; p < 5; p++)
                    Assert.Equal(chart.Data[s, p], copy.Data[s, p]);
            Assert.Equal(20, copy.AxisY.Max);
            CustomGridLine line = Assert.Single(copy.AxisY.CustomGridLines.Cast<CustomGridLine>());
            Assert.Equal(7.5, line.Value);
            Assert.Equal("Limit", line.Text);
            Assert.Equal("Sales", Assert.IsType<TitleDockable>(Assert.Single(copy.Titles.Cast<Title>())).Text);
            Assert.Equal("Volts", copy.Series[1].Text);
            Assert.Equal(Color.Red.ToArgb(), copy.Series[1].Color.ToArgb());
            Assert.Equal(Gallery.Area, copy.Series[1].Gallery);
            Assert.Equal("", copy.Series[0].Text);
            Assert.True(copy.View3D.Enabled);
            Assert.True(copy.AllSeries.Border.UseForLines);
            // The bars read back are the ones the chart's frame holds.
            Assert.True(copy.ToolBar.Visible && copy.MenuBar.Visible);
            Assert.NotNull(((IDockableBar)copy.ToolBar).Frame);
            Assert.NotNull(((IDockableBar)copy.MenuBar).Frame);
            // The chart read back takes any other gallery.
            copy.Gallery = Gallery.Step;
            Assert.Equal(Gallery.Step, copy.Gallery);
        }

        [Fact]
        public void AnXmlFileWrittenUnderACommaDecimalCultureReadsBackItsFractions()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var chart = NewChart(Gallery.Lines);
                chart.Data[1, 3] = -2.25;
                chart.AxisY.CustomGridLines.Add(new CustomGridLine { Value = 7.5, Text = "Limit" });
                var stream = new MemoryStream();
                chart.Export(FileFormat.Xml, stream);

                var copy = new DravoTec.WinForms.Chart();
                stream.Position = 0;
                copy.Import(FileFormat.Xml, stream);
                Assert.Equal(-2.25, copy.Data[1, 3]);
                Assert.Equal(4.5, copy.Data[0, 3]);
                Assert.Equal(7.5, Assert.Single(copy.AxisY.CustomGridLines.Cast<CustomGridLine>()).Value);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AChartOnScreenReadBackFromItsBinaryFileMapsItsAxesAsBefore()
        {
            var chart = NewChart(Gallery.Lines);
            using (Show(chart))
            {
                int x = chart.AxisX.ValueToPixel(4), y = chart.AxisY.ValueToPixel(6);
                Rectangle plot = PlotArea(chart);
                var stream = new MemoryStream();
                chart.Export(FileFormat.Binary, stream);
                stream.Position = 0;
                chart.Import(FileFormat.Binary, stream);
                chart.Refresh();
                Assert.Equal(x, chart.AxisX.ValueToPixel(4));
                Assert.Equal(y, chart.AxisY.ValueToPixel(6));
                // A chart laid out anew from the file keeps the frame's border, so its plot.
                var copy = new DravoTec.WinForms.Chart();
                stream.Position = 0;
                copy.Import(FileFormat.Binary, stream);
                using (Show(copy))
                {
                    Assert.Equal(plot, PlotArea(copy));
                    Assert.Equal(x, copy.AxisX.ValueToPixel(4));
                }
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void APrintedPageHoldsTheChartAndItsLegendInsideTheMargins(bool shown)
        {
            var chart = NewChart(Gallery.Bar);
            LicenseFlags requested = chart.License.RequestedFlags;
            chart.License.RequestedFlags = 0;
            var margins = new Rectangle(100, 100, 634, 837);
            chart.Printer.ForceColors = true;
            // A chart never shown is printed too: its data's pending layout waits for the page's.
            chart.Size = new Size(500, 350);
            using (shown ? Show(chart) : null)
            using (var page = new Bitmap(827, 1169))
            {
                try
                {
                    // The printer's own page handlers, as a print job calls them, drawing into a bitmap.
                    var print = typeof(Printer).GetMethods(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    Func<string, System.Reflection.MethodInfo> handler = name => print.Single(m => m.Name == name);
                    PrintDocument document = chart.Printer.Document;
                    using (Graphics graphics = Graphics.FromImage(page))
                    {
                        graphics.Clear(Color.White);
                        handler("OnBeginPrint").Invoke(chart.Printer, new object[] { document, new PrintEventArgs() });
                        handler("OnPrintPage").Invoke(chart.Printer, new object[] { document, new PrintPageEventArgs(graphics, margins, new Rectangle(Point.Empty, page.Size), new PageSettings()) });
                        handler("OnEndPrint").Invoke(chart.Printer, new object[] { document, new PrintEventArgs() });
                    }
                }
                finally
                {
                    chart.License.RequestedFlags = requested;
                }
                Color second = chart.GetPaletteColor(1);
                var found = new System.Collections.Generic.List<Point>();
                for (int y = 0; y < page.Height; y += 2)
                    for (int x = 0; x < page.Width; x += 2)
                        if (page.GetPixel(x, y).ToArgb() == second.ToArgb())
                            found.Add(new Point(x, y));
                Assert.NotEmpty(found);
                Assert.All(found, p => Assert.True(margins.Contains(p), p.ToString()));
                // The plot takes the page, and the legend's key of the series stands apart below its bars.
                Assert.True(found.Max(p => p.Y) - found.Min(p => p.Y) > margins.Height / 2);
                int[] rows = found.Select(p => p.Y).Distinct().OrderBy(y => y).ToArray();
                Assert.Contains(rows.Zip(rows.Skip(1), (above, below) => below - above), gap => gap > 20);
            }
        }

        [Fact]
        public void TextExportWritesATabSeparatedLinePerPoint()
        {
            var chart = NewChart(Gallery.Lines);
            chart.AxisY.LabelsFormat.Decimals = 1;
            var stream = new MemoryStream();
            chart.Export(FileFormat.Text, stream);
            string[] lines = Encoding.Unicode.GetString(stream.ToArray()).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            // A header line with the series titles, then one line per point in the axis' format.
            Assert.Equal(6, lines.Length);
            Assert.Equal(2, lines[0].Split('\t').Length);
            Assert.Equal(new[] { "4.5", "9.0" }, Array.ConvertAll(lines[4].Split('\t'), v => v.Trim()));

            // The chart reads its own text back, with the series names in the header line.
            chart.Series[0].Text = "L1";
            chart.Series[1].Text = "L2";
            stream = new MemoryStream();
            chart.Export(FileFormat.Text, stream);
            stream.Position = 0;
            var copy = new DravoTec.WinForms.Chart();
            copy.Import(FileFormat.Text, stream);
            Assert.Equal(2, copy.Data.Series);
            Assert.Equal(5, copy.Data.Points);
            Assert.Equal(chart.Data[1, 4], copy.Data[1, 4]);

            // An XML file that is not a chart is refused with the library's own error.
            var notAChart = new MemoryStream(Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?><ROOT><A>1</A></ROOT>"));
            Assert.Throws<FormatException>(() => copy.Import(FileFormat.Xml, notAChart));
        }

        [Fact]
        public void DataGridTakesAHeaderRowAndARowPerSeriesAndDrawsTheValues()
        {
            var chart = NewChart(Gallery.Lines);
            chart.DataGrid.Visible = true;
            using (Show(chart))
            {
                Control grid = (Control)((IDockableBar)chart.DataGrid).Control;
                Control surface = chart.DrawWindow;
                int rowHeight = chart.DataGrid.Font.Height + ScaleInfoBase.LogicalToScreen(4);
                Assert.InRange(grid.Height, 3 * rowHeight, 3 * rowHeight + 12);
                Assert.True(grid.Top >= surface.Bottom);
                using (var bitmap = new Bitmap(grid.Width, grid.Height))
                {
                    grid.DrawToBitmap(bitmap, new Rectangle(Point.Empty, grid.Size));
                    int dark = 0;
                    for (int y = 0; y < bitmap.Height; y++)
                        for (int x = 0; x < bitmap.Width; x++)
                            if (bitmap.GetPixel(x, y).GetBrightness() < 0.3f)
                                dark++;
                    Assert.True(dark > 50);
                }

                // The header row shows the point labels the caller set instead of the numbers.
                Func<Bitmap> draw = () =>
                {
                    var bitmap = new Bitmap(grid.Width, grid.Height);
                    grid.DrawToBitmap(bitmap, new Rectangle(Point.Empty, grid.Size));
                    return bitmap;
                };
                using (Bitmap numbered = draw())
                {
                    for (int p = 0; p < 5; p++)
                        chart.AxisX.Labels[p] = "Day " + (char)('A' + p);
                    chart.Refresh();
                    Application.DoEvents();
                    using (Bitmap labelled = draw())
                    {
                        Func<Bitmap, int, string> row = (b, y0) => string.Concat(Enumerable.Range(y0, rowHeight - 2)
                            .SelectMany(y => Enumerable.Range(0, b.Width).Select(x => b.GetPixel(x, y).GetBrightness() < 0.3f ? "1" : "0")));
                        Assert.NotEqual(row(numbered, 1), row(labelled, 1));
                        Assert.Equal(row(numbered, rowHeight + 1), row(labelled, rowHeight + 1));
                    }
                }
            }
        }

        [Fact]
        public void PropertiesDialogLaysOutItsThreePagesFromTheLayoutResources()
        {
            var chart = NewChart(Gallery.Bar);
            // As the program's charts: bars without fill.
            chart.AllSeries.FillMode = FillMode.None;
            using (Show(chart))
            using (var dialog = new DravoTec.WinForms.Internal.UI.SettingsDialog(chart, null, chart.DrawWindow,
                chart.LoadResourceSet("UI.PropertyFrame", typeof(DravoTec.WinForms.Internal.UI.ResourceSetOptimized)), 0))
            {
                dialog.Show();
                Application.DoEvents();
                TabControl tabs = (TabControl)dialog.Controls["tabPages"];
                Assert.Equal(3, tabs.TabPages.Count);
                Assert.Equal("OK", dialog.Controls["btnOk"].Text);
                // The series page, then the axis page: each builds its controls when shown, and
                // the axis page's owner-drawn lists draw their empty edit part too.
                foreach (TabPage page in new[] { tabs.TabPages[1], tabs.TabPages[0], tabs.TabPages[2] })
                {
                    tabs.SelectedTab = page;
                    Application.DoEvents();
                    Assert.Equal(1, chart.Panes.Count);
                    Assert.NotEmpty(page.Controls);
                    foreach (Control group in page.Controls)
                    {
                        if (!(group is GroupBox))
                            continue;
                        Assert.False(string.IsNullOrEmpty(group.Text), page.Text + "." + group.Name);
                        Assert.True(group.Bottom <= page.ClientSize.Height && group.Right <= page.ClientSize.Width, page.Text + "." + group.Name);
                        // Each label sits on the row of a control to its right.
                        foreach (Control label in group.Controls.OfType<Label>())
                        {
                            int middle = label.Top + label.Height / 2;
                            Assert.True(group.Controls.Cast<Control>().Any(c => !(c is Label) && c.Left >= label.Right - 1
                                && c.Top <= middle && middle <= c.Bottom), page.Text + "." + label.Name);
                        }
                    }
                }
                // By default the user may change the chart: the gallery list holds the built-in
                // galleries, and 3D can be switched.
                ComboBox galleries = tabs.TabPages[1].Controls.Find("cbGallery", true).OfType<ComboBox>().Single();
                Assert.Equal(20, galleries.Items.Count);
                Assert.True(galleries.Enabled);
                ComboBox scheme = tabs.TabPages[1].Controls.Find("cbScheme", true).OfType<ComboBox>().Single();
                Assert.Equal("None", ((ICommandCollection)chart.Commands).GetCommandFromIndex((int)scheme.SelectedItem).Text);
                Assert.True(tabs.TabPages[0].Controls.Find("check3D", true).Single().Enabled);
                dialog.Close();
            }
        }

        [Fact]
        public void PropertiesDialogClosedWithOkCountsAsAChange()
        {
            var chart = NewChart(Gallery.Bar);
            using (Show(chart))
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                // The user presses OK once the dialog is up; a dialog still open after that is
                // closed, so the call returns.
                int ticks = 0;
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.OfType<DravoTec.WinForms.Internal.UI.SettingsDialog>().FirstOrDefault();
                    if (dialog == null || !dialog.Visible)
                        return;
                    if (ticks++ == 0)
                        ((Button)dialog.Controls["btnOk"]).PerformClick();
                    else
                        dialog.Close();
                };
                timer.Start();
                Assert.True(chart.ShowPropertiesDialog(null, 0));
            }
        }

        [Fact]
        public void ConditionLabelsOfTheLegendFollowInsertsReplacementsAndRemovals()
        {
            var chart = NewChart(Gallery.Lines);
            ConditionalAttributesCollection conditions = chart.ConditionalAttributes;
            ILabelCollection labels = conditions;
            conditions.Add(new ConditionalAttributes { Text = "Low" });
            conditions.Add(new ConditionalAttributes { Text = "Very high" });
            Assert.Equal(2, labels.CountNotEmpty);
            // A label put before the others is one more; one set in place of another is not.
            conditions.Insert(0, new ConditionalAttributes { Text = "Off" });
            Assert.Equal(3, labels.CountNotEmpty);
            ((System.Collections.IList)conditions)[0] = new ConditionalAttributes { Text = "None" };
            Assert.Equal(3, labels.CountNotEmpty);

            // The widest label measured once is measured again in another font, after the labels
            // before it have gone.
            using (var bitmap = new Bitmap(10, 10))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 8f))
            using (var large = new Font(FontFamily.GenericSansSerif, 16f))
            {
                IGraphicsEx gx = new GraphicsEx(graphics);
                bool measured;
                labels.GetTextExtent(gx, font, true, out measured);
                conditions.RemoveAt(0);
                conditions.RemoveAt(0);
                Size size = labels.GetTextExtent(gx, large, true, out measured);
                Assert.Equal((int)graphics.MeasureString("Very high", large).Width, size.Width);
            }
        }

        [Fact]
        public void A3DBarChartGetsDepthAndItsFrontGivesRoomToTheShift()
        {
            var chart = NewChart(Gallery.Bar);
            chart.Size = new Size(400, 300);
            chart.CreateBitmap(null).Dispose();
            Rectangle flat = PlotArea(chart);
            Assert.Equal(0, chart.renderContext.m_zMax);

            // The toolbar's 3D command turns the view on.
            ((ICommandCollection)chart.Commands).OnCommandEvent(new CommandsEventArgs((int)CommandId.Show3D, 0));
            Assert.True(chart.View3D.Enabled);
            chart.CreateBitmap(null).Dispose();
            ChartRenderContext context = chart.renderContext;
            Assert.True(context.IsFlag(AttributesFlags.Show3D));
            Assert.True(context.m_zMax > 0 && context.m_zDesp > 0);
            Rectangle front = PlotArea(chart);
            Assert.Equal(flat.Top + context.m_zDesp, front.Top);
            Assert.Equal(flat.Right - context.m_zDesp, front.Right);
        }

        [Fact]
        public void ToolbarCommandsToggleTheLegendAndTheDataGrid()
        {
            var chart = NewChart(Gallery.Lines);
            DravoTec.WinForms.ToolBar toolBar = chart.ToolBar;
            Assert.True(toolBar.FindCommand(CommandId.Gallery) >= 0);
            Assert.True(toolBar.FindCommand(CommandId.LegendBox) >= 0);

            ICommandCollection commands = chart.Commands;
            Assert.True(chart.LegendBox.Visible);
            commands.OnCommandEvent(new CommandsEventArgs((int)CommandId.LegendBox, 0));
            Assert.False(chart.LegendBox.Visible);

            Assert.False(chart.DataGrid.Visible);
            commands.OnCommandEvent(new CommandsEventArgs((int)CommandId.DataGrid, 0));
            Assert.True(chart.DataGrid.Visible);

            // The gallery selector's items are the gallery commands.
            commands.OnCommandEvent(new CommandsEventArgs((int)CommandId.Gallery, 29481 + (int)Gallery.Bar - 1) { nNotify = CommandEventNotify.DefaultResponse });
            Assert.Equal(Gallery.Bar, chart.Gallery);
        }

        [Fact]
        public void AFixedScaleStaysAndTheSecondaryAxisScalesItsOwnSeries()
        {
            var chart = NewChart(Gallery.Lines);
            chart.AxisY.Min = -10;
            chart.AxisY.Max = 100;
            AxisY secondary = chart.AxisY2;
            Assert.NotNull(secondary);
            Assert.Same(secondary, chart.AxisY2);
            Assert.Equal(2, chart.AxesY.Count);
            chart.Series[1].AxisY = secondary;

            chart.RecalculateScale();
            Assert.Equal(-10, chart.AxisY.Min);
            Assert.Equal(100, chart.AxisY.Max);
            Assert.False(chart.AxisY.AutoScale);
            Assert.Equal(0, secondary.Min);
            Assert.True(secondary.Max >= 12);
        }

        [Fact]
        public void TheSecondaryYAxisTitleDocksOnTheRight()
        {
            var chart = NewChart(Gallery.Lines);
            chart.Size = new Size(400, 300);
            chart.AxisY.Title.Text = "Volts";
            chart.AxisY2.Title.Text = "Amps";
            chart.Series[1].AxisY = chart.AxisY2;
            PaintedBitmap(chart).Dispose();
            Assert.Equal(DockArea.Left, chart.AxisY.Title.Dock);
            Assert.Equal(DockArea.Right, chart.AxisY2.Title.Dock);
        }

        [Fact]
        public void ATitleDockedOffTheTopReadsBackWhereItWasDocked()
        {
            var chart = NewChart(Gallery.Lines);
            chart.Titles.Add(new TitleDockable("Sales") { Dock = DockArea.Bottom });
            var stream = new MemoryStream();
            chart.Export(FileFormat.Xml, stream);

            var copy = new DravoTec.WinForms.Chart();
            stream.Position = 0;
            copy.Import(FileFormat.Xml, stream);
            Assert.Equal(DockArea.Bottom, Assert.IsType<TitleDockable>(Assert.Single(copy.Titles.Cast<Title>())).Dock);
        }

        [Fact]
        public void ShownBarsTakeClicksAndTheMenuBarGetsItsDefaultItems()
        {
            var chart = NewChart(Gallery.Lines);
            Assert.NotNull(chart.Commands);
            chart.MenuBar.Visible = true;
            using (Show(chart))
            {
                Assert.True(((Control)((IDockableBar)chart.ToolBar).Control).Enabled);
                Assert.True(((Control)((IDockableBar)chart.LegendBox).Control).Enabled);
                Assert.True(chart.MenuBar.Length > 0);
                Assert.True(chart.MenuBar.FindCommand(CommandId.Gallery) >= 0);
            }
        }

        /// <summary>Builds the menu the chart asks for with the library's own menu items, without showing it.</summary>
        sealed class MenuCapture : ICommandUI
        {
            public ContextMenu Menu;

            public void ShowMenu(object target, Point p, ICommandCollection col, ICommand cmd, CommandEventHandler handler, CommandMenuFlags flags, CommandEventHandler handler1, IUIObject iu)
            {
                Menu = new ContextMenu();
                CommandMenuItem.BuildMenuItems(col, cmd, Menu, handler, (flags & CommandMenuFlags.ExternalHandler) != 0, handler1, iu);
            }

            public Font MenuFont { get { return SystemInformation.MenuFont; } }
            public Size MenuCheckSize { get { return SystemInformation.MenuCheckSize; } }
            public bool IsClient { get { return true; } }
        }

        [Fact]
        public void RightClickMenusOfThePlotAndTheLegendRunTheirCommands()
        {
            var chart = NewChart(Gallery.Lines);
            ICommandUI shown = CommandCollection.CmdUI;
            var capture = new MenuCapture();
            CommandCollection.CmdUI = capture;
            try
            {
                using (Show(chart))
                {
                    chart.DrawWindow.ShowContextMenu(new Point(100, 100), null, false);
                    // Gallery (its 20 galleries) first, Data Grid seventh.
                    Assert.Equal(20, capture.Menu.MenuItems[0].MenuItems.Count);
                    // The platform's menu measures each item before it shows it: wide enough for its text.
                    var any = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance;
                    object theme = typeof(Control).Assembly.GetType("System.Windows.Forms.ThemeEngine").GetProperty("Current", any).GetValue(null);
                    using (Graphics graphics = chart.CreateGraphics())
                        theme.GetType().GetMethod("CalcPopupMenuSize", any).Invoke(theme, new object[] { graphics, capture.Menu });
                    Assert.True((int)typeof(MenuItem).GetProperty("Width", any).GetValue(capture.Menu.MenuItems[6]) > TextRenderer.MeasureText("Data Grid", SystemInformation.MenuFont).Width);
                    capture.Menu.MenuItems[0].MenuItems[(int)Gallery.Bar - 1].PerformClick();
                    Assert.Equal(Gallery.Bar, chart.Gallery);
                    capture.Menu.MenuItems[6].PerformClick();
                    Assert.True(chart.DataGrid.Visible);

                    ((IAmbientDisplay)chart).ShowContextMenu(Point.Empty, (IUIObject)chart.LegendBox, false);
                    // Font, then the four docks from the third item on.
                    Assert.Equal(6, capture.Menu.MenuItems.Count);
                    capture.Menu.MenuItems[2 + (int)DockArea.Right].PerformClick();
                    Assert.Equal(DockArea.Right, chart.LegendBox.Dock);
                }
            }
            finally
            {
                CommandCollection.CmdUI = shown;
            }
        }

        [Fact]
        public void LegendItemsNameTheirSeriesAndNewSeriesGetAttributesAtOnce()
        {
            var chart = NewChart(Gallery.Lines);
            using (Show(chart))
            {
                Control legend = (Control)((IDockableBar)chart.LegendBox).Control;
                var named = new System.Collections.Generic.SortedSet<int>();
                for (int x = 0; x < legend.Width; x += 4)
                {
                    var args = new HitTestEventArgs(((IHitTest)chart.LegendBox).HitTest(x, legend.Height / 2));
                    if (args.HitType == HitType.Legend)
                        named.Add(args.Series);
                }
                Assert.Equal(new[] { 0, 1 }, named);

                chart.Data.Series = 3;
                Assert.Equal(3, chart.Series.Count);
                chart.Series[2].Color = Color.Red;
                Assert.Equal(Color.Red, chart.Series[2].Color);
            }
        }

        [Theory]
        [InlineData(RealTimeMode.Scroll, new double[] { 30, 40, 50, 60, 70 })]
        [InlineData(RealTimeMode.Loop, new double[] { 60, 70, 30, 40, 50 })]
        public void RealTimeAppendsKeepTheLastValuesOfTheBuffer(RealTimeMode mode, double[] expected)
        {
            var chart = new DravoTec.WinForms.Chart();
            chart.Data.Series = 1;
            chart.RealTime.BufferSize = 5;
            chart.RealTime.Mode = mode;
            using (Show(chart))
            {
                for (int i = 1; i <= 7; i++)
                {
                    chart.RealTime.BeginAddData(1, RealTimeAction.Append);
                    chart.Data[0, 0] = 10 * i;
                    chart.RealTime.EndAddData(false, false);
                }
                // A scrolling buffer reads oldest first; a looping one in the order it is drawn.
                Assert.Equal(expected, Enumerable.Range(0, chart.Data.Points).Select(p => chart.Data[0, p]));
            }
        }

        [Fact]
        public void RealTimeBatchesAppendedBeforeTheBufferFillsFollowTheEarlierPointsInOrder()
        {
            var chart = new DravoTec.WinForms.Chart();
            chart.Data.Series = 1;
            chart.RealTime.BufferSize = 5;
            for (int batch = 0; batch < 2; batch++)
            {
                chart.RealTime.BeginAddData(2, RealTimeAction.Append);
                chart.Data[0, 0] = 20 * batch + 10;
                chart.Data[0, 1] = 20 * batch + 20;
                chart.RealTime.EndAddData(false, false);
            }
            Assert.Equal(new double[] { 10, 20, 30, 40 }, Enumerable.Range(0, chart.Data.Points).Select(p => chart.Data[0, p]));
        }

        [Fact]
        public void ValuesWrittenFromTheLastPointBackGrowTheDataInBigSteps()
        {
            var chart = new DravoTec.WinForms.Chart();
            chart.Data.AggressiveAllocation = true;
            chart.Data.Series = 1;
            for (int p = 299; p >= 0; p--)
                chart.Data[0, p] = p;
            Assert.Equal(300, chart.Data.Points);
            Assert.Equal(299, chart.Data[0, 299]);
            Assert.Equal(0, chart.Data[0, 0]);
        }

        [Fact]
        public void PercentagesInAMaskUseTheTotalOfTheSeriesTheyName()
        {
            var chart = new DravoTec.WinForms.Chart();
            chart.Data.Series = 3;
            chart.Data.Points = 5;
            for (int p = 0; p < 5; p++)
            {
                chart.Data[0, p] = 1;
                chart.Data[1, p] = p == 4 ? 10 : p + 1;
                chart.Data[2, p] = 2;
            }
            chart.Gallery = Gallery.HighLowClose;
            chart.AxisY.LabelsFormat.Decimals = 0;
            // Point 0 is 1 of 5 in the first series and 1 of 20 in the second.
            Assert.Equal("20|5", chart.ExpandMacros("%p1|%p2", 0, 0, true));
        }

        [Fact]
        public void AnEmptyTextFileGivesAChartWithoutValues()
        {
            var chart = new DravoTec.WinForms.Chart();
            chart.Import(FileFormat.Text, new MemoryStream());
            Assert.Equal(0, chart.Data.Points);
        }

        [Fact]
        public void AFileOfALaterBuildIsRefusedAndTheChartStillPaints()
        {
            var chart = NewChart(Gallery.Lines);
            var stream = new MemoryStream();
            chart.Export(FileFormat.Xml, stream);
            string xml = Encoding.UTF8.GetString(stream.ToArray());
            // A later build writes its number, which build 10 leaves out as the default.
            var later = new MemoryStream(Encoding.UTF8.GetBytes(xml.Replace("<CFX7>", "<CFX7><_BUILD>11</_BUILD>")));
            var copy = NewChart(Gallery.Bar);
            Assert.Throws<FormatException>(() => copy.Import(FileFormat.Xml, later));
            // A chart left in its reading state skips every paint.
            Assert.False(copy.IsSerializing);
        }

        [Fact]
        public void TheCommandsCopyIntoAnArrayOfTheirCount()
        {
            var chart = new DravoTec.WinForms.Chart();
            CommandCollection commands = chart.Commands;
            commands.Add(new Command(40000));
            var items = new Command[commands.Count];
            commands.CopyTo(items, 0);
            Assert.DoesNotContain(null, items);
            Assert.Equal(40000, items[items.Length - 1].ID);
        }

        [Fact]
        public void ATitleAnswersItsTextAndFillColours()
        {
            var title = new TitleDockable("Sales") { TextColor = Color.Red, BackColor = Color.Yellow };
            Assert.Equal(Color.Red, ((IUIObject)title).GetValue(UIValue.TextColor));
            Assert.Equal(Color.Yellow, ((IUIObject)title).GetValue(UIValue.FillColor));
        }

        sealed class ScrollOwner : IScrollBarContainer
        {
            public int Told = -1;
            public void UpdateScrollPosition(EmbeddedScrollBar scrollBar) { Told = scrollBar.Position; }
        }

        [Theory]
        [InlineData(false, 20)]
        [InlineData(true, -1)]
        public void ADelayedScrollBarDragTellsItsOwnerOnceAtTheEndAndNotWhenCancelled(bool cancel, int told)
        {
            var owner = new ScrollOwner();
            var bar = new EmbeddedScrollBar(owner);
            bar.Initialize(116, 0.5, 100, EmbeddedScrollBar.Flags.Horz | EmbeddedScrollBar.Flags.DelayMove);
            using (var bitmap = new Bitmap(120, 20))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                var box = new Rectangle(0, 0, 120, 10);
                bar.Paint(new GraphicsEx(graphics), Color.Gray, Color.Black, ref box);
            }
            bar.BeginTrack(20, 5);
            bar.Track(34, 5);
            Assert.Equal(-1, owner.Told);
            if (cancel)
            {
                Assert.True(bar.CancelTrack());
                Assert.Equal(0, bar.Position);
            }
            else
                bar.EndTrack();
            Assert.Equal(told, owner.Told);
        }

        [Fact]
        public void ARealTimeScrollWhoseFirstPointsAloneGotLabelsIsPaintedWithoutThem()
        {
            var chart = new DravoTec.WinForms.Chart();
            chart.Data.Series = 1;
            chart.RealTime.BufferSize = 5;
            chart.RealTime.Mode = RealTimeMode.Scroll;
            chart.Size = new Size(400, 300);
            for (int i = 1; i <= 7; i++)
            {
                chart.RealTime.BeginAddData(1, RealTimeAction.Append);
                chart.Data[0, 0] = 10 * i;
                if (i <= 2)
                    chart.Data.Labels[0] = "L" + i;
                chart.RealTime.EndAddData(false, false);
            }
            // The labelled points have scrolled out of the buffer, so the points kept read no label.
            Assert.All(Enumerable.Range(0, chart.Data.Points), p => Assert.Equal("", chart.Data.Labels[p]));
            PaintedBitmap(chart).Dispose();
        }
    }
}
