/*
 * Declares generating a page and exposing a list of results.
 */
#region

using System.Collections.Generic;

#endregion

namespace Elsalix.PowerView.Reporting.IEEE519.Pages
{
    internal interface IGeneratePage
    {
        void Generate();

        IList<Result> Results { get; }
    }
}
