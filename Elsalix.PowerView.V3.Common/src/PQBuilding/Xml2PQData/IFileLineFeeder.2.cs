/*
 * Disposable source handing out one line per NextLine call; callers should dispose it.
 */
using System;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public interface IFileLineFeeder : IDisposable
    {
        string NextLine();
    }
}
