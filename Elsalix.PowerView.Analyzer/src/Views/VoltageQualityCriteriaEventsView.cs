/*
 * Grid of LocalizedVoltageQualityEventsCriteria rows. The base class supplies all behavior and
 * receives the grid control unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Elsalix.PowerView.Presentation.ClassLocalization;

namespace Elsalix.PowerView.Analyzer.Views
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    class VoltageQualityCriteriaEventsView : QualityCriteriaTabularView<LocalizedVoltageQualityEventsCriteria>
    {
        public VoltageQualityCriteriaEventsView(Control ctrl) : base(ctrl)
        { }
    }
}
