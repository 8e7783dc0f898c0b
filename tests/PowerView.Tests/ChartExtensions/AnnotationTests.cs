using System;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using DravoTec.WinForms;
using DravoTec.WinForms.Annotation;
using Xunit;

namespace PowerView.Tests.ChartExtensions
{
    /// <summary>
    /// The annotations extension (DravoTec.WinForms.Annotation) on a chart, behind the licence check (a licence
    /// string is set before the first chart).
    /// </summary>
    public class AnnotationTests : IDisposable
    {
        /// <summary>The test's window, closed after it so that no later test paints or posts to it.</summary>
        private Form _form;

        public void Dispose() => _form?.Dispose();

        static AnnotationTests()
        {
            Chart.SetLicenseString("test");
        }

        Chart ShownChart()
        {
            var chart = new Chart { Dock = DockStyle.Fill };
            var form = _form = new Form { ClientSize = new Size(400, 300) };
            form.Controls.Add(chart);
            form.Show();
            Application.DoEvents();
            chart.Refresh();
            return chart;
        }

        [Fact]
        public void AnnotationAddedToAChartMovesAndIsSavedWithIt()
        {
            var chart = ShownChart();
            var annotations = new Annotations();
            chart.Extensions.Add(annotations);
            Assert.Same(chart, annotations.Chart);

            var text = new AnnotationText { Text = "Dip" };
            annotations.List.Add(text);
            text.Left = 40;
            text.Top = 30;
            text.Width = 80;
            text.Height = 20;
            text.Left += 25;
            text.Top += 10;
            Assert.Equal(new Rectangle(65, 40, 80, 20), new Rectangle(text.Left, text.Top, text.Width, text.Height));
            chart.Refresh();

            var saved = new MemoryStream();
            chart.ExportToStream(FileFormat.Xml, saved);
            var file = new XmlDocument();
            file.Load(new MemoryStream(saved.ToArray()));
            var item = (XmlElement)file.SelectSingleNode("//EXTENSIONS/ITEM0/LIST/ITEM");
            Assert.NotNull(item);
            Assert.Equal(typeof(AnnotationText).FullName, item.GetAttribute("type"));
            Assert.Equal("Dip", item["TEXT"].InnerText);
            Assert.Equal("65", item["X"].InnerText);
            Assert.Equal("40", item["Y"].InnerText);

            // Read back, into a chart that holds its own (empty) annotations: the saved one
            // takes their place, attached to the chart, at its place.
            var copy = new Chart();
            copy.Extensions.Add(new Annotations());
            copy.Import(FileFormat.Xml, new MemoryStream(saved.ToArray()));
            var back = Assert.IsType<Annotations>(copy.Extensions[0]);
            Assert.Same(copy, back.Chart);
            var textBack = Assert.IsType<AnnotationText>(Assert.Single(back.List));
            Assert.Equal("Dip", textBack.Text);
            Assert.Equal(new Rectangle(65, 40, 80, 20), new Rectangle(textBack.Left, textBack.Top, textBack.Width, textBack.Height));
        }

        [Fact]
        public void ATextAddedBeforeTheAnnotationsJoinAChartIsSizedWhenTheyJoin()
        {
            var annotations = new Annotations();
            var text = new AnnotationText { Text = "Dip" };
            text.SizeToFit();
            annotations.List.Add(text);
            ShownChart().Extensions.Add(annotations);
            Assert.True(text.Width > 10 && text.Height > 5);
        }

        [Fact]
        public void AnObjectAddedToJoinedAnnotationsIsHostedAndKeepsItsAttachInAFile()
        {
            var chart = ShownChart();
            var annotations = new Annotations();
            chart.Extensions.Add(annotations);
            // Added after the extension joined the chart, as the program's views add them.
            var text = new AnnotationText { Text = "Dip", Width = 80, Height = 20 };
            annotations.List.Add(text);
            double x = (chart.AxisX.Min + chart.AxisX.Max) / 2, y = (chart.AxisY.Min + chart.AxisY.Max) / 2;
            text.Attach(x, y);
            text.Refresh();
            Assert.InRange(text.Left + text.Width / 2 - chart.AxisX.ValueToPixel(x), -1, 1);
            Assert.InRange(text.Top + text.Height / 2 - chart.AxisY.ValueToPixel(y), -1, 1);
            annotations.SelectionList.Add(text);
            chart.Refresh();

            var saved = new MemoryStream();
            chart.ExportToStream(FileFormat.Xml, saved);
            chart.Extensions.Clear();
            Assert.Equal(0, chart.Extensions.Count);
            _form.Dispose();

            var copy = ShownChart();
            copy.Extensions.Add(new Annotations());
            copy.Import(FileFormat.Xml, new MemoryStream(saved.ToArray()));
            var back = ((Annotations)copy.Extensions[0]).List[0];
            back.Refresh();
            Assert.InRange(back.Left + back.Width / 2 - copy.AxisX.ValueToPixel(x), -1, 1);
        }

        [Fact]
        public void LockLocksAnUnlockedSelection()
        {
            var chart = ShownChart();
            var annotations = new Annotations();
            chart.Extensions.Add(annotations);
            var text = new AnnotationText { Text = "Dip", Width = 80, Height = 20 };
            annotations.List.Add(text);
            annotations.SelectionList.Add(text);
            const int Lock = 25882;
            Assert.False(annotations.Commands[Lock].Checked);

            ((DravoTec.WinForms.Internal.ICommandCollection)annotations.Commands).OnCommandEvent(new DravoTec.WinForms.Internal.CommandsEventArgs(Lock, 0));
            Assert.False(text.AllowMove);
            Assert.True(text.AllowModify);
        }
    }
}
