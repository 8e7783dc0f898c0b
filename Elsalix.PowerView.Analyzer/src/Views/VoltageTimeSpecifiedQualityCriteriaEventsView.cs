/*
 * Grid of LocalizedVoltageQualityTimeSpecifiedCriteria rows. The base class supplies all behavior
 * and receives the grid control unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Elsalix.PowerView.Presentation.ClassLocalization;

namespace Elsalix.PowerView.Analyzer.Views
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    class VoltageTimeSpecifiedQualityCriteriaEventsView : QualityCriteriaTabularView<LocalizedVoltageQualityTimeSpecifiedCriteria>
    {
        public VoltageTimeSpecifiedQualityCriteriaEventsView(Control ctrl) : base(ctrl)
        { }
    }
}
