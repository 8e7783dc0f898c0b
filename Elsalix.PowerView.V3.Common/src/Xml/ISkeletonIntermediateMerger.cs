using System.Xml.Linq;

namespace Elsalix.PowerView.V3.Common.Xml
{
    /// <summary>
    /// Public interface for creating XStreamingElement objects; it is used by XmlGeneralRecord objects.
    /// </summary>
    public interface ISkeletonIntermediateMerger
    {
        /// <summary>
        /// Returns a streaming element, so the merged XML is built only when it is written.
        /// </summary>
        XStreamingElement Get();
    }
}
