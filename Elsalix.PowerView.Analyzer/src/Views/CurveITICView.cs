/*
 * Plots voltage events against ITIC limit curves, reusing EventsCurveView for loading, tooltips
 * and control creation and changing only the limits, the names, the ordering and IsStatic. The
 * view reports no data while the ShowIticChartForEvents display option is off.
 */
using System.Windows.Forms;
using DravoTec.WinForms;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Reporting.Curves;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class CurveITICView : EventsCurveView
    {
        public CurveITICView(IDataNodeView recDataNode)
            : base(recDataNode)
        { }

        public override bool ContainsData
        {
            get
            {
                // this chart is optional
                if (!SettingsHelper<ViewOptions>.Current.Display.ShowIticChartForEvents)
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
        protected override IEventCurveLimits EventCurveLimitsProvider => new ITICCurveLimits();

        /// <summary>
        /// Name of the control
        /// </summary>
        public override string Text => Localization.GetString("ViewNameChartITICCurve");

        public override string Name => Localization.GetInvariantString("ViewNameChartITICCurve");

        /// <summary>
        /// With the base's 550 and 450 this gives 551 and 451, ahead of the IEC 61000 Class 2
        /// view's +2 offsets.
        /// </summary>
        public override int SortOrder => base.SortOrder + 1;

        public override int FocusPriority => base.FocusPriority + 1;

        public override bool IsStatic => true;
    }
}
