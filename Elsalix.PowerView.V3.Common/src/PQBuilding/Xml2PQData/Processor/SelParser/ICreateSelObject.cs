/*
 * Covariant factory that builds a T from a string and also exposes an Object property.
 */
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.Processor.SelParser
{
    interface ICreateSelObject<out T>
    {
        T Create(string str);

        T Object { get; }
    }
}
