/*
 * File kinds that IFileTypeProvider returns, each with an explicit value from 0 to 17 and no gaps;
 * Unknown is 0, which is also the default of an unset field.
 */
namespace Elsalix.PowerView.V3.Common.PQBuilding.FileType
{
    public enum FileTypeEquivalent
    {
        Unknown = 0,
        GeneralRecorder = 1,
        WaveformRecorder = 2,
        InrushRecorder = 3,
        Params = 4,
        TransientRecorderXt = 5,
        Snapshot = 6,
        Alarms = 7,
        Events = 8,
        Signalling = 9,
        Rvc = 10,
        Avg = 11,
        TransientList = 12,
        InrushList = 13,
        InrushI = 14,
        Spy = 15,
        Lim = 16,
        TransientRecorderBasic = 17
    }
}
