/*
 * Power-of-two values, so modes can be combined; no member is zero, so a default value matches
 * none.
 */
namespace Elsalix.PowerView.Common
{
public enum ReenteranceMode
{
    Allow = 1 << 0,
    Bypass = 1 << 1,
    Stack = 1 << 2,
}
}
