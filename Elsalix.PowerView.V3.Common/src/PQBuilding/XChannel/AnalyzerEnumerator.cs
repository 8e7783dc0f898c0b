/*
 * Streams record-result wrappers lazily out of an XML string. Each enumeration opens a fresh
 * reader over the stored text, moves to the first record-results element, and yields one wrapper
 * for it and one for each following sibling. The reader is disposed when enumeration finishes or
 * the consumer stops early. Text without any record-results element yields an empty sequence.
 */
using System.Collections;
using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.PQBuilding;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    
    
    public class AnalyzerEnumerator : IEnumerable<XRecordResultsWrapper>
    {
        private readonly string _intermediateXml;

        public AnalyzerEnumerator( string intermediateXml)
        {
            _intermediateXml = intermediateXml;
        }

        public IEnumerator<XRecordResultsWrapper> GetEnumerator()
        {
            using (var reader = new GeneralRecordXmlTextReader(_intermediateXml))
            {
                var found = reader.ReadToFirstRecordResults();

                if(!found)
                    yield break;
                
                // The first match is read here because the sibling search only moves forward from
                // the current element.
                yield return XRecordResultsWrapper.ReadFrom(reader);

                while (reader.ReadToNextRecordResultsSibling())
                {
                    yield return XRecordResultsWrapper.ReadFrom(reader);
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
