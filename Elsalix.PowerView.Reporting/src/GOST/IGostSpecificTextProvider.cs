/*
 * Declares specific text variables, plus a step that enables the specific content in a report.
 */
#region

using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;

#endregion

namespace Elsalix.PowerView.Reporting.GOST
{
    public interface IGostSpecificTextProvider
    {
        IEnumerable<StiVariable> GetTexts();
        void EnableSpecific(IStiReport report);
    }
}
