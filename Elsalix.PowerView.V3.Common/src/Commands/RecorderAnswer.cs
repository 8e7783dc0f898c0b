/*
 * Recorder answer codes with explicit values 0, 1 and 2.
 */
namespace Elsalix.PowerView.V3.Common.Commands
{
    public enum RecorderAnswer
    {
        SER0 = 0,
        SER1 = 1,
        SER2 = 2
    }
}
