using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.ScalarProcessors;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.SnapshotRecord
{
	/// <summary>
	/// Holds the factories, channel filter and scaling processors used to turn results into record
	/// values. All of them are supplied by the caller.
	/// </summary>
	public class PQRecordBuilder : IPQRecordBuilder
	{
		private readonly IValueFactory<VectorValue> _vectorValueFactory;
		private readonly IValueFactory<ScalarValue> _scalarValueFactory;
		private readonly IValueFactory<ConnectionCheckValue> _connectionCheckFactory;
		private readonly IFilteredPQChannelList _ipqChannelList;
		private readonly IScalarProcessor _powerTableRescaler;
		private readonly IScalarProcessor _scalarNormalizer;
		private readonly BasicScaler _basicScaler;

		/// <summary>
		/// The vector factory arrives as valueFactory. The two IScalarProcessor arguments are told
		/// apart only by their position.
		/// </summary>
		public PQRecordBuilder(
			IValueFactory<VectorValue> valueFactory,
			IValueFactory<ScalarValue> scalarValueFactory,
			IValueFactory<ConnectionCheckValue> connectionCheckFactory,
			IFilteredPQChannelList ipqChannelList,
			IScalarProcessor powerTableRescaler,
			IScalarProcessor scalarNormalizer,
			BasicScaler basicScaler
		)
		{
			_vectorValueFactory = valueFactory;
			_scalarValueFactory = scalarValueFactory;
			_ipqChannelList = ipqChannelList;
			_powerTableRescaler = powerTableRescaler;
			_scalarNormalizer = scalarNormalizer;
			_basicScaler = basicScaler;
			_connectionCheckFactory = connectionCheckFactory;
		}

		/// <summary>
		/// Adds the snapshot's scalars, vectors, connection check values and channels. Each scalar
		/// first gets the unit prefix that suits its value; the power-table values are then brought
		/// to the voltage's prefix, and a quantity whose values still differ in prefix gets one
		/// common prefix.
		/// </summary>
		public void Initialize(PQRecord pqRecord)
		{
			_scalarValueFactory.Map();
			var scalars = _scalarValueFactory.GetFilteredValues().ToList();
			scalars.ForEach(_basicScaler.InitPrefixFromValue);
			_powerTableRescaler.Process(scalars);
			_scalarNormalizer.Process(scalars);
			pqRecord.PQAllScalars.AddRange(scalars);
			// A snapshot has one window, so its scalars are also the shown ones (SnapshotRecordBuilder.Repair reads them there).
			pqRecord.PQScalars.AddRange(scalars);

			_vectorValueFactory.Map();
			pqRecord.PQVectors.AddRange(_vectorValueFactory.GetFilteredValues());

			_connectionCheckFactory.Map();
			pqRecord.PQConnectionCheck.AddRange(_connectionCheckFactory.GetFilteredValues());

			foreach (var channel in _ipqChannelList.GetFilteredChannels())
			{
				pqRecord.AddChannel(channel);
			}
		}
	}
}
