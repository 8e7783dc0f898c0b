/*
 * Supplies a file's lines one at a time; callers must dispose it.
 */
using System;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public interface IFileLineFeeder : IDisposable
    {
        string NextLine();
    }
}
