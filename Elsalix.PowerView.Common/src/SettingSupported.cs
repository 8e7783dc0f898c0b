namespace Elsalix.PowerView.Common.Interfaces
{
    /// <summary>
    /// Tells whether a connected instrument supports a setting value.
    /// </summary>
    public interface ISettingSupported<T>
    {
        bool IsSupported(T value);
    }

    /// <summary>
    /// Tells whether the instrument supports a mains frequency in Hz.
    /// </summary>
    public interface IFrequencySupported : ISettingSupported<int>
    {
    }
}
