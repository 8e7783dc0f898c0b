using Elsalix.PowerView.Reporting.CodigoDeRed.Resources;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Rows
{
    /// <summary>
    /// Builds a requirements-page line; the requirement text is the resource "Requirement" plus
    /// the requirement number.
    /// </summary>
    internal class ReportRequirementRowFactory : IReportRequirementRowFactory
    {
        private readonly IPassFailString _passFailString = new CodigoDeRedPassFailString();

        public ReportRequirementRow Build(bool passed, int index)
        {
            return new ReportRequirementRow
            {
                Index = index,
                Requirement = CodigoDeRedResources.ResourceManager.GetString("Requirement" + index, CodigoDeRedResources.Culture) ?? index.ToString(),
                Passed = passed,
                Result = _passFailString.GetColoredString(passed)
            };
        }
    }
}
