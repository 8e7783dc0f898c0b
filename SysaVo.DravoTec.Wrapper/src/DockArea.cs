/*
 * Four dock sides numbered 0 to 3; they are single choices, not flags.
 */
namespace SysaVo.DravoTec.Wrapper
{
	public enum DockArea
	{
		Left	= 0,
		Top		= 1,
		Right	= 2,
		Bottom	= 3
	}
}
