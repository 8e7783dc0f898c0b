namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Maps a value written by an older file version to the value used now.
    /// </summary>
    public interface ILegacyMapping
    {
        object GetMappedValue(string property, string value);
    }
}
