/*
 * Turns one snapshot result project into a flat list of power-quality channels, and returns only
 * the channels a quantity filter lets through. The constructor stores the project and the filter,
 * then runs MapChannels once. MapChannels pushes every scope, harmonic and interharmonic series
 * into a single ChannelMapper through fluent SetType, channel-setting and MapMeasurement calls.
 * GetFilteredChannels is the only output path: it reads the mapper's channels back and drops those
 * the filter excludes.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;

namespace Elsalix.PowerView.V3.Common.PQBuilding.SnapshotRecord
{
    /// <summary>
    /// Mapping runs only in the constructor, so the mapped channel set is complete before any
    /// caller can read it.
    /// </summary>
    public class SnapShotChannelList : IFilteredPQChannelList
    {
        /// <summary>
        /// Read only by MapChannels, which dereferences its line groups without null checks.
        /// </summary>
        private readonly ProjectUIF_RESULTS _project;
        /// <summary>
        /// Owned by this instance, filled by MapChannels and read back by GetFilteredChannels.
        /// </summary>
        private readonly ChannelMapper _mapperChannel;
        /// <summary>
        /// Consulted once per channel, each time the filtered result is enumerated.
        /// </summary>
        private readonly IFilter<QuantityInfo> _channelFilterFactory;

        /// <summary>
        /// Mapping runs eagerly here, so L1, L2, L3, L12, L23 and L31 must be non-null when
        /// constructing; N and INV may be null.
        /// </summary>
        public SnapShotChannelList(ProjectUIF_RESULTS project, IFilter<QuantityInfo> channelFilterFactory)
        {
            _project = project;
            _mapperChannel = new ChannelMapper();
            _channelFilterFactory = channelFilterFactory;
            MapChannels();
        }

        /// <summary>
        /// Makes 44 MapMeasurement calls when both N and INV are present, and 36 when neither is: 6
        /// scope voltage, 6 scope current and 6 for each of the four spectrum groups, plus 2 for
        /// INV and 6 for N. Changing the sequence of calls changes the sequence in which the mapper
        /// receives channels.
        /// </summary>
        private void MapChannels()
        {
            // Phase conductors L1 to L3 map to PhaseType.Phase indices 1 to 3, and the pairs L12,
            // L23 and L31 map to PhaseType.Line indices 1 to 3. Each series becomes a new array of
            // its elements' Value.
            _mapperChannel.SetType(QuantityType.Voltage).SetChannel(PhaseType.Phase, 1, false)
                .MapMeasurement(_project.L1.SCOPE_U.Select(s => s.Value).ToArray())
                .SetChannel(PhaseType.Phase, 2, false).MapMeasurement(_project.L2.SCOPE_U.Select(s => s.Value).ToArray())
                .SetChannel(PhaseType.Phase, 3, false).MapMeasurement(_project.L3.SCOPE_U.Select(s => s.Value).ToArray())
                .SetChannel(PhaseType.Line, 1, false).MapMeasurement(_project.L12.SCOPE_U.Select(s => s.Value).ToArray())
                .SetChannel(PhaseType.Line, 2, false).MapMeasurement(_project.L23.SCOPE_U.Select(s => s.Value).ToArray())
                .SetChannel(PhaseType.Line, 3, false).MapMeasurement(_project.L31.SCOPE_U.Select(s => s.Value).ToArray());
            // The neutral is optional; its voltage and current scope series go in under
            // PhaseType.Phase index 0, a slot no line phase uses.
            if (_project.N != null)
            {
                _mapperChannel.SetType(QuantityType.Voltage).SetChannel(PhaseType.Phase, 0, false)
                .MapMeasurement(_project.N.SCOPE_U.Select(s => s.Value).ToArray());

                _mapperChannel.SetType(QuantityType.Current).SetChannel(PhaseType.Phase, 0, false)
                .MapMeasurement(_project.N.SCOPE_I.Select(s => s.Value).ToArray());
            }

            // Inverter data also uses Phase index 0 but stays distinct from the neutral through
            // its own InverterVoltage and InverterCurrent types.
            if (_project.INV != null)
            {
                _mapperChannel.SetType(QuantityType.InverterVoltage).SetChannel(PhaseType.Phase, 0, false)
                .MapMeasurement(_project.INV.SCOPE_U.Select(s => s.Value).ToArray());

                _mapperChannel.SetType(QuantityType.InverterCurrent).SetChannel(PhaseType.Phase, 0, false)
                .MapMeasurement(_project.INV.SCOPE_I.Select(s => s.Value).ToArray());
            }

            // Repeats the voltage layout, reading SCOPE_I instead of SCOPE_U, so a conductor has
            // the same phase type and index for current as for voltage.
            _mapperChannel.SetType(QuantityType.Current).SetChannel(PhaseType.Phase, 1, false)
                .MapMeasurement(_project.L1.SCOPE_I.Select(s => s.Value).ToArray())
                .SetChannel(PhaseType.Phase, 2, false).MapMeasurement(_project.L2.SCOPE_I.Select(s => s.Value).ToArray())
                .SetChannel(PhaseType.Phase, 3, false).MapMeasurement(_project.L3.SCOPE_I.Select(s => s.Value).ToArray())
                .SetChannel(PhaseType.Line, 1, false).MapMeasurement(_project.L12.SCOPE_I.Select(s => s.Value).ToArray())
                .SetChannel(PhaseType.Line, 2, false).MapMeasurement(_project.L23.SCOPE_I.Select(s => s.Value).ToArray())
                .SetChannel(PhaseType.Line, 3, false).MapMeasurement(_project.L31.SCOPE_I.Select(s => s.Value).ToArray());

            if (_project.N != null)
            {
                // Neutral spectra are mapped before the line spectra, matching the scope section's
                // order.
                _mapperChannel.SetType(QuantityType.VoltageHarmonic).SetHarmonicListSnapshotChannel(PhaseType.Phase, 0)
                    .MapMeasurement(_project.N.HARM_U.Select(s => s.Value).ToArray());
                _mapperChannel.SetType(QuantityType.CurrentHarmonic).SetHarmonicListSnapshotChannel(PhaseType.Phase, 0)
                    .MapMeasurement(_project.N.HARM_I.Select(s => s.Value).ToArray());

                _mapperChannel.SetType(QuantityType.VoltageInterHarmonic).SetHarmonicListSnapshotChannel(PhaseType.Phase, 0)
                    .MapMeasurement(_project.N.INTER_HARM_U.Select(s => s.Value).ToArray());
                _mapperChannel.SetType(QuantityType.CurrentInterHarmonic).SetHarmonicListSnapshotChannel(PhaseType.Phase, 0)
                    .MapMeasurement(_project.N.INTER_HARM_I.Select(s => s.Value).ToArray());
            }

            // Spectra go through SetHarmonicListSnapshotChannel instead of SetChannel, with the
            // same numbering as the scope channels. For example, the L23 harmonic voltage lands at
            // VoltageHarmonic, Line, 2.
            _mapperChannel.SetType(QuantityType.VoltageHarmonic).SetHarmonicListSnapshotChannel(PhaseType.Phase, 1)
                .MapMeasurement(_project.L1.HARM_U.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Phase, 2).MapMeasurement(_project.L2.HARM_U.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Phase, 3).MapMeasurement(_project.L3.HARM_U.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Line, 1).MapMeasurement(_project.L12.HARM_U.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Line, 2).MapMeasurement(_project.L23.HARM_U.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Line, 3).MapMeasurement(_project.L31.HARM_U.Select(s => s.Value).ToArray());

            _mapperChannel.SetType(QuantityType.CurrentHarmonic).SetHarmonicListSnapshotChannel(PhaseType.Phase, 1)
                .MapMeasurement(_project.L1.HARM_I.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Phase, 2).MapMeasurement(_project.L2.HARM_I.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Phase, 3).MapMeasurement(_project.L3.HARM_I.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Line, 1).MapMeasurement(_project.L12.HARM_I.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Line, 2).MapMeasurement(_project.L23.HARM_I.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Line, 3).MapMeasurement(_project.L31.HARM_I.Select(s => s.Value).ToArray());

            _mapperChannel.SetType(QuantityType.VoltageInterHarmonic).SetHarmonicListSnapshotChannel(PhaseType.Phase, 1)
                .MapMeasurement(_project.L1.INTER_HARM_U.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Phase, 2).MapMeasurement(_project.L2.INTER_HARM_U.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Phase, 3).MapMeasurement(_project.L3.INTER_HARM_U.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Line, 1).MapMeasurement(_project.L12.INTER_HARM_U.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Line, 2).MapMeasurement(_project.L23.INTER_HARM_U.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Line, 3).MapMeasurement(_project.L31.INTER_HARM_U.Select(s => s.Value).ToArray());

            // This is the last group, so current interharmonic channels are the final ones the
            // mapper receives.
            _mapperChannel.SetType(QuantityType.CurrentInterHarmonic).SetHarmonicListSnapshotChannel(PhaseType.Phase, 1)
                .MapMeasurement(_project.L1.INTER_HARM_I.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Phase, 2).MapMeasurement(_project.L2.INTER_HARM_I.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Phase, 3).MapMeasurement(_project.L3.INTER_HARM_I.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Line, 1).MapMeasurement(_project.L12.INTER_HARM_I.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Line, 2).MapMeasurement(_project.L23.INTER_HARM_I.Select(s => s.Value).ToArray())
                .SetHarmonicListSnapshotChannel(PhaseType.Line, 3).MapMeasurement(_project.L31.INTER_HARM_I.Select(s => s.Value).ToArray());
        }
        
        /// <summary>
        /// Where is lazy, so GetChannels and ShouldBeExcluded run each time the result is
        /// enumerated, not when this method is called. A channel is kept only when ShouldBeExcluded
        /// returns false for its QuantityInfo.
        /// </summary>
        public IEnumerable<PQChannel> GetFilteredChannels()
        {
            return _mapperChannel.GetChannels().Where(s => !_channelFilterFactory.ShouldBeExcluded(s.QuantityInfo));
        }
    }
}
