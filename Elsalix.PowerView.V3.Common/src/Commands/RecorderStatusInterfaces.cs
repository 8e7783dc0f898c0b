namespace Elsalix.PowerView.V3.Common.Commands
{
    /// <summary>Readiness rules of the general recorder.</summary>
    public interface IGeneralRecorderStatus : IRecorderStatus { }

    /// <summary>Readiness rules of the waveform recorder.</summary>
    public interface IWaveformRecorderStatus : IRecorderStatus { }

    /// <summary>Readiness rules of the transient recorder.</summary>
    public interface ITransientRecorderStatus : IRecorderStatus { }

    /// <summary>Readiness rules of the energy-meter recorder.</summary>
    public interface IEmeterRecorderStatus : IRecorderStatus { }
}
