/*
 * Supplies a customer-name regular expression as a pattern string.
 */
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public interface ICustomerNameRegex
    {
        string Pattern { get; }
    }
}
