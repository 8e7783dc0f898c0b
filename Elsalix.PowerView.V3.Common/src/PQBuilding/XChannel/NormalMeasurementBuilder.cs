/*
 * Turns one measurement map into XML. The feeder supplies the measurement's data, which is wrapped
 * in a BinaryData element with DataType set to Single. That element is appended to the
 * measurement's own streaming element, which is returned for the caller to place under its
 * channel.
 */
using System.Xml.Linq;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    public class NormalMeasurementBuilder : IMeasurementBuilder
    {
        private readonly IBinaryDataFeeder _feeder;

        public NormalMeasurementBuilder(IBinaryDataFeeder feeder)
        {
            _feeder = feeder;
        }

        public XStreamingElement Build(IMeasurementMapContainer measurement)
        {
            // The feeder decides what data backs this measurement; this builder only wraps it.
            var feed = _feeder.Get(measurement);
            var data = XStreamingElementBuilder.StartBuilding()
                                               .WithName("BinaryData")
                                               .WithAttribute("DataType", "Single")
                                               .WithContent(feed)
                                               .Build();
            var xmeasurement = measurement.PQMeasurement.AsXStreamingElement();
            xmeasurement.Add(data);
            return xmeasurement;
        }
    }
}
