/*
 * Checks that a chart gets its data from three kinds of provider: a list of objects, an XML
 * document, and a crosstab built over a list. Each test first gets a chart already shown in a form
 * from ShownChart. It then maps source fields to a usage (label, value, column or row heading)
 * through DataSourceSettings.Fields, and only then assigns DataSource. The mapping must come
 * first, because the data is read from the provider at that assignment. The test then reads back
 * series and point counts, values indexed as Data[series, point], and the labels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms;
using DravoTec.WinForms.DataProviders;
using Xunit;

namespace PowerView.Tests.ChartExtensions
{
    /// <summary>
    /// The data providers (DravoTec.WinForms.DataProviders): a chart filled from a list, from XML and through a crosstab.
    /// Every test starts behind the licence check: a licence string is set before the first chart.
    /// </summary>
    public class DataProviderTests : IDisposable
    {
        /// <summary>The test's window, closed after it so that no later test paints or posts to it.</summary>
        private Form _form;

        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so each test's form
        /// is closed; the null check covers a test that fails before ShownChart runs.
        /// </summary>
        public void Dispose() => _form?.Dispose();

        static DataProviderTests()
        {
            // A static constructor runs once, before the first instance of the class is made, so
            // the licence is in place before any test body builds a chart.
            Chart.SetLicenseString("test");
        }

        /// <summary>A chart shown in a form, as the program's views host it.</summary>
        Chart ShownChart()
        {
            var chart = new Chart { Dock = DockStyle.Fill };
            // Only the latest form is kept in _form; each test calls ShownChart once, so exactly
            // that form is disposed.
            var form = _form = new Form { ClientSize = new Size(400, 300) };
            form.Controls.Add(chart);
            form.Show();
            // Pumping pending messages lets the form and chart create their windows and lay out
            // before Refresh paints the chart, all before any data is bound.
            Application.DoEvents();
            chart.Refresh();
            return chart;
        }

        public class Sample
        {
            public string Month { get; set; }
            public double Sales { get; set; }
            public double Costs { get; set; }
        }

        public class Record
        {
            public string Region { get; set; }
            public string Month { get; set; }
            public double Amount { get; set; }
        }

        [Fact]
        public void ChartFilledThroughTheListProvider()
        {
            var rows = new List<Sample>
            {
                new Sample { Month = "Jan", Sales = 10, Costs = 4 },
                new Sample { Month = "Feb", Sales = 12, Costs = 5 },
                new Sample { Month = "Mar", Sales = 9, Costs = 7 },
            };
            var chart = ShownChart();
            // The label field gives the point labels; each value field becomes one series, in the
            // order added, so Sales is series 0 and Costs is series 1.
            chart.DataSourceSettings.Fields.Add(new FieldMap("Month", FieldUsage.Label));
            chart.DataSourceSettings.Fields.Add(new FieldMap("Sales", FieldUsage.Value));
            chart.DataSourceSettings.Fields.Add(new FieldMap("Costs", FieldUsage.Value));
            chart.DataSource = new ListProvider(rows);

            Assert.Equal(2, chart.Data.Series);
            Assert.Equal(3, chart.Data.Points);
            // Series 0 is Sales and point 1 is the second row (Feb), giving 12.
            Assert.Equal(12, chart.Data[0, 1]);
            // Series 1 is Costs and point 2 is Mar, giving 7.
            Assert.Equal(7, chart.Data[1, 2]);
            Assert.Equal("Feb", chart.Data.Labels[1]);
        }

        [Fact]
        public void ChartFilledThroughTheXmlProvider()
        {
            var xml = new XmlDataProvider();
            // COLUMNS declares each column's name and type; every ROW then carries its values as
            // attributes named after those columns.
            xml.LoadXml("<CHARTDATA><COLUMNS><COLUMN NAME=\"Day\" TYPE=\"String\"/><COLUMN NAME=\"Volts\" TYPE=\"Double\"/></COLUMNS>"
                + "<ROW Day=\"Mon\" Volts=\"230.5\"/><ROW Day=\"Tue\" Volts=\"229\"/></CHARTDATA>");
            var chart = ShownChart();
            chart.DataSourceSettings.Fields.Add(new FieldMap("Day", FieldUsage.Label));
            chart.DataSourceSettings.Fields.Add(new FieldMap("Volts", FieldUsage.Value));
            chart.DataSource = xml;

            Assert.Equal(1, chart.Data.Series);
            // The provider cannot count its rows beforehand; every row read is a point.
            Assert.Equal(2, chart.Data.Points);
            // The attribute text "230.5" is read as a Double, as its column declares.
            Assert.Equal(230.5, chart.Data[0, 0]);
            Assert.Equal(229, chart.Data[0, 1]);
            Assert.Equal("Tue", chart.Data.Labels[1]);
        }

        [Fact]
        public void XmlWithAnUnknownColumnTypeIsRefusedWithItsMessage()
        {
            var xml = new XmlDataProvider();
            // "Text" is not one of the column types the working test uses (String, Double).
            xml.LoadXml("<CHARTDATA><COLUMNS><COLUMN NAME=\"Day\" TYPE=\"Text\"/></COLUMNS><ROW Day=\"Mon\"/></CHARTDATA>");
            var chart = ShownChart();
            // The failure shows up when the provider is bound to the chart, not when LoadXml reads
            // the text.
            var error = Assert.ThrowsAny<Exception>(() => chart.DataSource = xml);
            Assert.Contains("column type", error.Message);
        }

        [Fact]
        public void CrosstabTurnsRecordsIntoSeriesByPoint()
        {
            var records = new List<Record>
            {
                new Record { Region = "North", Month = "Jan", Amount = 1 },
                new Record { Region = "South", Month = "Jan", Amount = 2 },
                new Record { Region = "North", Month = "Feb", Amount = 3 },
                new Record { Region = "South", Month = "Feb", Amount = 4 },
                new Record { Region = "East", Month = "Mar", Amount = 5 },
            };
            var chart = ShownChart();
            // Distinct Region values become series and distinct Month values become points, both
            // in order of first appearance: North, South, East and Jan, Feb, Mar. Amount fills the
            // cells.
            chart.DataSourceSettings.Fields.Add(new FieldMap("Region", FieldUsage.ColumnHeading));
            chart.DataSourceSettings.Fields.Add(new FieldMap("Month", FieldUsage.RowHeading));
            chart.DataSourceSettings.Fields.Add(new FieldMap("Amount", FieldUsage.Value));
            chart.DataSource = new CrosstabDataProvider(new ListProvider(records));

            Assert.Equal(3, chart.Data.Series);
            Assert.Equal(3, chart.Data.Points);
            // North in Jan is 1; South in Feb (series 1, point 1) is 4; East in Mar (series 2,
            // point 2) is 5.
            Assert.Equal(1, chart.Data[0, 0]);
            Assert.Equal(4, chart.Data[1, 1]);
            Assert.Equal(5, chart.Data[2, 2]);
            // A cell no record gives is hidden, not 0.
            Assert.Equal(DataValues.Hidden, chart.Data[0, 2]);
            // No record pairs East with Jan either, so that cell is hidden too.
            Assert.Equal(DataValues.Hidden, chart.Data[2, 0]);
            // Each series takes its column heading as its text, so series 1 is South.
            Assert.Equal("South", chart.Series[1].Text);
            Assert.Equal("Feb", chart.Data.Labels[1]);
        }
    }
}
