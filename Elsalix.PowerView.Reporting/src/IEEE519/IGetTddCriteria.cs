/*
 * Declares a TDD criteria set made of a description, its list of limits, and a standard name and
 * section.
 */
#region

using System.Collections.Generic;
using Elsalix.PowerView.PQ;

#endregion

namespace Elsalix.PowerView.Reporting.IEEE519
{
    internal interface IGetTddCriteria
    {
        string GetDescription();
        IEnumerable<TddLimit> GetCriteria();
        string Section { get; }
        string Standard { get; }
    }
}
