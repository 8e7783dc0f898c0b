using System;
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{

    /// <summary>
    /// None means no bits set; combine the others, for example Fill | Text gives 0x05.
    /// </summary>
    [EnumRoot()]
        [Flags()]
		public enum SmoothFlags {
		    None = 0x00000000,				// draw normally
		    Fill = 0x00000001,				// smooth filling
		    Border = 0x00000002,				// smooth border
		    Text = 0x00000004,				// smooth text
		    TextSystem = 0x00000008			// use sys attributes
	    };
}
