/*
 * Hands out a processor per record file type, all but one built around the same binary-to-XML
 * converter given to the constructor. Each Get method creates a new processor on every call, so
 * processors are not shared between callers.
 */
using Elsalix.PowerView.V3.Common.Converters;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.Processor.SelParser;

namespace Elsalix.PowerView.V3.Common.Base
{
	class ProcessorContainter
	{
		private readonly IBinaryToXmlConverter _binary2Xml;

		public ProcessorContainter(IBinaryToXmlConverter binary2Xml)
		{
			_binary2Xml = binary2Xml;
		}
		public IProcessor GetAlarmProcessor()
		{
		    return new AlarmsProcessorBinary(_binary2Xml);
		}

		public IProcessor GetEventsProcessor()
		{
			return new EventProcessor(_binary2Xml);
		}

		public IProcessor GetInlProcessor()
		{
			return new InrushGeneralListProcessor(_binary2Xml);
		}

		public IProcessor GetInrushProcessor()
		{
			return new InrushProcessor(_binary2Xml);
		}

		public IProcessor GetSignallingProcessor()
		{
			return new SignallingEventProcessor(_binary2Xml);
		}

		public IProcessor GetRvcProcessor()
		{
			return new RvcProcessor(_binary2Xml);
		}

		public IProcessor GetAvgProcessor()
		{
			return new AvgProcessor(_binary2Xml);
		}

		public IProcessor GetTrlProcessor()
		{
			return new TrlProcessor(_binary2Xml);
		}

		public IProcessor GetSelProcessor()
		{
			// The sel processor is built with a new SelObjectWrapper instead of the shared
			// converter.
			return new PQBuilding.Xml2PQData.Processor.SelProcessor(new SelObjectWrapper());
		}
	}
}
