using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
	internal class AvgPowerDemandMeasProvider
	{
		private readonly IWiringBasedQuantityInfo _wiringBasedQuantity;

		public AvgPowerDemandMeasProvider(IWiringBasedQuantityInfo wiringBasedQuantity)
		{
			_wiringBasedQuantity = wiringBasedQuantity;
		}

		public IEnumerable<PQMeasurement> Get(PQDataSingleRecord rec)
		{
			var infos = _wiringBasedQuantity.GetInfo();
			foreach (var qInfo in infos)
			{
				yield return GetMeasurement(rec, qInfo);
			}
		}
        private PQMeasurement GetMeasurement(PQDataSingleRecord rec, PQChannel channel)
        {
            // Throws if a channel holds more than one RmsAvgAgg measurement.
            var meas = channel.PQMeasurements.SingleOrDefault(x => x.IntervalType == IntervalType.RmsAvgAgg);
            if (meas != null)
            {
                return meas;
            }

            // The NaN series gets the record's interval count so that it lines up with real
            // series. This step reads the channel's parent record chain, which must be set.
            var ints = channel.ParentRecord.ParentPQDataSingleRecord.PQRecordProperties.NumberOfIntervals;
            var empty = Enumerable.Repeat(float.NaN, ints).ToArray();
            
            meas = new PQMeasurement(IntervalType.RmsAvgAgg) { ParentChannel = channel };
            meas.SetData(empty);
            // Links the new measurement's channel to this record's PQRecord.
            meas.ParentChannel.ParentRecord = rec.PQRecord;
            return meas;
        }
        
        private PQMeasurement GetMeasurement(PQDataSingleRecord rec, IQuantityInfo qInfo)
        {
            var qChannel = GetChannel(rec, qInfo);
			return GetMeasurement(rec, qChannel);
		}

        private PQChannel GetChannel(PQDataSingleRecord rec, IQuantityInfo qInfo)
        {
            // A channel matches on quantity type and phase; SingleOrDefault throws if two channels
            // match.
            var qChannel =
                    rec.PQRecord.PQChannels.SingleOrDefault(
                        x =>
							x.QuantityInfo.QuantityType == qInfo.QuantityType &&
                            x.QuantityInfo.PhaseType == qInfo.PhaseType &&
                            x.QuantityInfo.QuantityType == qInfo.QuantityType);

            //ce se razlikujeta imam "prazen" kanal:

            if (qChannel == null)
            {
                // With no match, a new channel with the requested info is made and pointed at this
                // record, so the measurement path above can reach the interval count.
                qChannel = new PQChannel(qInfo) { ParentRecord = rec.PQRecord };
            }
            return qChannel;
        }
    }
}
