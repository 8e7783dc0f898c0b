using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    /// <summary>
    /// Chooses the harmonic orders the partial weighted harmonic distortion is summed over: the
    /// orders the record holds, orders 14 to 40 checked at first.
    /// </summary>
    public class PwhdSelectionForm : SimpleSettingsForm
    {
        private readonly CheckedListBox _harmonics;

        public PwhdSelectionForm(PQDataSingleRecord record)
            : base(Properties.Resources.PwhdTitle)
        {
            var orders = record.PQRecord.PQChannels
                .Select(x => x.QuantityInfo.HarmonicNumber)
                .Where(x => x > 1)
                .Distinct()
                .OrderBy(x => x)
                .ToList();
            _harmonics = AddRow(Properties.Resources.PwhdHarmonics, new CheckedListBox { CheckOnClick = true, Height = 300 });
            foreach (var order in orders)
            {
                _harmonics.Items.Add(order, order >= 14 && order <= 40);
            }
        }

        public IList<int> SelectedHarmonics => _harmonics.CheckedItems.Cast<int>().ToList();
    }
}
