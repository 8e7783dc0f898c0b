/*
 * Tabular quality-criteria view typed to the voltage harmonic criteria; it adds nothing beyond
 * passing the hosting control to its base.
 */
using System.Windows.Forms;
using Elsalix.PowerView.Presentation.ClassLocalization;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class CurrentQualityCriteriaHarmonicView : QualityCriteriaTabularView<LocalizedVoltageQualityHarmonicCriteria>
    {
        public CurrentQualityCriteriaHarmonicView(Control ctrl)
            : base(ctrl)
        {
        }
    }
}
