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
	}
}
