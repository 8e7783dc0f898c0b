/*
 * Declares image drawing modes, image map option flags and interlacing choices.
 */
using System;
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
    [EnumRoot()]
        public enum ImageMode
	    {
		    Stretch = 0,    // default: scaled image
		    Clipped,        // image in real size, clipped
		    Tile,           // tile
		    Center,         // center image
		    Watermark,      // watermark
	    };

	    [EnumRoot()]
            [Flags]public enum ImgMap {
		    /// <summary>
		    /// Each option is a single bit, so options combine with OR, e.g.
		    /// TitleTip|UrlTip|HasUrls is 0x15.
		    /// </summary>
		    TitleTip = 0x00000001,
		    MouseTip = 0x00000002,
		    UrlTip = 0x00000004,
		    Embedded = 0x00000008,
		    HasUrls = 0x00000010,
		    Event = 0x00000020,
		    NoConnected = 0x00000040,
		    EncodeTip = 0x00000080,
		    ForceEvent = 0x00000100
		};

		/// <summary>
		/// Implicitly numbered 0 to 2 and, unlike the other two enums here, it carries no EnumRoot
		/// attribute.
		/// </summary>
		public enum Interlaced {
		    None,
		    Horizontal,
		    Vertical 
	    }
}
