using System.Collections.Generic;
using Elsalix.PowerView.Analyzer.Views.PowerPV;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Chooses the RMS values grid for a record: the grid whose tables follow the record's phase
    /// wiring (and dealer); data that is not a single record gets none.
    /// </summary>
    internal class RmsValuesViewSelector
    {
        private readonly object _actualData;

        public RmsValuesViewSelector(object actualData)
        {
            _actualData = actualData;
        }

        public IEnumerable<View> GetGridViews()
        {
            var record = _actualData as PQDataSingleRecord;
            if (record == null)
                return new View[0];

            IWiringTableFilter filter = new WiringFilterProvider(record.GetPhaseWiring(),
                record.PQRecordProperties.ActualInstrumentUsed.Dealer).GetWiringTableFilter();
            return new View[] { new RmsValuesXtraGridView(rows => new RmsValuesSortPV(rows, filter)) };
        }
    }
}
