/*
 * Declares a colored text for a pass or fail outcome.
 */
namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    public interface IPassFailString
    {
        string GetColoredString(bool passed);
    }
}
