/*
 * Builds a list of PQ channels through chained calls. SetType fixes the quantity type used by
 * later calls. Each SetChannel or SetHarmonicListSnapshotChannel appends a new channel and makes
 * it the current one, and MapMeasurement parses strings into a measurement attached to that
 * current channel. Calls must therefore go in the order SetType, then SetChannel, then
 * MapMeasurement; GetChannels returns every channel added so far.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public class ChannelMapper
    {
        private QuantityType _currentType;
        private PQChannel _currentChannel;
        private readonly List<PQChannel> _list;

        public ChannelMapper()
        {
            _list = new List<PQChannel>();
        }

        public ChannelMapper SetType(QuantityType qType)
        {
            _currentType = qType;
            return this;
        }


        public ChannelMapper SetChannel(PhaseType phaseType, int phaseNumber,
            bool isHarmonicListSnapshot = false, int harmonicNumber = 0)
        {
            // The channel captures the type from the last SetType call, so a later SetType changes
            // only the channels created after it.
            _currentChannel =
                new PQChannel(new QuantityInfo(_currentType, phaseType, phaseNumber, IntervalType.Undefined,
                    harmonicNumber,
                    isHarmonicListSnapshot));
            _list.Add(_currentChannel);
            return this;
        }

        public ChannelMapper SetHarmonicListSnapshotChannel(PhaseType phaseType, int phaseNumber)
        {
            return SetChannel(phaseType, phaseNumber, true);
        }

        public ChannelMapper MapMeasurement(IEnumerable<string> values, IntervalType intervalType = IntervalType.Undefined)
        {
            var floats = new List<float>();
            foreach (var s in values)
            {
                // A string that fails to parse becomes NaN, so the array keeps one entry per input
                // and positions stay aligned; for example ["1.5", "x"] gives [1.5, NaN].
                if (s.TryParseFloat(out var val))
                {
                    floats.Add(val);
                }
                else
                {
                    floats.Add(float.NaN);
                }
            }

            var measurement = new PQMeasurement(intervalType, PQConversion.GetDefaultUnit(_currentType), floats.ToArray());
            // SetChannel must have been called first, since _currentChannel has no value until
            // then.
            _currentChannel.AddMeasurement(measurement);
            return this;
        }

        public IEnumerable<PQChannel> GetChannels()
        {
            return _list;
        }
    }
}
