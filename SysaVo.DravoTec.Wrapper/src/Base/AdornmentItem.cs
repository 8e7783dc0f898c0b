/*
 * Numbers the adornment parts explicitly, from Border at 0 to Background at 3.
 */
namespace SysaVo.DravoTec.Wrapper.Base {
    public enum AdornmentItem
    {
        Border = 0,
        InternalBorder = 1,
        InternalRectBorder = 2,
        Background = 3
    };
}
