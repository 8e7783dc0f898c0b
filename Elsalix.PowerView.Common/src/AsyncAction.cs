/*
 * Power-of-two flag values that can be OR-combined; Unknown means none set.
 */
namespace Elsalix.PowerView.Common
{
public enum AsyncAction
{
    Unknown = 0,
    ThreadPool = 1 << 0,
    Thread = 1 << 1,
    Failed = 1 << 2,
    Reenterant = 1 << 3,
    ControlInvoked = 1 << 4
}
}
