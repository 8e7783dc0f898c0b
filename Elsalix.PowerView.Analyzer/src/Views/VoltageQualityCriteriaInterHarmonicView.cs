/*
 * Tabular editor for voltage interharmonic quality criteria, whose add-row action copies the last
 * row or starts from a default criterion.
 */
using System;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.ClassLocalization;

namespace Elsalix.PowerView.Analyzer.Views
{
    class VoltageQualityCriteriaInterHarmonicView : QualityCriteriaTabularView<LocalizedVoltageQualityInterHarmonicCriteria>
    {
      
        protected override void ContextMenu_AddRowMenuItemClicked(object sender, EventArgs e)
        {
            PQCriteria lastCriteria = null;
            if (_listOfRows.Count > 0)
            {
                // The new row is a deep copy of the last one, with its harmonic number raised by
                // one while below 50, so it stops at 50: 49 becomes 50 and 50 stays 50.
                lastCriteria = ((LocalizedVoltageQualityCriteria)_listOfRows[_listOfRows.Count-1]).Criteria.GetUniqueDeepCopy();

                if (lastCriteria.QuantityInfo.HarmonicNumber < 50)
                    lastCriteria.QuantityInfo = lastCriteria.QuantityInfo.SetHarmonicNumber(lastCriteria.QuantityInfo.HarmonicNumber + 1);
            }
            else
            {
                // With no rows yet, the first row starts from this default Vrms_inter criterion on
                // the neutral phase, measured in volts.
                lastCriteria = new PQCriteria(new QuantityInfo(QuantityType.Vrms_inter, PhaseType.Neutral, 0, IntervalType.Agg150Cycles200ms, 1, false),
                new UnitInfo(Unit.Volts), 0, 0, 2,95);
            }
            _listOfRows.Add(new LocalizedVoltageQualityInterHarmonicCriteria(CriteriaProvider, lastCriteria));
        }

        public VoltageQualityCriteriaInterHarmonicView(System.Windows.Forms.Control ctrl, Func<IPQCriteriaProvider> providerGetter)
            : base(ctrl, providerGetter)
        {

        }
    }
}
