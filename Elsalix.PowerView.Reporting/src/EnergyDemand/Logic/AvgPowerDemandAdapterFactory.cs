/*
 * Chooses the chart row adapter that matches the energy direction and hands it the same average
 * power demand rows. Get returns a new consumed or generated adapter on each call and throws
 * NotImplementedException for any other direction. The rows are passed on as given, without being
 * enumerated here.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.EnergyDemand.ReportRows;

namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    class AvgPowerDemandAdapterFactory
    {
        private readonly IEnumerable<AvgPowerDemandRow> _avgPowDemand;
        private readonly Common.EnergyDirection _energyDirection;

        public AvgPowerDemandAdapterFactory(IEnumerable<AvgPowerDemandRow> avgPowDemand, Common.EnergyDirection energyDirection)
        {
            _avgPowDemand = avgPowDemand;
            _energyDirection = energyDirection;
        }

        public IReportRows<AvgPowerDemandChartRow> Get()
        {
            switch (_energyDirection)
            {
                case Common.EnergyDirection.Consumed:
                    return new AvgPowerConsumedDemandChartRowAdapter(_avgPowDemand);
                case Common.EnergyDirection.Generated:
                    return new AvgPowerGeneratedDemandChartRowAdapter(_avgPowDemand);
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
