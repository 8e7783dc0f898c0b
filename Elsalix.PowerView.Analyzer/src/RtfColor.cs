/*
 * Names sixteen colours as enum members whose values run from 0 for Black to 15 for White, in
 * declaration order.
 */
namespace Elsalix.PowerView.Analyzer
{
    public enum RtfColor
    {
        Black,
        Maroon,
        Green,
        Olive,
        Navy,
        Purple,
        Teal,
        Gray,
        Silver,
        Red,
        Lime,
        Yellow,
        Blue,
        Fuchsia,
        Aqua,
        White
    }
}
