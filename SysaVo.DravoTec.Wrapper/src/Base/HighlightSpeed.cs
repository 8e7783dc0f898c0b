/*
 * Highlight speeds are numbered 1 to 3, so a default-initialized value (0) matches none of them.
 */
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper.Base
{
        public enum HighlightSpeed
		 {
			    Fast = 0x00000001,
			    Normal = 0x00000002,
			    Slow = 0x00000003
		 };
}
