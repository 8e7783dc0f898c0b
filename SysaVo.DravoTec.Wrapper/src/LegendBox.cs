/*
 * Sealed LegendBoxBase that passes its context and the underlying chart straight to the base.
 */
using SysaVo.DravoTec.Wrapper.Internal;
using DravoTec.WinForms;

namespace SysaVo.DravoTec.Wrapper
{
    public sealed class LegendBox : LegendBoxBase
    {
        public LegendBox(LegendBoxContext context, global::DravoTec.WinForms.Chart chart) : base(context, chart)
	    {
	    }
    }
}
