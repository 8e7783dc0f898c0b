/*
 * Holds a transient record's start, end and trigger times, phase number, trigger level and trigger
 * channel as settable properties, and exposes a DataGridInfo column description through
 * ISupportDataGridInfo.
 */
using System;
using Elsalix.PowerView.Presentation.PQProperties;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;

namespace Elsalix.PowerView.Presentation.ClassLocalization
{
    public class LocalizedPQTransient : ISupportDataGridInfo 
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public DateTime TriggerTime { get; set; }
        public int PhaseNo { get; set; }
        public double TriggerLevel { get; set; }
        public TransientTriggerChannel TriggerChannel { get; set; }

        public DataGridInfo DataGridInfo { get; }
    }
}
