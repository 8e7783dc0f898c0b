/*
 * Sequential border effects from 0 to 5; these are single choices, not flags.
 */
namespace SysaVo.DravoTec.Wrapper
{
	public enum BorderEffect
	{
		None	= 0,	 
		Raised	= 1,
		Light	= 2,
		Dark	= 3,
		Opposite= 4,
		Shadow	= 5
	}
}
