/*
 * Declares label alignment flags and page orientation values, the latter tagged EnumRoot
 * PageOrientation.
 */
namespace SysaVo.DravoTec.Wrapper {   
    using System;
    using SysaVo.DravoTec.Wrapper.Attributes;

    [EnumRoot()]
        [Flags()]
		public enum LabelAlign {		// flags
		    /// <summary>
		    /// Horizontal bits sit in the low nibble and vertical bits in the next one, so one of
		    /// each combines, e.g. Center|VCenter is 0x22.
		    /// </summary>
		    Left = 0x00000001,
		    Center = 0x00000002,
		    Right = 0x00000004,
		    Top = 0x00000010,
		    VCenter = 0x00000020,
		    Bottom = 0x00000040
		};

	   [EnumRoot("PageOrientation")]
	   	public enum Orientation {
		    Default = 0,
		    Portrait = 1,
		    Landscape = 2
		};

}
