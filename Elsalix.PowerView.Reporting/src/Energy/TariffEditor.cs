/*
 * Shows a modal tariff dialog for one tariff and, only when the user confirms with OK, writes the
 * dialog's values back into that tariff and its Period; the other tariffs only supply the dialog's
 * profile choices.
 */
using System.Linq;
using System.Windows.Forms;

namespace Elsalix.PowerView.Reporting.Energy
{
    internal class TariffEditor
    {
        readonly Tariff _tariff;
        readonly System.Collections.Generic.IEnumerable<Tariff> _allTariffs;
        public TariffEditor(Tariff tariff, System.Collections.Generic.IEnumerable<Tariff> allTariffs)
        {
            _tariff = tariff;
            _allTariffs = allTariffs;
        }
        public void Edit()
        {
            // The dialog gets the tariffs reduced by a Distinct call keyed on ProfileName.
            var tariffForm = new TariffForm(_allTariffs.Distinct(x => x.ProfileName).ToList(), _tariff);
            var result = tariffForm.ShowDialog();
            if (result != DialogResult.OK)
            {
                return;
            }

            // A recurring tariff takes the dialog's recurrence type. For a non-recurring one, the
            // dialog's StopTime is reset to the tariff's current stop time, so the copy below
            // keeps that stop time.
            if (_tariff.Period.RecurrencePatternElementType != RecurrencePatternElementType.NoRecurrence)
            {
                _tariff.Period.RecurrencePatternElementType = tariffForm.RecurrenceType;
            }
            else
            {
                tariffForm.StopTime = _tariff.Period.StopBaseDateTime;
            }

            if (result != DialogResult.OK)
            {
                return;
            }
            CopyTariffData(tariffForm);
        }

        private void CopyTariffData(TariffForm tariffForm)
        {
            _tariff.Period.StartBaseDateTime = tariffForm.StartTime;
            _tariff.Period.StopBaseDateTime = tariffForm.StopTime;
            _tariff.Value = tariffForm.Value;
            _tariff.Name = tariffForm.TariffName;
            _tariff.UnitInfo = tariffForm.Unit;
            // The recurrence type is written again here after either branch in Edit, so the
            // dialog's choice is stored in both cases.
            _tariff.Period.RecurrencePatternElementType = tariffForm.RecurrenceType;
            _tariff.ProfileName = tariffForm.TariffProfile;
        }
    }
}
