/*
 * Holds one inrush record's start time, trigger channel, peak current and unit info as plain
 * settable properties, and exposes a DataGridInfo column description through ISupportDataGridInfo.
 */
using System;
using Elsalix.PowerView.Presentation.PQProperties;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;

namespace Elsalix.PowerView.Presentation.ClassLocalization
{
    public class LocalizedPQInrush : ISupportDataGridInfo 
    {
        public DateTime StartTime { get; set; }
        public TrigInlChannel TriggerChannel { get; set; }
        public double CurrentMax { get; set; }
		public UnitInfo UnitInfo { get; set; }

        public DataGridInfo DataGridInfo { get; }
	}
}
