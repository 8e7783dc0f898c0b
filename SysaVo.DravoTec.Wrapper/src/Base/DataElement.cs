/*
 * Selects a data element; the members take implicit values 0, 1 and 2.
 */
namespace SysaVo.DravoTec.Wrapper.Base {
    public enum DataElement
	    {
		    YValue,
		    XValue,
		    IniValue
	    };    
}
