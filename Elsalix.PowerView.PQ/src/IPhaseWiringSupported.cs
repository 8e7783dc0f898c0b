using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Common.Interfaces.Instrumentation
{
    /// <summary>
    /// Which phase wirings an instrument's settings offer (the remote configuration's wiring list). Kept in PQ
    /// beside PhaseWiring, in the namespace its implementer imports, like IFrequencySupported in 007.
    /// </summary>
    public interface IPhaseWiringSupported : ISettingSupported<PhaseWiring>
    {
    }
}
