using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    /// <summary>
    /// Settings of a report that carries site pictures; the contact selection window adds the picture paths.
    /// </summary>
    public interface IReportImages
    {
        IList<string> SitePictures { get; }
    }
}
