using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
    /// <summary>
    /// Not marked Flags, yet the values are separate bits, so combining them leaves type checks to
    /// callers.
    /// </summary>
    [EnumRoot("LegendBoxStyles")]
		public enum LegendBoxFlag {
		    [EnumValue("Wordbreak")]WordBreak 		= 0x00000001,	// do word break
		    /// <summary>
		    /// EnumNoImplementation marks members that have no counterpart; Inverted below is
		    /// marked the same way.
		    /// </summary>
		    [EnumNoImplementation]SkipEmpty 		= 0x00000002,	// skip empty
		    ShowMenu 		= 0x00000004,	// enable show menu
		    /// <summary>
		    /// Default has the same value as ShowMenu, so the two compare equal and converting the
		    /// value to text may give either name.
		    /// </summary>
		    Default 		= 0x00000004,	// so backward compatibility is maintained
		    RightAlign 		= 0x00000010,	// align right each entry
		    NoColor 		= 0x00000020,	// no color
		    [EnumNoImplementation]Inverted			= 0x00000040 	// invert the order
		};

	
}
