/*
 * Streams records from the intermediate XML file at the given path, opening a new reader for each
 * enumeration.
 */
using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    using System.Collections;

    public class XRecordResultsWrapperEnumerator : IEnumerable<XRecordResultsWrapper>
    {
        private readonly string _intermediateXmlPath;

        public XRecordResultsWrapperEnumerator(string intermediateXmlPATH)
        {
            _intermediateXmlPath = intermediateXmlPATH;
        }

        public IEnumerator<XRecordResultsWrapper> GetEnumerator()
        {
            // The using block inside the iterator keeps the reader open while the caller iterates.
            // It disposes the reader when iteration finishes or when the enumerator is disposed
            // early.
            using (var reader = new GeneralRecordXmlTextReader(_intermediateXmlPath))
            {
                foreach (var element in reader.GetXRecords())
                {
                    yield return element;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
