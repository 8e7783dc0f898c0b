using System;
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper.Base
{
  
		/// <summary>
		/// Not marked Flags, though the values are bits; each EnumValue gives a different number
		/// from the bit.
		/// </summary>
		public enum HighlightModes {
		    On = 0x0001,		// enable highlighting
		    [EnumNoImplementation]Series = 0x0002,		// highlight series under cursor
		    [EnumNoImplementation]Point = 0x0004,		// highlight point under cursor
		    [EnumNoImplementation]Marker = 0x0008,		// highlight markers
		    /// <summary>
		    /// Dimmed carries 2 and Url carries 4, not their own bit values.
		    /// </summary>
		    [EnumValue(2)]Dimmed = 0x0010,		// dimmed
		    [EnumValue(4)]Url = 0x0020,		// check for urls
		    [EnumNoImplementation]Attribute = 0x0040,		// check for attribute

		    /// <summary>
		    /// StateMask covers the seven low bits 0x01 through 0x40, yet carries the number 7.
		    /// </summary>
		    [EnumValue(7)]StateMask	= 0x007F,		// mask to check point state

		    /// <summary>
		    /// Transition keeps 256, its own value; GlobalChange carries 512.
		    /// </summary>
		    [EnumValue(256)]Transition= 0x0100,		// dim background
		    [EnumNoImplementation]PointChange = 0x0200,		// check for highlighted point changed
		    [EnumNoImplementation]SeriesChange= 0x0400,		// check for highlighted series changed
		    [EnumNoImplementation]ModeChange= 0x0800,		// check for highlighted mode changed
		    [EnumValue(512)]GlobalChange 	= 0x1000,		// check for highlight global changes
		    [EnumNoImplementation]AttributeChange = 0x2000,		// check for attribute change

		    /// <summary>
		    /// Immediate and UrlCheck share one value, so they compare equal.
		    /// </summary>
		    Immediate = 0x00010000,		// don't delay actions
		    UrlCheck = 0x00010000 		// check immediately point state
	    };
}
