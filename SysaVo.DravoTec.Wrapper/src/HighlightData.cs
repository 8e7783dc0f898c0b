/*
 * Highlight data styles; Series has the value 4 but is tagged with EnumValue 3.
 */
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
    [EnumRoot("DataGridHighlightStyle")]
    public enum HighlightData {
		    None = 0x00000000,
		    Auto = 0x00000001,
		    Marker = 0x00000002,
		    [EnumValue(3)] Series = 0x00000004,
	    };

}
