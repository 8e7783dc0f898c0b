/*
 * Builds the two views shown for an e-meter record: the record information view and the e-meter
 * table, in that order.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class EmeterViewsFactory : ViewsFactoryBase
    {
        public EmeterViewsFactory(RecordAnalyzer recordAnalyzer)
            : base(recordAnalyzer)
        {
        }

        public override IEnumerable<View> CreateViews()
        {
            var recordInfo = new RecordInfoView();
            var emeterTable = new EmeterView();

            return new List<View>() { recordInfo, emeterTable };
        }
    }
}
