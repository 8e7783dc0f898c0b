/*
 * Pairs the per-group costs from ExpenseHelper with the energy result they were priced from.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.Energy
{
    public class ExpenseResultInfo
    {
        public IList<decimal> Result { get; set; }

        public EnergyChannelResultInfo EnergyChannelResultInfo { get; private set; }

        /// <summary>
        /// Not set by the constructor; it stays 0 until a caller assigns it.
        /// </summary>
        public decimal Total { get; set; }

        public ExpenseResultInfo(IList<decimal> result, EnergyChannelResultInfo energyChannelResultInfo)
        {
            Result = result;
            this.EnergyChannelResultInfo = energyChannelResultInfo;
        }
    }
}
