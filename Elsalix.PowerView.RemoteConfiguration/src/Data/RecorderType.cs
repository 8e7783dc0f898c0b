/*
 * Recorder kinds, numbered from General as zero up to Transient as three.
 */
namespace Elsalix.PowerView.RemoteConfiguration.Data
{
    public enum RecorderType
    {
        General = 0,
        Waveform,
        Inrush,
        Transient
    }
}
