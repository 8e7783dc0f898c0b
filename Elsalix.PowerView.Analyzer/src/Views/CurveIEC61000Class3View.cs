using System.Text;
using System.Data;

using Elsalix.PowerView.Reporting.Curves;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Event tolerance chart using the IEC 61000-4-11 class 3 limits; shown only when its display
    /// option is on.
    /// </summary>
    class CurveIEC61000Class3View : EventsCurveView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CurveIEC61000Class3View"/> class.
        /// </summary>
        /// <param name="recDataNode">The rec data node.</param>
        public CurveIEC61000Class3View(IDataNodeView recDataNode)
            : base(recDataNode)
        { }

        public override bool ContainsData
        {
            get
            {
                // The display setting is checked before the base data check, so the option alone
                // can hide the chart.
                if (!SettingsHelper<ViewOptions>.Current.Display.ShowIEC61000ChartForEvents)
                    return false;

                return base.ContainsData;
            }
        }

        /// <summary>
        /// Gets the event curve limits provider.
        /// </summary>
        /// <value>
        /// The event curve limits provider.
        /// </value>
        protected override IEventCurveLimits EventCurveLimitsProvider
        {
            get { return new IEC61000_4_11_Class3(); }
        }



        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public override string Text
        {
            get { return Localization.GetString("ViewNameChartIEC61000Class3Curve"); }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name
        {
            get { return Localization.GetInvariantString("ViewNameChartIEC61000Class3Curve"); }
        }

        public override int SortOrder
        {
            get
            {
                // Offset by 3 from the base so this chart sorts after the base curve view order;
                // e.g. a base of 100 gives 103.
                return base.SortOrder + 3;
            }
        }
        public override int FocusPriority
        {
            get
            {
                // Same offset of 3, giving this chart slightly higher focus priority than the base
                // value.
                return base.FocusPriority + 3;
            }
        }

    }
}
