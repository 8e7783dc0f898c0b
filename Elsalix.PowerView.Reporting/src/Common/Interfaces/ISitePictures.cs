/*
 * Declares a list of site picture strings; the property has no setter, but the returned list can
 * still be modified.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    public interface ISitePictures
    {
        IList<string> SitePictures { get; }
    }
}
