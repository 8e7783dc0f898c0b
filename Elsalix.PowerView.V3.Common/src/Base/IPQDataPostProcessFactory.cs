/*
 * Selects an IPostProcess for a given ProfileEnum profile.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PQ.Calculator;

namespace Elsalix.PowerView.V3.Common.Base
{
    public interface IPQDataPostProcessFactory
    {
        IPostProcess GetPostProcess(ProfileEnum profile);
    }
}
