/*
 * Border kinds numbered 0 to 11. They are single choices rather than flags, and the EnumRoot
 * attribute names SimpleBorderType.
 */
namespace SysaVo.DravoTec.Wrapper
{
	[SysaVo.DravoTec.Wrapper.Attributes.EnumRoot("SimpleBorderType")]
	public enum BorderType
	{
		None			= 0,	 
		Color			= 1,
		Dark			= 2,
		Light			= 3,
		SunkenOuter		= 4,
		SunkenInner		= 5,
		RaisedOuter		= 6,
		RaisedInner		= 7,
		Raised			= 8,
		Etched			= 9,
		Bump			= 10,
		Sunken			= 11
	}
}
