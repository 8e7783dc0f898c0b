/*
 * Gives typed access to the three positional entries of a Project's Items array, and turns an
 * XElement into a strong type through the serializer.
 */
using System.Xml.Linq;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.GeneralRecord;
using Elsalix.PowerView.V3.Common.Xml.Header;
using Project = Elsalix.PowerView.V3.Common.Xml.GeneralRecord.Project;

namespace Elsalix.PowerView.V3.Common.Extensions
{
    public static class ProjectExtensions
    {
        public static ProjectRECORDS GetRecords(this Project me)
        {
            // Items is read by position: 0 is the file header, 1 the UIF params and 2 the records.
            // A different order makes the cast throw InvalidCastException, and a shorter array
            // throws IndexOutOfRangeException.
            return (ProjectRECORDS) me.Items[2];
        }

        public static ProjectUIF_PARAMS GetUifParams(this Project me)
        {
            return (ProjectUIF_PARAMS) me.Items[1];
        }

        public static ProjectFILE_HEADER GetFileHeader(this Project me)
        {
            return (ProjectFILE_HEADER) me.Items[0];
        }

        public static T AsStrongType<T>(this XElement me)
        {
            // The serializer gets the element's XML text and its local name, without the
            // namespace.
            return Serializers.GetStrongTypeNoRoot<T>(me.ToString(), me.Name.LocalName);
        }
    }
}
