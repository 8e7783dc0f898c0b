/*
 * Grid of LocalizedVoltageQualityHarmonicCriteria rows. The base class supplies all behavior and
 * receives the grid control unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Elsalix.PowerView.Presentation.ClassLocalization;

namespace Elsalix.PowerView.Analyzer.Views
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    class VoltageQualityCriteriaHarmonicView : QualityCriteriaTabularView<LocalizedVoltageQualityHarmonicCriteria>
    {
        public VoltageQualityCriteriaHarmonicView(Control ctrl) : base(ctrl)
        { }
    }
}
