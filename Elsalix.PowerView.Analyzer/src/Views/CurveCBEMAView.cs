using System.Text;
using System.Data;

using Elsalix.PowerView.Reporting.Curves;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Event tolerance chart using the CBEMA limits; shown only when the matching display option is
    /// on.
    /// </summary>
    class CurveCBEMAView : EventsCurveView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CurveCBEMAView"/> class.
        /// </summary>
        /// <param name="recDataNode">The rec data node.</param>
        public CurveCBEMAView(IDataNodeView recDataNode)
            : base(recDataNode)
        { }

        public override bool ContainsData
        {
            get
            {
                // The display setting is checked first, so turning it off hides the chart even
                // when events exist.
                if (!SettingsHelper<ViewOptions>.Current.Display.ShowCbemaChartForEvents)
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
            // A new limits object is returned on every read.
            get { return new CbemaCurveLimits(); }
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public override string Text
        {
            get { return Localization.GetString("ViewNameChartCBEMACurve"); }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name
        {
            get { return Localization.GetInvariantString("ViewNameChartCBEMACurve"); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is static.
        /// Static view is view will always be displayed, regardless of the data node focus.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is static; otherwise, <c>false</c>.
        /// </value>
        public override bool IsStatic
        {
            // Static, so the chart stays visible whatever data node has focus.
            get { return true; }
        }


    }
}
