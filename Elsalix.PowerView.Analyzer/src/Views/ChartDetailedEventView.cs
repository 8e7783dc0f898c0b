/*
 * Hosts a DetailEventChart that fills its parent, as a view for previewing event details. The
 * chart is created only by GetDefaultGuiControl, and Control is null until then.
 * SetSupportedGuiControl, InitInternal and Update do nothing, so the view never loads data by
 * itself.
 */
using System.Windows.Forms;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    public class ChartDetailedEventView : SingleView
    {
      
        public override Control Control => _eventChart;
        private DetailEventChart _eventChart;

        
        public override void SetSupportedGuiControl(Control control)
        {
           
        }

        /// <summary>
        /// ContainsData, Name, SortOrder and FocusPriority are getter-only and never assigned, so
        /// they keep false, null and zero.
        /// </summary>
        public override bool ContainsData { get; }

        protected override void InitInternal()
        {
           
        }

        public override string Name { get; }

        public override string Text => Localization.GetString("PreviewEventDetails");

        public override int SortOrder { get; }

        public override int FocusPriority { get; }

        /// <summary>
        /// Accepts every node; the owning event viewer fills the chart through its own records.
        /// </summary>
        public override bool IsDataSupported(DataNodeType dataNodeType) => true;

        public override bool IsRecordSupported(IDataNodeView recordDataNode) => true;

        public override void Update(IDataNodeView dataNode)
        {
        }

        public override Control GetDefaultGuiControl()
        {
            _eventChart = new DetailEventChart();
            _eventChart.Dock=DockStyle.Fill;
            return _eventChart;
        }
    }
}
