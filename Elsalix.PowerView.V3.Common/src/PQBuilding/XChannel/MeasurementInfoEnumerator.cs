/*
 * Flattens a sequence of XML records into MeasurementInfo values. For each record it creates an
 * XPath navigator, asks the channel collection for that record's floats, and tags each float with
 * a zero-based record index and a measurement index that restarts at zero for each record.
 * Enumeration is lazy, and the record source is read again on every iteration.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    public class MeasurementInfoEnumerator : IEnumerable<MeasurementInfo>
    {
        private readonly IEnumerable<XRecordResultsWrapper> _recordResult;
        private readonly PQChannelMapContainerCollection _channels;

        public MeasurementInfoEnumerator(IEnumerable<XRecordResultsWrapper> recordResult, PQChannelMapContainerCollection channels )
        {
            _recordResult = recordResult;
            _channels = channels;
        }

        public IEnumerator<MeasurementInfo> GetEnumerator()
        {
            var recordIndex = 0;
            foreach (var element in _recordResult)
            {
                var navigator = element.Element.CreateNavigator();
                var measurementIndex = 0;
                // The measurement index is only the position in this sequence, so the collection
                // must yield floats in the same order for every record.
                var floats = _channels.GetFloats(navigator);
                foreach (var f in floats)
                {
                    yield return new MeasurementInfo(recordIndex, measurementIndex, f);
                    measurementIndex++;
                }
                recordIndex++;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
