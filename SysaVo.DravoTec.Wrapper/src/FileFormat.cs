/*
 * Six file formats numbered 0 to 5. The XML member carries the name Xml.
 */
namespace SysaVo.DravoTec.Wrapper
{
	public enum FileFormat
	{
		Binary          = 0,
		BinaryTemplate  = 1,
		[SysaVo.DravoTec.Wrapper.Attributes.EnumValue("Xml")]
		XML             = 2,
		Text            = 3,
		Bitmap          = 4,
		Metafile        = 5
	}
}
