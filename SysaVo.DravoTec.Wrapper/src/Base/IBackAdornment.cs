/*
 * Background adornment contract that adds read access to the DravoTec.WinForms background
 * adornment object.
 */
using cWinforms = DravoTec.WinForms;

namespace SysaVo.DravoTec.Wrapper.Base
{
    public interface IBackAdornment : IAdornment
    {
        cWinforms.Adornments.IBackgroundAdornment DravoTec7Background { get; }
    }
}
