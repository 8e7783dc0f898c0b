/*
 * Builds chart context-menu entries that copy the chart as a bitmap or a metafile, and records
 * where the user clicked. The constructor stores the chart data and hit test and derives
 * CursorCoordinates from them. AppendMenuItems then adds an optional separator followed by the two
 * copy items, whose handlers export ChartData.Chart in the chosen format. Both the menu and
 * toolbar methods are virtual so derived providers can extend them.
 */
using System;
using System.Windows.Forms;
using DravoTec.WinForms;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class BaseChartActionMenuProvider : IViewMenuProvider
    {
        internal readonly Point<double> CursorCoordinates;
        internal readonly IChartData ChartData;
        internal readonly HitTestEventArgs HitTest;
        internal readonly bool _includeSeparator;

        public BaseChartActionMenuProvider(IChartData chartData, HitTestEventArgs e, bool includeSeparator)
        {
            _includeSeparator = includeSeparator;
            ChartData = chartData;
            HitTest = e;
            CursorCoordinates = GetClickedPoint();
        }

        /// <summary>
        /// Any exception while reading the hit-test coordinates is caught and yields
        /// Point&lt;double&gt;.Empty, so building the menu does not fail.
        /// </summary>
        private Point<double> GetClickedPoint()
        {
            try
            {
                return new Point<double>(HitTest.X, HitTest.Y);
            }
            catch (Exception)
            {
                return Point<double>.Empty;
            }
        }

        public virtual void AppendMenuItems(ToolStripItemCollection menu)
        {
            var copyAsBmp = new ToolStripMenuItem(Localization.GetString("ChartCopyAsBitmap"),
                Resources.CopyHS, OnCopyAsBitmap);

            var copyAsEmf = new ToolStripMenuItem(Localization.GetString("ChartCopyAsMetafile"),
                Resources.CopyHS, OnCopyAsMetafile);

            // When requested, the separator is placed before the two copy items, so both appear
            // after it.
            if (_includeSeparator)
            {
                var separator = new ToolStripSeparator();
                menu.Add(separator);
            }

            menu.Add(copyAsBmp);
            menu.Add(copyAsEmf);
        }
        
        private void OnCopyAsMetafile(object sender, EventArgs e)
        {
            ChartData.Chart.Export(FileFormat.Metafile);
        }

        private void OnCopyAsBitmap(object sender, EventArgs e)
        {
            ChartData.Chart.Export(FileFormat.Bitmap);
        }

        /// <summary>
        /// Adds nothing, and derived providers may override it to add toolbar items.
        /// </summary>
        public virtual void AppendToolbarItems(ToolStripItemCollection toolbar)
        {
           
        }
    }
}
