/*
 * Defines the two export attribute kinds, implicitly valued 0 and 1.
 */
namespace SysaVo.DravoTec.Wrapper.Attributes {
    using SysaVo.DravoTec.Wrapper.Base;

    public enum ExportAttributeType {
	    Collection,
	    NoSerializable
    }

}
