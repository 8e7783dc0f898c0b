/*
 * Builds the ordered channel list for a report: voltage channels of the record's phase type come
 * first, then the current, frequency and signed power channels chosen by the energy direction
 * fixed at construction. The public iterator chains private providers, picking one of the two
 * direction providers only when enumeration reaches that point. Every provider filters the
 * record's channel list lazily with Where, so nothing is read until the caller enumerates, and
 * each new enumeration filters again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Interfaces;
using Elsalix.PowerView.Reporting.Common;
using EnergyDirection = Elsalix.PowerView.Reporting.Common.EnergyDirection;
namespace Elsalix.PowerView.Reporting.Ralrarel
{
    /// <summary>
    /// Lists the voltage channels first, then the current, power and frequency channels for the configured
    /// direction.
    /// </summary>
    public class RalrarelAplicableChannels : IApplicableChannels
    {
        /// <summary>
        /// Decides which power set follows the voltages; only Consumed and Generated are handled,
        /// and any other value makes enumeration throw.
        /// </summary>
        private readonly EnergyDirection _energyDirection;

        public RalrarelAplicableChannels(EnergyDirection energyDirection)
        {
            _energyDirection = energyDirection;
        }

        /// <summary>
        /// Runs nothing on call; the body executes as the caller iterates, so any exception
        /// surfaces during enumeration rather than here.
        /// </summary>
        public IEnumerable<PQChannel> GetApplicableChannels(PQDataSingleRecord record)
        {
            foreach (var channel in new VoltageChannelsProvider().GetApplicableChannels(record))
            {
                yield return channel;
            }

            // Because this is an iterator, an unsupported direction only throws after the voltage
            // channels have already been yielded to the caller.
            IApplicableChannels applicableChannels;
            // A new provider is created on each enumeration; the providers hold no state, so this
            // costs only an allocation.
            if (_energyDirection == EnergyDirection.Consumed)
            {
                applicableChannels = new ConsumedApplicableChannels();
            }
            else if (_energyDirection == EnergyDirection.Generated)
            {
                applicableChannels = new GeneratedApplicableChannels();
            }
            else
            {
                throw new NotSupportedException($"Not supported for type {_energyDirection}");
            }

            // Current and Frequency channels appear in both direction sets, so switching direction
            // changes only the power quantity types that follow the voltages.
            foreach (var channel in applicableChannels.GetApplicableChannels(record))
            {
                yield return channel;
            }
        }

        private sealed class VoltageChannelsProvider : IApplicableChannels
        {
            public IEnumerable<PQChannel> GetApplicableChannels(PQDataSingleRecord record)
            {
                // The phase type is read once per call, when the query is built, rather than once
                // for each channel inside the filter.
                var phaseProvider = record.GetPhaseType();
                // Keeps only the numbered phases of the record's phase type. Phase 0 is excluded.
                return record.PQRecord.PQChannels
                             .Where(x => x.QuantityInfo.QuantityType == QuantityType.Voltage
                                         && x.QuantityInfo.PhaseType == phaseProvider
                                         && x.QuantityInfo.PhaseNumber != 0);
            }
        }

        /// <summary>
        /// Positive and negative power types are mutually exclusive between this provider and the
        /// consumed one, so a channel list never mixes both directions.
        /// </summary>
        private sealed class GeneratedApplicableChannels : IApplicableChannels
        {
            public IEnumerable<PQChannel> GetApplicableChannels(PQDataSingleRecord record)
            {
                // Generated (PQ EnergyDirectionProvider: Negative = generator) powers, limited to
                // phase 0 (the totals), which holds for the current and frequency channels too.
                return record.PQRecord.PQChannels
                             .Where(x => x.QuantityInfo.QuantityType == QuantityType.Current
                                         || x.QuantityInfo.QuantityType == QuantityType.ReactivePowerCapacitiveNegative
                                         || x.QuantityInfo.QuantityType == QuantityType.ReactivePowerInductiveNegative
                                         || x.QuantityInfo.QuantityType == QuantityType.ActivePowerNegative
                                         || x.QuantityInfo.QuantityType == QuantityType.Frequency)
                             .Where(x => x.QuantityInfo.PhaseNumber == 0);
            }
        }

        private sealed class ConsumedApplicableChannels : IApplicableChannels
        {
            public IEnumerable<PQChannel> GetApplicableChannels(PQDataSingleRecord record)
            {
                // Consumed (Positive = motor) powers, also limited to phase 0.
                return record.PQRecord.PQChannels
                             .Where(x => x.QuantityInfo.QuantityType == QuantityType.Current
                                         || x.QuantityInfo.QuantityType == QuantityType.ReactivePowerCapacitivePositive
                                         || x.QuantityInfo.QuantityType == QuantityType.ReactivePowerInductivePositive
                                         || x.QuantityInfo.QuantityType == QuantityType.ActivePowerPositive
                                         || x.QuantityInfo.QuantityType == QuantityType.Frequency)
                             .Where(x => x.QuantityInfo.PhaseNumber == 0);
            }
        }
    }
}
