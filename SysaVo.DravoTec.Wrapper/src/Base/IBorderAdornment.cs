/*
 * Border adornment contract that adds read access to the DravoTec.WinForms border adornment
 * object.
 */
using cWinforms = DravoTec.WinForms;

namespace SysaVo.DravoTec.Wrapper.Base
{
    public interface IBorderAdornment : IAdornment
    {
        cWinforms.Adornments.IBorderAdornment DravoTec7Border { get; }
    }
}
