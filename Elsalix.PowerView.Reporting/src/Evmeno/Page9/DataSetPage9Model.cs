/*
 * Holds a sequence of Page9FaultyIntervalsModel items in its single Faults property.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.Evmeno.Page9
{
    public class DataSetPage9Model
    {
        public IEnumerable<Page9FaultyIntervalsModel> Faults { get; set; }
    }
}
