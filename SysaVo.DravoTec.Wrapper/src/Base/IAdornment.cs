/*
 * Exposes an adornment's color and the matching DravoTec.WinForms internal adornment object, which
 * is read-only.
 */
namespace SysaVo.DravoTec.Wrapper.Base {
    using System.Drawing;
    using cWinforms = global::DravoTec.WinForms;

    public interface IAdornment {
        Color Color { get; set; }
        cWinforms.Internal.IAdornment DravoTec7Adornment { get; }
    }
}
