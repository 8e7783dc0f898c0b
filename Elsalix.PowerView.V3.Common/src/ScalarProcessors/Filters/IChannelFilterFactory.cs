using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    /// <summary>
    /// Public interface for creating a filter object used in value list
    /// removing operations.
    /// </summary>
    public interface IChannelFilterFactory
    {
        /// <summary>
        /// Abstract method for creating a single or combing IFilter&lt;QuantityInfo&gt;
        /// object.
        /// </summary>
        IFilter<QuantityInfo> Create();
    }
}
