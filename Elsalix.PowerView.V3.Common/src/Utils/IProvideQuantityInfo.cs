using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Utils
{
    /// <summary>
    /// Public interface for getting quatityInfo type.
    /// </summary>
    public interface IProvideQuantityInfo
    {
        /// <summary>
        /// Abstract method for getting a QuantityInfo type and (optional) number of channel.
        /// </summary>
        QuantityInfo GetPhaseTypeOrNumberFromName(string name);
    }
}
