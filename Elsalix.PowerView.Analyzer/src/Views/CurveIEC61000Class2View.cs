/*
 * Plots voltage events against IEC 61000-4-11 Class 2 limit curves, reusing EventsCurveView for
 * loading, tooltips and control creation and changing only the limits, the names and the ordering.
 * The view reports no data while the ShowIEC61000ChartForEvents display option is off, whatever
 * events the record holds.
 */
using System.Windows.Forms;
using DravoTec.WinForms;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Reporting.Curves;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class CurveIEC61000Class2View : EventsCurveView
    {
        public CurveIEC61000Class2View(IDataNodeView recDataNode)
            : base(recDataNode)
        { }

        public override bool ContainsData
        {
            get
            {
                // this chart is optional
                if (!SettingsHelper<ViewOptions>.Current.Display.ShowIEC61000ChartForEvents)
                {
                    return false;
                }
                return base.ContainsData;
            }
        }

        /// <summary>
        /// A new limits object is created on each read; the base reads it once, when it builds the
        /// chart renderer.
        /// </summary>
        protected override IEventCurveLimits EventCurveLimitsProvider => new IEC61000_4_11_Class2();

        /// <summary>
        /// Name of the control
        /// </summary>
        public override string Text => Localization.GetString("ViewNameChartIEC61000Class2Curve");

        public override string Name => Localization.GetInvariantString("ViewNameChartIEC61000Class2Curve");

        /// <summary>
        /// With the base's 550 and 450 this gives 552 and 452, just after the ITIC view's +1
        /// offsets.
        /// </summary>
        public override int SortOrder => base.SortOrder + 2;

        public override int FocusPriority => base.FocusPriority + 2;
    }
}
